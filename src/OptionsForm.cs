/*
 * Loads an options value into the preferences dialog and returns it edited. The constructor copies
 * each option into a control. GetOptions writes the controls back into the same held value and
 * returns it. The clear buttons change that value directly, so a caller sees none of these edits
 * until it reads GetOptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Web_Viewer
{
	/// <summary>
	///  Edits a copy of Form1's options (File > Preferences)
	/// </summary>
	public class OptionsForm : Form
	{
		/// <summary>
		///  The copy being edited. Fields with no control, and the lists unless cleared, go back
		///  as they came in.
		/// </summary>
		private Form1._Options options;

		/// <summary>
		///  Contructs the dialog and shows the given options in its controls
		/// </summary>
		public OptionsForm(Form1._Options Options)
		{
			// This must run first, because the controls assigned below are created here and are
			// null until then.
			InitializeComponent();

			options = Options;
			homepage1.Text = options.Homepage;
			loadHomepageOnStart1.Checked = options.LoadHomepageOnStart;
			// NumericUpDown throws if the value lies outside its 1 to 100 range, so a stored
			// capacity of 0 fails here.
			historyCapacity1.Value = options.TypedURLHistoryCapacity;
			rememberClosedTabs1.Checked = options.RememberClosedTabs;
			viewSourceApp1.Text = options.ViewSourceAppPath;
			setAsDefaultBrowser1.Checked = options.SetAsDefaultBrowser;
			// The enum's numeric value is used as the list index. The item array is sized by
			// NewLinkTabLength, which must therefore equal its two entries, index 0 and 1.
			openNewLinksMethod1.SelectedIndex = (int)options.OpenNewLinksMethod;
		}

		/// <summary>
		///  The options as the dialog's controls now have them
		/// </summary>
		public Form1._Options GetOptions()
		{
			options.Homepage = homepage1.Text;
			options.LoadHomepageOnStart = loadHomepageOnStart1.Checked;
			options.TypedURLHistoryCapacity = (int)historyCapacity1.Value;
			options.RememberClosedTabs = rememberClosedTabs1.Checked;
			options.ViewSourceAppPath = viewSourceApp1.Text;
			options.SetAsDefaultBrowser = setAsDefaultBrowser1.Checked;
			// This reverses the constructor's mapping: index 1 comes back as the enum member whose
			// value is 1.
			options.OpenNewLinksMethod = (Form1.NewLinkTab)openNewLinksMethod1.SelectedIndex;

			return options;
		}

		private void useCurrent1_Click(object sender, EventArgs e)
		{
			// Only the text box changes here; the held options get this address when GetOptions
			// runs.
			homepage1.Text = options.CurrentTabUrl;
		}

		private void clearHistory1_Click(object sender, EventArgs e)
		{
			// The list is replaced with an empty array rather than null, and the clear reaches the
			// caller only through the value GetOptions returns.
			options.TypedURLHistory = new string[] { };
		}

		private void clearClosedTabs1_Click(object sender, EventArgs e)
		{
			options.RecentlyClosedTabs = new string[] { };
		}

		#region OptionsForm Component Designer Generated Code

		/// <summary>
		///  Required method for Designer support - do not modify the contents of
		///  this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.homepageLabel1 = new System.Windows.Forms.Label();
			this.homepage1 = new System.Windows.Forms.TextBox();
			this.useCurrent1 = new System.Windows.Forms.Button();
			this.loadHomepageOnStart1 = new System.Windows.Forms.CheckBox();
			this.historyLabel1 = new System.Windows.Forms.Label();
			this.historyCapacity1 = new System.Windows.Forms.NumericUpDown();
			this.clearHistory1 = new System.Windows.Forms.Button();
			this.rememberClosedTabs1 = new System.Windows.Forms.CheckBox();
			this.clearClosedTabs1 = new System.Windows.Forms.Button();
			this.viewSourceLabel1 = new System.Windows.Forms.Label();
			this.viewSourceApp1 = new System.Windows.Forms.TextBox();
			this.setAsDefaultBrowser1 = new System.Windows.Forms.CheckBox();
			this.newLinksLabel1 = new System.Windows.Forms.Label();
			this.openNewLinksMethod1 = new System.Windows.Forms.ComboBox();
			this.ok1 = new System.Windows.Forms.Button();
			this.cancel1 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.historyCapacity1)).BeginInit();
			this.SuspendLayout();
			// 
			// homepageLabel1
			// 
			this.homepageLabel1.Location = new System.Drawing.Point(8, 8);
			this.homepageLabel1.Name = "homepageLabel1";
			this.homepageLabel1.Size = new System.Drawing.Size(304, 16);
			this.homepageLabel1.Text = "Homepage:";
			// 
			// homepage1
			// 
			this.homepage1.Location = new System.Drawing.Point(8, 26);
			this.homepage1.Name = "homepage1";
			this.homepage1.Size = new System.Drawing.Size(224, 20);
			this.homepage1.TabIndex = 0;
			// 
			// useCurrent1
			// 
			this.useCurrent1.Location = new System.Drawing.Point(236, 25);
			this.useCurrent1.Name = "useCurrent1";
			this.useCurrent1.Size = new System.Drawing.Size(76, 22);
			this.useCurrent1.TabIndex = 1;
			this.useCurrent1.Text = "Use Current";
			this.useCurrent1.Click += new System.EventHandler(this.useCurrent1_Click);
			// 
			// loadHomepageOnStart1
			// 
			this.loadHomepageOnStart1.Location = new System.Drawing.Point(8, 50);
			this.loadHomepageOnStart1.Name = "loadHomepageOnStart1";
			this.loadHomepageOnStart1.Size = new System.Drawing.Size(304, 20);
			this.loadHomepageOnStart1.TabIndex = 2;
			this.loadHomepageOnStart1.Text = "Load homepage on start";
			// 
			// historyLabel1
			// 
			this.historyLabel1.Location = new System.Drawing.Point(8, 80);
			this.historyLabel1.Name = "historyLabel1";
			this.historyLabel1.Size = new System.Drawing.Size(160, 16);
			this.historyLabel1.Text = "Typed URL history capacity:";
			// 
			// historyCapacity1
			// 
			this.historyCapacity1.Location = new System.Drawing.Point(170, 78);
			this.historyCapacity1.Maximum = new decimal(new int[] {100, 0, 0, 0});
			this.historyCapacity1.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.historyCapacity1.Name = "historyCapacity1";
			this.historyCapacity1.Size = new System.Drawing.Size(60, 20);
			this.historyCapacity1.TabIndex = 3;
			// 
			// clearHistory1
			// 
			this.clearHistory1.Location = new System.Drawing.Point(236, 77);
			this.clearHistory1.Name = "clearHistory1";
			this.clearHistory1.Size = new System.Drawing.Size(76, 22);
			this.clearHistory1.TabIndex = 4;
			this.clearHistory1.Text = "Clear";
			this.clearHistory1.Click += new System.EventHandler(this.clearHistory1_Click);
			// 
			// rememberClosedTabs1
			// 
			this.rememberClosedTabs1.Location = new System.Drawing.Point(8, 106);
			this.rememberClosedTabs1.Name = "rememberClosedTabs1";
			this.rememberClosedTabs1.Size = new System.Drawing.Size(224, 20);
			this.rememberClosedTabs1.TabIndex = 5;
			this.rememberClosedTabs1.Text = "Remember closed tabs";
			// 
			// clearClosedTabs1
			// 
			this.clearClosedTabs1.Location = new System.Drawing.Point(236, 105);
			this.clearClosedTabs1.Name = "clearClosedTabs1";
			this.clearClosedTabs1.Size = new System.Drawing.Size(76, 22);
			this.clearClosedTabs1.TabIndex = 6;
			this.clearClosedTabs1.Text = "Clear";
			this.clearClosedTabs1.Click += new System.EventHandler(this.clearClosedTabs1_Click);
			// 
			// viewSourceLabel1
			// 
			this.viewSourceLabel1.Location = new System.Drawing.Point(8, 134);
			this.viewSourceLabel1.Name = "viewSourceLabel1";
			this.viewSourceLabel1.Size = new System.Drawing.Size(304, 16);
			this.viewSourceLabel1.Text = "View source application (\"%1\" is the file):";
			// 
			// viewSourceApp1
			// 
			this.viewSourceApp1.Location = new System.Drawing.Point(8, 152);
			this.viewSourceApp1.Name = "viewSourceApp1";
			this.viewSourceApp1.Size = new System.Drawing.Size(304, 20);
			this.viewSourceApp1.TabIndex = 7;
			// 
			// setAsDefaultBrowser1
			// 
			this.setAsDefaultBrowser1.Location = new System.Drawing.Point(8, 180);
			this.setAsDefaultBrowser1.Name = "setAsDefaultBrowser1";
			this.setAsDefaultBrowser1.Size = new System.Drawing.Size(304, 20);
			this.setAsDefaultBrowser1.TabIndex = 8;
			this.setAsDefaultBrowser1.Text = "Set as default browser";
			// 
			// newLinksLabel1
			// 
			this.newLinksLabel1.Location = new System.Drawing.Point(8, 208);
			this.newLinksLabel1.Name = "newLinksLabel1";
			this.newLinksLabel1.Size = new System.Drawing.Size(304, 16);
			this.newLinksLabel1.Text = "When a link opens in a new tab, the tab it came from:";
			// 
			// openNewLinksMethod1
			// 
			this.openNewLinksMethod1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.openNewLinksMethod1.Items.AddRange(new object[Form1.NewLinkTabLength] {
				"Stops loading the link",
				"Follows the link, then goes back"});
			this.openNewLinksMethod1.Location = new System.Drawing.Point(8, 226);
			this.openNewLinksMethod1.Name = "openNewLinksMethod1";
			this.openNewLinksMethod1.Size = new System.Drawing.Size(304, 21);
			this.openNewLinksMethod1.TabIndex = 9;
			// 
			// ok1
			// 
			this.ok1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok1.Location = new System.Drawing.Point(156, 260);
			this.ok1.Name = "ok1";
			this.ok1.Size = new System.Drawing.Size(76, 24);
			this.ok1.TabIndex = 10;
			this.ok1.Text = "OK";
			// 
			// cancel1
			// 
			this.cancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel1.Location = new System.Drawing.Point(236, 260);
			this.cancel1.Name = "cancel1";
			this.cancel1.Size = new System.Drawing.Size(76, 24);
			this.cancel1.TabIndex = 11;
			this.cancel1.Text = "Cancel";
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.ok1;
			this.CancelButton = this.cancel1;
			this.ClientSize = new System.Drawing.Size(320, 292);
			this.Controls.Add(this.homepageLabel1);
			this.Controls.Add(this.homepage1);
			this.Controls.Add(this.useCurrent1);
			this.Controls.Add(this.loadHomepageOnStart1);
			this.Controls.Add(this.historyLabel1);
			this.Controls.Add(this.historyCapacity1);
			this.Controls.Add(this.clearHistory1);
			this.Controls.Add(this.rememberClosedTabs1);
			this.Controls.Add(this.clearClosedTabs1);
			this.Controls.Add(this.viewSourceLabel1);
			this.Controls.Add(this.viewSourceApp1);
			this.Controls.Add(this.setAsDefaultBrowser1);
			this.Controls.Add(this.newLinksLabel1);
			this.Controls.Add(this.openNewLinksMethod1);
			this.Controls.Add(this.ok1);
			this.Controls.Add(this.cancel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			((System.ComponentModel.ISupportInitialize)(this.historyCapacity1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.Label homepageLabel1;
		private System.Windows.Forms.TextBox homepage1;
		private System.Windows.Forms.Button useCurrent1;
		private System.Windows.Forms.CheckBox loadHomepageOnStart1;
		private System.Windows.Forms.Label historyLabel1;
		private System.Windows.Forms.NumericUpDown historyCapacity1;
		private System.Windows.Forms.Button clearHistory1;
		private System.Windows.Forms.CheckBox rememberClosedTabs1;
		private System.Windows.Forms.Button clearClosedTabs1;
		private System.Windows.Forms.Label viewSourceLabel1;
		private System.Windows.Forms.TextBox viewSourceApp1;
		private System.Windows.Forms.CheckBox setAsDefaultBrowser1;
		private System.Windows.Forms.Label newLinksLabel1;
		private System.Windows.Forms.ComboBox openNewLinksMethod1;
		private System.Windows.Forms.Button ok1;
		private System.Windows.Forms.Button cancel1;
	}
}
