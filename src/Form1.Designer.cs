using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace Web_Viewer
{
	public partial class Form1 : Form
	{
		#region Dispose

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The null check lets Dispose run when no component container was created.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Form1 Component Designer Generated Code
		
		/// <summary>
		///  Required method for Designer support - do not modify the contents of
		///  this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.file1 = new System.Windows.Forms.MenuItem();
			this.fileOpen1 = new System.Windows.Forms.MenuItem();
			this.goHome1 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.recentlyClosedTabs1 = new System.Windows.Forms.MenuItem();
			this.tabs1 = new System.Windows.Forms.MenuItem();
			this.newTab1 = new System.Windows.Forms.MenuItem();
			this.duplicateTab1 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.reloadTab1 = new System.Windows.Forms.MenuItem();
			this.reloadAllTabs1 = new System.Windows.Forms.MenuItem();
			this.closeOtherTabs1 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.viewSource1 = new System.Windows.Forms.MenuItem();
			this.showTabBar1 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.closeTab1 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.preferences1 = new System.Windows.Forms.MenuItem();
			this.fullScreen1 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.help1 = new System.Windows.Forms.MenuItem();
			this.helpContents1 = new System.Windows.Forms.MenuItem();
			this.helpHomepage1 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.about1 = new System.Windows.Forms.MenuItem();
			this.exit1 = new System.Windows.Forms.MenuItem();
			this.addressBar1 = new System.Windows.Forms.Panel();
			this.urlBox1 = new System.Windows.Forms.ComboBox();
			this.go1 = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabMenu1 = new System.Windows.Forms.ContextMenu();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.newTabButton1 = new System.Windows.Forms.ToolBarButton();
			this.closeButton1 = new System.Windows.Forms.ToolBarButton();
			this.backButton1 = new System.Windows.Forms.ToolBarButton();
			this.forwardButton1 = new System.Windows.Forms.ToolBarButton();
			this.stopButton1 = new System.Windows.Forms.ToolBarButton();
			this.refreshButton1 = new System.Windows.Forms.ToolBarButton();
			this.addressButton1 = new System.Windows.Forms.ToolBarButton();
			this.openLinkToNewTab = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.addressBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.file1);
			// 
			// file1
			// 
			this.file1.MenuItems.Add(this.fileOpen1);
			this.file1.MenuItems.Add(this.goHome1);
			this.file1.MenuItems.Add(this.menuItem11);
			this.file1.MenuItems.Add(this.recentlyClosedTabs1);
			this.file1.MenuItems.Add(this.tabs1);
			this.file1.MenuItems.Add(this.menuItem1);
			this.file1.MenuItems.Add(this.preferences1);
			this.file1.MenuItems.Add(this.fullScreen1);
			this.file1.MenuItems.Add(this.menuItem8);
			this.file1.MenuItems.Add(this.help1);
			this.file1.MenuItems.Add(this.exit1);
			this.file1.Text = "F";
			// 
			// fileOpen1
			// 
			this.fileOpen1.Text = "File Open";
			this.fileOpen1.Click += new System.EventHandler(this.fileOpen1_Click);
			// 
			// goHome1
			// 
			this.goHome1.Text = "Go Home";
			this.goHome1.Click += new System.EventHandler(this.goHome1_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Text = "-";
			// 
			// recentlyClosedTabs1
			// 
			this.recentlyClosedTabs1.Text = "Recently Closed";
			// 
			// tabs1
			// 
			this.tabs1.MenuItems.Add(this.newTab1);
			this.tabs1.MenuItems.Add(this.duplicateTab1);
			this.tabs1.MenuItems.Add(this.menuItem6);
			this.tabs1.MenuItems.Add(this.reloadTab1);
			this.tabs1.MenuItems.Add(this.reloadAllTabs1);
			this.tabs1.MenuItems.Add(this.closeOtherTabs1);
			this.tabs1.MenuItems.Add(this.menuItem14);
			this.tabs1.MenuItems.Add(this.viewSource1);
			this.tabs1.MenuItems.Add(this.showTabBar1);
			this.tabs1.MenuItems.Add(this.menuItem7);
			this.tabs1.MenuItems.Add(this.closeTab1);
			this.tabs1.Text = "Tabs";
			// 
			// newTab1
			// 
			this.newTab1.Text = "New Tab";
			this.newTab1.Click += new System.EventHandler(this.newTab_Click);
			// 
			// duplicateTab1
			// 
			this.duplicateTab1.Text = "Duplicate Tab";
			this.duplicateTab1.Click += new System.EventHandler(this.duplicateTab1_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "-";
			// 
			// reloadTab1
			// 
			this.reloadTab1.Text = "Reload Tab";
			this.reloadTab1.Click += new System.EventHandler(this.reloadTab1_Click);
			// 
			// reloadAllTabs1
			// 
			this.reloadAllTabs1.Text = "Reload All Tabs";
			this.reloadAllTabs1.Click += new System.EventHandler(this.reloadAllTabs1_Click);
			// 
			// closeOtherTabs1
			// 
			this.closeOtherTabs1.Text = "Close Other Tabs";
			this.closeOtherTabs1.Click += new System.EventHandler(this.closeOtherTabs1_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Text = "-";
			// 
			// viewSource1
			// 
			this.viewSource1.Text = "View Source";
			this.viewSource1.Click += new System.EventHandler(this.viewSource_Click);
			// 
			// showTabBar1
			// 
			this.showTabBar1.Checked = true;
			this.showTabBar1.Text = "Show Tab Bar";
			this.showTabBar1.Click += new System.EventHandler(this.showTabBar1_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "-";
			// 
			// closeTab1
			// 
			this.closeTab1.Text = "Close Tab";
			this.closeTab1.Click += new System.EventHandler(this.closeTab1_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// preferences1
			// 
			this.preferences1.Text = "Preferences";
			this.preferences1.Click += new System.EventHandler(this.preferences1_Click);
			// 
			// fullScreen1
			// 
			this.fullScreen1.Text = "Full Screen";
			this.fullScreen1.Click += new System.EventHandler(this.fullScreen1_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "-";
			// 
			// help1
			// 
			this.help1.MenuItems.Add(this.helpContents1);
			this.help1.MenuItems.Add(this.helpHomepage1);
			this.help1.MenuItems.Add(this.menuItem12);
			this.help1.MenuItems.Add(this.about1);
			this.help1.Text = "Help";
			// 
			// helpContents1
			// 
			this.helpContents1.Text = "Contents";
			this.helpContents1.Click += new System.EventHandler(this.helpContents1_Click);
			// 
			// helpHomepage1
			// 
			this.helpHomepage1.Text = "Homepage";
			this.helpHomepage1.Click += new System.EventHandler(this.helpHomepage1_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Text = "-";
			// 
			// about1
			// 
			this.about1.Text = "About...";
			this.about1.Click += new System.EventHandler(this.about1_Click);
			// 
			// exit1
			// 
			this.exit1.Text = "Exit";
			this.exit1.Click += new System.EventHandler(this.exit1_Click);
			// 
			// addressBar1
			// 
			this.addressBar1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.addressBar1.Controls.Add(this.urlBox1);
			this.addressBar1.Controls.Add(this.go1);
			this.addressBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.addressBar1.Location = new System.Drawing.Point(0, 0);
			this.addressBar1.Name = "addressBar1";
			this.addressBar1.Size = new System.Drawing.Size(240, 29);
			// 
			// urlBox1
			// 
			this.urlBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.urlBox1.Location = new System.Drawing.Point(3, 3);
			this.urlBox1.Name = "urlBox1";
			this.urlBox1.Size = new System.Drawing.Size(207, 22);
			this.urlBox1.TabIndex = 1;
			this.urlBox1.SelectedIndexChanged += new System.EventHandler(this.urlBox1_SelectedIndexChanged);
			this.urlBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.urlBox1_KeyDown);
			// 
			// go1
			// 
			this.go1.Location = new System.Drawing.Point(216, 3);
			this.go1.Name = "go1";
			this.go1.Size = new System.Drawing.Size(24, 20);
			this.go1.TabIndex = 0;
			this.go1.Text = "GO";
			this.go1.Click += new System.EventHandler(this.go1_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.ContextMenu = this.tabMenu1;
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabControl1.Location = new System.Drawing.Point(0, 246);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 22);
			this.tabControl1.TabIndex = 1;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabMenu1
			// 
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.Add(this.newTabButton1);
			this.toolBar1.Buttons.Add(this.closeButton1);
			this.toolBar1.Buttons.Add(this.backButton1);
			this.toolBar1.Buttons.Add(this.forwardButton1);
			this.toolBar1.Buttons.Add(this.stopButton1);
			this.toolBar1.Buttons.Add(this.refreshButton1);
			this.toolBar1.Buttons.Add(this.addressButton1);
			this.toolBar1.Buttons.Add(this.openLinkToNewTab);
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// newTabButton1
			// 
			this.newTabButton1.ToolTipText = "New Tab";
			// 
			// closeButton1
			// 
			this.closeButton1.ToolTipText = "Close Tab";
			// 
			// backButton1
			// 
			this.backButton1.Enabled = false;
			this.backButton1.ToolTipText = "Back";
			// 
			// forwardButton1
			// 
			this.forwardButton1.Enabled = false;
			this.forwardButton1.ToolTipText = "Forward";
			// 
			// stopButton1
			// 
			this.stopButton1.Enabled = false;
			this.stopButton1.ToolTipText = "Stop";
			// 
			// refreshButton1
			// 
			this.refreshButton1.Enabled = false;
			this.refreshButton1.ToolTipText = "Refresh";
			// 
			// addressButton1
			// 
			this.addressButton1.ToolTipText = "Toggle Address Bar";
			this.addressButton1.Pushed = true;
			this.addressButton1.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// openLinkToNewTab
			// 
			this.openLinkToNewTab.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.openLinkToNewTab.ToolTipText = "Open link in new tab";
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.DimGray;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.addressBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Web Viewer";
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.addressBar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		///  Used to represent tab information
		/// </summary>
		public struct TabInfo
		{
			/// <summary>
			/// TabInfo is a struct kept boxed in TabPage.Tag. Casting it out gives a copy, so field
			/// changes stick only if the copy is written back to Tag.
			/// </summary>
			public TabPage Tab;
			public WebBrowser Browser;
			public string Title;
			/// <summary>
			/// History starts as an empty list and HistoryIndex as -1 in newTab_Click.
			/// </summary>
			public ArrayList History;
			public int HistoryIndex;
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Panel addressBar1;
		private System.Windows.Forms.Button go1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton backButton1;
		private System.Windows.Forms.ToolBarButton forwardButton1;
		private System.Windows.Forms.ToolBarButton stopButton1;
		private System.Windows.Forms.ToolBarButton refreshButton1;
		private System.Windows.Forms.ToolBarButton newTabButton1;
		private System.Windows.Forms.ToolBarButton closeButton1;
		private System.Windows.Forms.ContextMenu tabMenu1;
		private System.Windows.Forms.ToolBarButton addressButton1;
		/// <summary>
		/// Its toggle state is read in webBrowser1_Navigating and goHome1_Click to decide whether a
		/// page opens in a new tab.
		/// </summary>
		private System.Windows.Forms.ToolBarButton openLinkToNewTab;
		private System.Windows.Forms.MenuItem file1;
		private System.Windows.Forms.MenuItem fullScreen1;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem exit1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ComboBox urlBox1;
		private System.Windows.Forms.MenuItem tabs1;
		private System.Windows.Forms.MenuItem newTab1;
		private System.Windows.Forms.MenuItem duplicateTab1;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem reloadTab1;
		private System.Windows.Forms.MenuItem reloadAllTabs1;
		private System.Windows.Forms.MenuItem closeOtherTabs1;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem closeTab1;
		private System.Windows.Forms.MenuItem preferences1;
		private System.Windows.Forms.MenuItem fileOpen1;
		private System.Windows.Forms.MenuItem goHome1;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem viewSource1;
		private System.Windows.Forms.MenuItem recentlyClosedTabs1;
		private System.Windows.Forms.MenuItem help1;
		private System.Windows.Forms.MenuItem helpContents1;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem about1;
		private System.Windows.Forms.MenuItem helpHomepage1;
		private System.Windows.Forms.MenuItem showTabBar1;
	}
}
