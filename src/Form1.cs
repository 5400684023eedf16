/*
 * A tabbed web viewer. Each tab page keeps a TabInfo in its Tag that pairs the page with a
 * WebBrowser; the browser is added to the form, not to the page, and the selected tab's browser is
 * brought to the front and sized between the address bar and the tab strip. Every browser reports
 * to the same navigation handlers. MovingTabs marks browsers whose navigation the form itself
 * started, so the open-in-new-tab rule leaves them alone. ReverseTabs queues tabs that must step
 * back once a navigation arrives. Settings are loaded in the constructor and saved on closing and
 * after preferences.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Reflection;

namespace Web_Viewer
{
	public partial class Form1 : Form
	{
		#region Constructor

		/// <summary>
		/// Equals the number of NewLinkTab values, nltCancel and nltReverse.
		/// </summary>
		public const int NewLinkTabLength = 2;
		/// <summary>
		/// Copies of the TabInfo of tabs whose link was let through under nltReverse;
		/// webBrowser1_Navigated sends each one back a step and empties the list.
		/// </summary>
		private ArrayList ReverseTabs;
		/// <summary>
		/// Browsers whose current navigation came from the address bar, Back, Forward or a
		/// reversal. webBrowser1_Navigating skips the new-tab rule for them, and each arrival in
		/// webBrowser1_Navigated removes one mark.
		/// </summary>
		private ArrayList MovingTabs;
		/// <summary>
		///  Contructs the main form and initializes defaults
		/// </summary>
		public Form1()
		{
			// If designer setup throws NotSupportedException, the message is shown and the
			// constructor returns, so nothing below runs and no tab is created.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			} 
			catch (NotSupportedException)
			{
				MessageBox.Show("This version of Windows Mobile does not support this application.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			// The address bar's own resizing also lays out the Go button, the URL box and the
			// current browser again.
			addressBar1.Resize += new EventHandler(Form1_Resize);
			// InitializeComponent already loaded twelve images (indexes 0 to 11), so these nine
			// take indexes 12 to 20 in this order; GetIcon returns null when a resource is absent.
			imageList1.Images.Add(GetIcon("Close"));
			imageList1.Images.Add(GetIcon("Left"));
			imageList1.Images.Add(GetIcon("New"));
			imageList1.Images.Add(GetIcon("Options"));
			imageList1.Images.Add(GetIcon("Refresh"));
			imageList1.Images.Add(GetIcon("Right"));
			imageList1.Images.Add(GetIcon("Stop"));
			imageList1.Images.Add(GetIcon("Browse"));
			imageList1.Images.Add(GetIcon("NewTab"));
			// Indexes follow the add order above: Left at 13 goes to Back and Right at 17 to
			// Forward, while Options at 15 is given to no button.
			closeButton1.ImageIndex = 12;
			backButton1.ImageIndex = 13;
			newTabButton1.ImageIndex = 14;
			refreshButton1.ImageIndex = 16;
			forwardButton1.ImageIndex = 17;
			stopButton1.ImageIndex = 18;
			addressButton1.ImageIndex = 19;
			openLinkToNewTab.ImageIndex = 20;

			ReverseTabs = new ArrayList();
			MovingTabs = new ArrayList();

			// Settings must be present before the URL list is filled and before the start-up
			// navigation reads Homepage and LoadHomepageOnStart.
			LoadOptions();
			UpdateTypedURLHistory();
			// Creates and selects the first blank tab, so SelectedIndex below points at it.
			newTab_Click(null, new EventArgs());

			// A link passed at start-up takes priority over the homepage setting. One that is no
			// address is reported, and the window starts with the blank tab.
			try
			{
				if (Program.OpenFile != "") // if Web Viewer was started with a link
				{
					TabInfo tabInfo = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;
					tabInfo.Browser.Navigate(new Uri(Program.OpenFile));
				}
				else if (Options.LoadHomepageOnStart)
				{
					((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Navigate(new Uri(Options.Homepage));
				}
			}
			catch (UriFormatException err)
			{
				MessageBox.Show(err.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}
		#endregion

		#region Form1 Load / Close

		/// <summary>
		/// Reads each setting from the user's registry key, creating the key if it is absent, and
		/// uses the default given with each GetValue. Booleans are stored as text:
		/// RememberClosedTabs is true only for "True", and the other two flags are true for
		/// anything except "False". Any failure, such as a cast throwing on a value of another
		/// type, is reported and leaves the settings read before it.
		/// </summary>
		private void LoadOptions()
		{
			RegistryKey rk;

			try
			{
				rk = Registry.CurrentUser.CreateSubKey("Software\\ALNENEX Software\\Web Viewer\\1.0");

				Options.Homepage = (string)rk.GetValue("Homepage", "");
				Options.TypedURLHistoryCapacity = (int)rk.GetValue("TypedURLHistoryCapacity", 10);
				Options.ViewSourceAppPath = (string)rk.GetValue("ViewSourcePath", "\\Windows\\pword.exe \"%1\"");
				// The typed history is a single string joined with ';', so "a;b" gives {"a","b"}.
				// Splitting an empty string gives one empty entry, which is replaced by an empty
				// array.
				Options.TypedURLHistory = ((string)rk.GetValue("TypedHistory", "")).Split(';');
				if (Options.TypedURLHistory[0] == "")
				{
					Options.TypedURLHistory = new string[] { };
				}

				Options.RememberClosedTabs = (string)rk.GetValue("RememberClosedTabs", "True") == "True";
				Options.SetAsDefaultBrowser = (string)rk.GetValue("SetAsDefaultBrowser", "False") != "False";
				// Closed tabs are never read from the registry, so each run starts with none.
				Options.RecentlyClosedTabs = new string[] { };
				Options.LoadHomepageOnStart = (string)rk.GetValue("LoadHomepageOnStart", "False") != "False";
				// Stored as an int: 0 maps to nltCancel and 1 to nltReverse.
				Options.OpenNewLinksMethod = (NewLinkTab)((int)rk.GetValue("OpenNewLinksMethod", 0));

				rk.Close();
			}
			catch (Exception err)
			{
				MessageBox.Show("An error occured whilst trying to read from the registry:\n" + err.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		///  Stores application options to the registry
		/// </summary>
		private void SaveOptions()
		{
			// Writes to the same key LoadOptions reads; RecentlyClosedTabs and CurrentTabUrl are
			// not written.
			try
			{
				RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\ALNENEX Software\\Web Viewer\\1.0");

				rk.SetValue("Homepage", Options.Homepage);
				rk.SetValue("TypedURLHistoryCapacity", Options.TypedURLHistoryCapacity);
				rk.SetValue("ViewSourcePath", Options.ViewSourceAppPath);
				// Mirrors the Split in LoadOptions; an empty history is written as an empty
				// string.
				rk.SetValue("TypedHistory", String.Join(";", Options.TypedURLHistory));
				rk.SetValue("RememberClosedTabs", Options.RememberClosedTabs);
				rk.SetValue("SetAsDefaultBrowser", Options.SetAsDefaultBrowser);
				rk.SetValue("LoadHomepageOnStart", Options.LoadHomepageOnStart);
				rk.SetValue("OpenNewLinksMethod", (int)Options.OpenNewLinksMethod);

				rk.Close();
			}
			catch (Exception err)
			{
				MessageBox.Show("An error occured whilst trying to write to the registry:\n" + err.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Asks only when more than one tab is open. Answering No cancels closing and skips saving;
		/// otherwise the settings are saved as the form closes.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (tabControl1.TabPages.Count > 1 && MessageBox.Show("Close all open tabs?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				e.Cancel = true;
				return;
			}

			SaveOptions();
		}
		#endregion

		#region Control Methods

		/// <summary>
		/// Does nothing when no tab is selected or the box is empty. Otherwise it turns the text
		/// into an absolute address, navigates the selected tab, and adds the text exactly as
		/// typed, not the normalised address, to the typed history.
		/// </summary>
		private void go1_Click(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedIndex > -1)
			{
				string url = urlBox1.Text;

				if (url == "")
				{
					return;
				}
				if (url[0] == '/')
				{
					url = "http:/" + url;
				}
				if (url.IndexOf(@"://") == -1)
				{
					url = "http://" + url;
				}

				TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;
				// Text that is no address is reported, and neither navigated nor kept in the history.
				Uri uri;
				try
				{
					uri = new Uri(url);
				}
				catch (UriFormatException err)
				{
					MessageBox.Show(err.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}
				// Marked before navigating so that webBrowser1_Navigating keeps a typed address in
				// this tab even when the new-tab toggle is pushed.
				MovingTabs.Add(ui.Browser);
				ui.Browser.Navigate(uri);

				// Add this URL to the typed url history
				bool UrlInHistory = false;
				foreach (string Url in Options.TypedURLHistory)
				{
					if (Url == urlBox1.Text)
					{
						UrlInHistory = true;
						break;
					}
				}
				if (!UrlInHistory)
				{
					string[] urls = Options.TypedURLHistory;
					// The array grows by one until it reaches capacity. With capacity 3 and
					// {a,b,c}, typing d copies a, b, c into three slots, and the line below writes
					// d over the last one, giving {a,b,d}.
					Options.TypedURLHistory = new string[((urls.Length >= Options.TypedURLHistoryCapacity)?Options.TypedURLHistoryCapacity:urls.Length + 1)];

					for (int i = 0; i < urls.Length && i < Options.TypedURLHistoryCapacity; i++)
					{
						Options.TypedURLHistory[i] = urls[i];
					}
				
					// The new text always takes the last slot.
					Options.TypedURLHistory.SetValue(urlBox1.Text, Options.TypedURLHistory.Length - 1);

					UpdateTypedURLHistory();
				}
			}
		}

		/// <summary>
		/// Opens a link in a new tab instead of the current one when the new-tab toggle is pushed
		/// or the target frame is _blank. This applies only if the browser is not marked in
		/// MovingTabs, already shows a page, and is going to a different address. nltCancel stops
		/// the old tab; nltReverse lets it load and queues it to go back later.
		/// </summary>
		private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			WebBrowser Browser = (WebBrowser)sender;
			if (openLinkToNewTab.Pushed || e.TargetFrameName.ToLower() == "_blank")
			{

				if (MovingTabs.IndexOf(Browser) == -1)
				{
					// A fresh tab has no Url, so the Navigate call on the new tab below passes
					// through this check instead of opening yet another tab.
					if (Browser.Url != null && Browser.Url != e.Url)
					{
						switch (Options.OpenNewLinksMethod)
						{
							case NewLinkTab.nltCancel:
								e.Cancel = true;
								Browser.Stop();
								break;
							case NewLinkTab.nltReverse:
								// TabInfo is a struct, so a copy is queued, but its Browser field
								// still refers to the old tab's browser.
								ReverseTabs.Add((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag);
								break;
						}

						// newTab_Click selects the new tab, so the lookup below gets its TabInfo.
						newTab_Click(sender, new EventArgs());
						TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;
						ui.Browser.Navigate(e.Url);
					}
				}
			}

			// Runs on every navigation, including cancelled ones; DocumentCompleted turns it off
			// again.
			stopButton1.Enabled = true;
		}

		/// <summary>
		/// Shows the address that arrived, sets tab captions from the page title, runs the queued
		/// reversals and removes one MovingTabs mark for the sender.
		/// </summary>
		private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			// Detached while Text is set, so an address that is in the typed history does not
			// start the same navigation again through urlBox1_SelectedIndexChanged.
			urlBox1.SelectedIndexChanged -= new System.EventHandler(this.urlBox1_SelectedIndexChanged);
			urlBox1.Text = e.Url.AbsoluteUri;
			urlBox1.SelectedIndexChanged += new System.EventHandler(this.urlBox1_SelectedIndexChanged);

			string title = e.Url.AbsoluteUri.Substring(e.Url.AbsoluteUri.ToLower().IndexOf("//") + 2);

			string page = "";

			try
			{
				// The source is read a second time, separately from the browser; any failure
				// leaves page empty and keeps the fallback caption.
				if (e.Url.AbsoluteUri.ToLower().IndexOf("file://") == 0) // its a local file
				{
					StreamReader sr = File.OpenText(e.Url.LocalPath.Replace('/', '\\'));
					page = sr.ReadToEnd();
					sr.Close();
				}
				else // its an online file
				{
					// Get source
					WebRequest wr = WebRequest.Create(e.Url);
					WebResponse wrp = wr.GetResponse();
					StreamReader sr = new StreamReader(wrp.GetResponseStream());
					page = sr.ReadToEnd();
					sr.Close();
					wrp.Close();
				}
			}
			catch (Exception)
			{
			}

			try
			{
				if (page.Length > 0)
				{
					// Takes the text between the first <title> and the first </title>, ignoring
					// case. If the closing tag is missing, the length is negative, Substring
					// throws, and the fallback caption stays.
					int startpos = page.ToLower().IndexOf("<title>") + 7;
					title = page.Substring(startpos, page.ToLower().IndexOf("</title>") - startpos);
				}
			}
			catch (Exception)
			{
			}

			// Every tab now at this address gets the caption: its first 10 characters plus "...",
			// so "host/a" becomes "host/a...".
			foreach (TabPage tpTemp in tabControl1.TabPages)
			{
				TabInfo uiTemp = (TabInfo)tpTemp.Tag;
				if (uiTemp.Browser.Url == e.Url)
				{
					uiTemp.Tab.Text = title.Substring(0, (title.Length < 10) ? title.Length : 10) + "...";
				}
			}

			// x stays 0; the loop ends because each pass removes the entry it has just read. A tab
			// that is still loading is stopped and waited on while messages are pumped, and is
			// then sent back one step.
			int x = 0;
			while (x < ReverseTabs.Count)
			{
				TabInfo uiTemp = (TabInfo)ReverseTabs[x];
				if (uiTemp.Browser.IsBusy) // stop any browsers still fetching the data
				{
					uiTemp.Browser.Stop();

					while (uiTemp.Browser.IsBusy)
					{
						Application.DoEvents();
					}
				}

				// Going back is marked like the Back button, so it stays in this tab.
				MovingTabs.Add(uiTemp.Browser);
				uiTemp.Browser.GoBack();
				ReverseTabs.Remove(uiTemp);
			}


			// Only one mark is removed per arrival, so a browser marked twice stays marked for its
			// next navigation.
			if (MovingTabs.IndexOf(sender) >= 0)
			{
				MovingTabs.Remove(sender);
			}
		}

		/// <summary>
		/// Refreshes the address box and the buttons through the tab-selection handler, which
		/// reflects the selected tab even when another tab's page has finished loading.
		/// </summary>
		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			stopButton1.Enabled = false;
			refreshButton1.Enabled = true;

			tabControl1_SelectedIndexChanged(tabControl1, new EventArgs());
		}

		/// <summary>
		/// Chooses the action by tooltip text, so a button whose tooltip changes no longer matches
		/// its case. The new-tab toggle has no case here; Navigating and goHome1_Click read its
		/// Pushed state. Any exception is shown in a message.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			try
			{
				TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;
				WebBrowser wb = ui.Browser;

				switch (e.Button.ToolTipText)
				{
					case "New Tab":
						newTab_Click(sender, new EventArgs());
						break;
					case "Close Tab":
						closeTab1_Click(sender, new EventArgs());
						break;
					case "Back":
						// Back and Forward are marked in MovingTabs so the new-tab rule does not
						// move history steps into another tab.
						if (wb.CanGoBack)
						{
							MovingTabs.Add(wb);
							wb.GoBack();
						}
						break;
					case "Forward":
						if (wb.CanGoForward)
						{
							MovingTabs.Add(wb);
							wb.GoForward();
						}
						break;
					case "Stop":
						wb.Stop();
						break;
					case "Refresh":
						reloadTab1_Click(sender, new EventArgs());
						break;
					case "Toggle Address Bar":
						// The bar follows the toggle's Pushed state as ButtonClick reports it.
						addressBar1.Visible = addressButton1.Pushed;

						break;
				}

			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Enter acts like the Go button; Handled stops the key from being processed any further.
		/// </summary>
		private void urlBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;

				go1_Click(go1, new EventArgs());
			}
		}

		/// <summary>
		/// Copies the selected tab's state into the shared controls. The address box is set with
		/// its selection handler detached, so setting Text cannot start a navigation. It then sets
		/// the browser's bounds and z-order and enables Back, Forward, Refresh and Stop to match
		/// that browser.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;
			Uri url = ui.Browser.Url;

			urlBox1.SelectedIndexChanged -= new System.EventHandler(this.urlBox1_SelectedIndexChanged);

			urlBox1.Text = (url != null)?url.AbsoluteUri:"";

			urlBox1.SelectedIndexChanged += new System.EventHandler(this.urlBox1_SelectedIndexChanged);

			ResizeBrowser(ui.Browser);
			ui.Browser.BringToFront();

			backButton1.Enabled = ui.Browser.CanGoBack;
			forwardButton1.Enabled = ui.Browser.CanGoForward;
			refreshButton1.Enabled = (ui.Browser.Url != null);
			stopButton1.Enabled = ui.Browser.IsBusy;
		}

		/// <summary>
		/// With a form Height of 300, a 29-pixel address bar and a 22-pixel tab strip both visible,
		/// this gives Top 29 and Height 249; hiding either one returns its height to the browser.
		/// </summary>
		private void ResizeBrowser(WebBrowser Browser)
		{
			Browser.Left = 0;
			Browser.Top = (addressBar1.Visible)?addressBar1.Height:0;
			Browser.Width = this.Width;
			Browser.Height = this.Height - ((addressBar1.Visible) ? addressBar1.Height : 0) - ((tabControl1.Visible)? tabControl1.Height : 0);
		}

		/// <summary>
		/// Creates a blank tab whose browser is wired to the shared handlers and added to the form.
		/// The TabInfo goes into the page's Tag before the new last tab is selected, because
		/// selection runs tabControl1_SelectedIndexChanged, which reads that Tag.
		/// </summary>
		private void newTab_Click(object sender, EventArgs e)
		{
			TabInfo ui;

			TabPage tp = new TabPage();
			tp.Text = "Untitled";

			WebBrowser wb = new WebBrowser();

			wb.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
			wb.Navigated += new WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
			wb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);

			Controls.Add(wb);
			wb.Dock = DockStyle.Fill;
			tabControl1.TabPages.Add(tp);

			ui.Browser = wb;
			ui.Tab = tp;
			ui.Title = tp.Text;
			ui.HistoryIndex = -1;
			ui.History = new ArrayList();

			tp.Tag = ui;
			tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;

			urlBox1.Focus();
		}

		/// <summary>
		/// If Refresh throws, the tab navigates to its current address instead.
		/// </summary>
		private void reloadTab1_Click(object sender, EventArgs e)
		{
			TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;
			WebBrowser wb = ui.Browser;

			try
			{
				wb.Refresh();
			}
			catch (Exception)
			{
				wb.Navigate(wb.Url);
			}
		}

		/// <summary>
		/// Applies the same Refresh-or-Navigate step to each tab in turn.
		/// </summary>
		private void reloadAllTabs1_Click(object sender, EventArgs e)
		{
			for (int x = 0; x < tabControl1.TabPages.Count; x++)
			{
				TabInfo ui = (TabInfo)tabControl1.TabPages[x].Tag;
				WebBrowser wb = ui.Browser;

				try
				{
					wb.Refresh();
				}
				catch (Exception)
				{
					wb.Navigate(wb.Url);
				}
			}
		}

		/// <summary>
		/// After confirmation, removes the tabs before the selected one by disposing index 0
		/// repeatedly, then those after it at index 1. With 5 tabs and index 2 selected, two
		/// removals at 0 move it to 0, then three at 1 leave it alone.
		/// </summary>
		private void closeOtherTabs1_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Close all other tabs?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return;
			}

			try
			{
				int Selected = tabControl1.SelectedIndex;
				for (int x = 0; x < Selected; x++)
				{
					((TabInfo)tabControl1.TabPages[0].Tag).Browser.Dispose();
					tabControl1.TabPages[0].Dispose();
				}
				while (tabControl1.TabPages.Count > 1)
				{
					((TabInfo)tabControl1.TabPages[1].Tag).Browser.Dispose();
					tabControl1.TabPages[1].Dispose();
				}
			}
			catch (Exception)
			{
				MessageBox.Show("An error occurred closing all the other tabs.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Adds the address to the recently closed list when that option is on, then disposes the
		/// selected browser and page.
		/// </summary>
		private void closeTab1_Click(object sender, EventArgs e)
		{
			TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;

			if (ui.Browser.Url != null && Options.RememberClosedTabs)
			{
				string[] Urls = Options.RecentlyClosedTabs;
				Options.RecentlyClosedTabs = new string[Urls.Length + 1];
				Urls.CopyTo(Options.RecentlyClosedTabs, 0);
				Options.RecentlyClosedTabs.SetValue(ui.Browser.Url.AbsoluteUri, Options.RecentlyClosedTabs.Length - 1);
				UpdateRecentlyClosedTabs();
			}

			// Saved before newTab_Click, which changes the selection; closing the only tab first
			// opens a blank one, so a tab always remains.
			int TabToClose = tabControl1.SelectedIndex;
			if (tabControl1.TabPages.Count ==  1)
			{
				newTab_Click(sender, new EventArgs());
			}
			// The browser goes with its tab: disposing it takes it out of the form's controls.
			ui.Browser.Dispose();
			tabControl1.TabPages[TabToClose].Dispose();
		}

		private void exit1_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// DoEvents lets pending layout finish so the bar width is current. Go sits at the right
		/// edge and the box fills the rest less 9 pixels: with width 240 and Go 24, Go.Left is 216
		/// and the box is 207 wide.
		/// </summary>
		private void Form1_Resize(object sender, EventArgs e)
		{
			Application.DoEvents();

			go1.Left = addressBar1.Width - go1.Width;
			urlBox1.Width = addressBar1.Width - go1.Width - 9;

			// Also runs from the address bar's Resize, which can happen before any tab exists.
			if (tabControl1.TabPages.Count > 0)
			{
				ResizeBrowser(((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser);
			}
		}
		#endregion

		#region Misc Methods

		/// <summary>
		/// Uses the executing assembly to extract icon from exe
		/// </summary>
		/// <returns>
		/// Icon
		/// </returns>
		private Icon GetIcon(string name)
		{
			// The resource name is the assembly name with spaces turned into underscores, a dot,
			// then name and ".ico"; an assembly "A B" with "Close" looks for "A_B.Close.ico".
			Assembly asm = Assembly.GetExecutingAssembly();
			Stream iconStream = asm.GetManifestResourceStream(asm.GetName().Name.Replace(" ", "_") + "." + name + ".ico");

			if (iconStream != null)
			{
				return new Icon(iconStream);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Keeps the menu check and the maximized state in step.
		/// </summary>
		private void fullScreen1_Click(object sender, EventArgs e)
		{
			fullScreen1.Checked = !fullScreen1.Checked;

			WindowState = (fullScreen1.Checked)?FormWindowState.Maximized:FormWindowState.Normal;
		}

		private void duplicateTab1_Click(object sender, EventArgs e)
		{
			// The address is read before newTab_Click moves the selection to the new tab.
			Uri SaveUrl = ((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Url;
			newTab_Click(newTabButton1, new EventArgs());
			((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Navigate(SaveUrl);
		}

		/// <summary>
		/// Choosing a history entry navigates through go1_Click; any code that sets urlBox1's Text
		/// or Items detaches this handler first.
		/// </summary>
		private void urlBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Load new url
			go1_Click(go1, new EventArgs());
		}

		/// <summary>
		/// The dialog gets a copy of the settings, since they are a struct, with CurrentTabUrl set
		/// to the selected tab's address or left empty. Only OK replaces the settings, then saves
		/// them and rebuilds both lists.
		/// </summary>
		private void preferences1_Click(object sender, EventArgs e)
		{
			if (((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Url != null)
			{
				Options.CurrentTabUrl = ((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Url.AbsoluteUri;
			}
			else
			{
				Options.CurrentTabUrl = "";
			}

			OptionsForm optionsForm = new OptionsForm(Options);
			DialogResult dr = optionsForm.ShowDialog();
			if (dr == DialogResult.OK)
			{
				Options = optionsForm.GetOptions();
				SaveOptions();
				UpdateRecentlyClosedTabs();
				UpdateTypedURLHistory();

				if (Options.SetAsDefaultBrowser)
				{
					// The command, the key's default value, quotes this executable's path and
					// passes %1 as its argument. Clearing the option does not remove this entry.
					RegistryKey rk = Registry.ClassesRoot.CreateSubKey(@"htmlfile\Shell\Open\Command");
					rk.SetValue("", "\"" + Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName + "\" \"%1\"");
					rk.Close();
				}
			}

			optionsForm.Dispose();
		}

		/// <summary>
		///  Saves the current file to a temp file and uses the View Source Application to view it
		///  or it just uses the View Source Application if its a local file
		/// </summary>
		private void viewSource_Click(object sender, EventArgs e)
		{
			// Rejects an empty setting before its first character is read below.
			if (Options.ViewSourceAppPath.Length == 0)
			{
				MessageBox.Show("'View Source Application' is empty. Please set in Preferences and try again.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			try
			{
				TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;

				string path = "";

				// A local file opens in place. Any other page is fetched again and written to a
				// numbered .htm file under \Temp, with the number drawn from a generator seeded by
				// the current millisecond.
				if (ui.Browser.Url.AbsoluteUri.ToLower().IndexOf("file://") == 0) // its a local file
				{
					path = ui.Browser.Url.LocalPath.Replace('/', '\\');
				}
				else // its an online file
				{
					// Get source; the response and the temp file are closed even when a step fails
					WebRequest wr = WebRequest.Create(ui.Browser.Url);
					using (WebResponse wrp = wr.GetResponse())
					using (StreamReader sr = new StreamReader(wrp.GetResponseStream()))
					{
						path = @"\Temp\" + new Random(DateTime.Now.Millisecond).Next().ToString() + ".htm";
						using (StreamWriter fw = File.CreateText(path))
						{
							fw.Write(sr.ReadToEnd());
						}
					}
				}

				string AppToUse = "";
				string Arguments = "";

				// Splits the setting into program and arguments. A quoted program runs to its
				// closing quote, keeping the quotes; otherwise the program ends at the first
				// space. The default gives program \Windows\pword.exe and arguments  "%1".
				if (Options.ViewSourceAppPath[0] == '"')
				{
					// The index is found in the text after the opening quote, so adding 2 takes in
					// both quotes: "\"a b.exe\" x" gives "\"a b.exe\"".
					AppToUse = Options.ViewSourceAppPath.Substring(0, Options.ViewSourceAppPath.Substring(1).IndexOf('"') + 2);
				}
				else
				{
					int space = Options.ViewSourceAppPath.IndexOf(' ');
					AppToUse = (space >= 0) ? Options.ViewSourceAppPath.Substring(0, space) : Options.ViewSourceAppPath;
				}
				if (Options.ViewSourceAppPath.Length > AppToUse.Length)
				{
					Arguments = Options.ViewSourceAppPath.Substring(AppToUse.Length);
				}

				// %1 is replaced by the path; without it, the quoted path is appended.
				if (Arguments.IndexOf("%1") >= 0)
				{
					Arguments = Arguments.Replace("%1", path);
				}
				else
				{
					Arguments += " \"" + path + "\"";
				}

				// Trim strips surrounding spaces, so the arguments  "%1" with path P become "P".
				Process.Start(AppToUse, Arguments.Trim(' '));
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		///  Loads the homepage specifed in Options
		/// </summary>
		private void goHome1_Click(object sender, EventArgs e)
		{
			// Opens the homepage in a new tab when the new-tab toggle is pushed; an address that
			// fails to parse is reported.
			if (Options.Homepage == "")
			{
				MessageBox.Show("Homepage has not been set.");
			}
			else
			{
				if (openLinkToNewTab.Pushed)
				{
					newTab_Click(newTabButton1, new EventArgs());
				}

				try
				{
					((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Navigate(new Uri(Options.Homepage));
				}
				catch (UriFormatException err)
				{
					MessageBox.Show(err.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Rebuilds the submenu in list order, with one item per entry that reopens its address
		/// when clicked.
		/// </summary>
		private void UpdateRecentlyClosedTabs()
		{
			recentlyClosedTabs1.MenuItems.Clear();
			
			foreach (string Url in Options.RecentlyClosedTabs)
			{
				MenuItem mi = new MenuItem();
				mi.Text = Url;
				mi.Click += new EventHandler(ReOpenRecentlyClosedTabItem_Click);
				recentlyClosedTabs1.MenuItems.Add(mi);
			}
		}

		/// <summary>
		/// The handler is detached so clearing and refilling the items cannot start a navigation.
		/// </summary>
		private void UpdateTypedURLHistory()
		{
			urlBox1.SelectedIndexChanged -= new System.EventHandler(this.urlBox1_SelectedIndexChanged);

			urlBox1.Items.Clear();
			foreach (string Url in Options.TypedURLHistory)
			{
				urlBox1.Items.Add(Url);
			}

			urlBox1.SelectedIndexChanged += new System.EventHandler(this.urlBox1_SelectedIndexChanged);
		}

		/// <summary>
		/// Opens the clicked address in a new tab, then removes it from the list: {a,b,a} after
		/// clicking a fills b into a 2-slot array, so Pos is 1 and the list becomes {b}.
		/// </summary>
		private void ReOpenRecentlyClosedTabItem_Click(object sender, EventArgs e)
		{
			newTab_Click(newTabButton1, new EventArgs());
			TabInfo ui = (TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag;
			ui.Browser.Navigate(new Uri(((MenuItem)sender).Text));

			string[] Urls = Options.RecentlyClosedTabs;
			// Every entry equal to the clicked text is dropped from the list, and the list is cut
			// to the entries kept.
			Options.RecentlyClosedTabs = new string[Urls.Length - 1];
			int Pos = 0;
			foreach (string Url in Urls)
			{
				if (Url != ((MenuItem)sender).Text)
				{
					Options.RecentlyClosedTabs[Pos++] = Url;
				}
			}
			Array.Resize(ref Options.RecentlyClosedTabs, Pos);
			UpdateRecentlyClosedTabs();
		}

		private void fileOpen1_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Web Files|*.htm;*.html";

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Navigate(new Uri("file://" + ofd.FileName.Replace('\\', '/')));
			}
		}

		/// <summary>
		/// help.htm is looked up in this executable's folder and opens in a new tab.
		/// </summary>
		private void helpContents1_Click(object sender, EventArgs e)
		{
			newTab_Click(newTabButton1, new EventArgs());
			((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Navigate(new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\help.htm"));
		}

		private void about1_Click(object sender, EventArgs e)
		{
			AboutForm about = new AboutForm();
			about.ShowDialog();
		}

		/// <summary>
		/// Opens in a new tab, leaving the current one as it is.
		/// </summary>
		private void helpHomepage1_Click(object sender, EventArgs e)
		{
			newTab_Click(newTabButton1, new EventArgs());
			((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser.Navigate(new Uri("http://www.anbsoftware.example"));
		}

		/// <summary>
		/// ResizeBrowser reads tabControl1.Visible, so hiding the strip gives its height to the
		/// current browser.
		/// </summary>
		private void showTabBar1_Click(object sender, EventArgs e)
		{
			showTabBar1.Checked = !showTabBar1.Checked;

			tabControl1.Visible = showTabBar1.Checked;
			ResizeBrowser(((TabInfo)tabControl1.TabPages[tabControl1.SelectedIndex].Tag).Browser);
		}
		#endregion
	}
}
