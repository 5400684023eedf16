/*
 * Drives Form1's tab commands through its menu and toolbar: adding, duplicating, reloading,
 * closing and reopening tabs, switching tabs, hiding bars, full screen and View Source. Tab state
 * is read from the tab control, the selected browser, the Recently Closed submenu and the form's
 * WebBrowser controls. For View Source, HandedOver runs a small shell script as the viewer and
 * reads back the path it was given.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using Web_Viewer;
using Xunit;

public class TabTests
{
	/// <summary>
	/// Returns the texts of the Recently Closed submenu items in menu order, with the page closed
	/// earliest first.
	/// </summary>
	private static string[] Closed(Form1 form)
	{
		return Ui.Get<MenuItem>(form, "recentlyClosedTabs1").MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray();
	}

	[Fact]
	public void NewTabFromMenuAndToolbarAddsAndSelectsAnUntitledTab()
	{
		Form1 form = Ui.Start();
		Ui.Menu(form, "Tabs", "New Tab");
		Ui.Tool(form, "New Tab");

		Assert.Equal(3, Ui.Tabs(form).TabPages.Count);
		Assert.Equal(2, Ui.Tabs(form).SelectedIndex);
		Assert.Equal("Untitled", Ui.Tabs(form).SelectedTab.Text);
		form.Dispose();
	}

	[Fact]
	public void DuplicateTabOpensTheSamePage()
	{
		Form1 form = Ui.Start();
		// Duplicating a blank tab is expected to give another blank tab, and with a page loaded
		// the copy shows that page's text.
		Ui.Menu(form, "Tabs", "Duplicate Tab");
		Assert.Null(Ui.Browser(form).Url);

		Uri page = Ui.Page("duplicate.htm", "twice");
		Ui.Type(form, page.AbsoluteUri);
		Ui.Menu(form, "Tabs", "Duplicate Tab");

		Assert.Equal(3, Ui.Tabs(form).TabPages.Count);
		Assert.Equal(page, Ui.Browser(form).Url);
		Assert.Equal("twice", Ui.Shown(Ui.Browser(form)));
		form.Dispose();
	}

	[Fact]
	public void ReloadFetchesPagesAgain()
	{
		Form1 form = Ui.Start();
		Uri first = Ui.Page("reload1.htm", "one");
		Uri second = Ui.Page("reload2.htm", "one");
		Ui.Type(form, first.AbsoluteUri);
		Ui.Menu(form, "Tabs", "New Tab");
		Ui.Type(form, second.AbsoluteUri);

		// Each reload follows a change to the page text, so the new text can only appear if the
		// page is fetched again rather than kept.
		Ui.Page("reload2.htm", "two");
		Ui.Menu(form, "Tabs", "Reload Tab");
		Assert.Equal("two", Ui.Shown(Ui.Browser(form)));

		Ui.Page("reload2.htm", "three");
		Ui.Tool(form, "Refresh");
		Assert.Equal("three", Ui.Shown(Ui.Browser(form)));

		Ui.Page("reload1.htm", "four");
		Ui.Page("reload2.htm", "four");
		Ui.Menu(form, "Tabs", "Reload All Tabs");
		Assert.Equal("four", Ui.Shown(Ui.Browser(form, 0)));
		Assert.Equal("four", Ui.Shown(Ui.Browser(form, 1)));
		form.Dispose();
	}

	[Fact]
	public void CloseTabRemembersPagesNewestLastAndLeavesABlankTab()
	{
		Form1 form = Ui.Start();
		string first = Ui.Page("close1.htm", "x").AbsoluteUri;
		string second = Ui.Page("close2.htm", "x").AbsoluteUri;
		Ui.Type(form, first);
		Ui.Tool(form, "New Tab");
		Ui.Type(form, second);

		// Closing the second tab falls back to the first, and closing the last one leaves a single
		// blank Untitled tab rather than none.
		Ui.Tool(form, "Close Tab");
		Assert.Single(Ui.Tabs(form).TabPages);
		Assert.Equal(new Uri(first), Ui.Browser(form).Url);

		Ui.Menu(form, "Tabs", "Close Tab");
		Assert.Single(Ui.Tabs(form).TabPages);
		Assert.Equal("Untitled", Ui.Tabs(form).SelectedTab.Text);
		Assert.Null(Ui.Browser(form).Url);
		// Closed pages are listed in closing order. Only one WebBrowser control remains, so closed
		// tabs' browsers do not stay on the form.
		Assert.Equal(new[] { second, first }, Closed(form));
		Assert.Single(form.Controls.OfType<Web_Viewer.WebBrowser>());

		form.Options.RememberClosedTabs = false;
		Ui.Type(form, first);
		Ui.Menu(form, "Tabs", "Close Tab");
		Assert.Equal(new[] { second, first }, Closed(form));
		form.Dispose();
	}

	[Fact]
	public void RecentlyClosedReopensAnEntryAndDropsIt()
	{
		Form1 form = Ui.Start();
		string first = Ui.Page("closed1.htm", "x").AbsoluteUri;
		string second = Ui.Page("closed2.htm", "x").AbsoluteUri;
		// first is closed twice, yet after reopening it only second is left. The reopened page
		// sits beside the blank tab left by the last close.
		foreach (string page in new[] { first, second, first })
		{
			Ui.Type(form, page);
			Ui.Menu(form, "Tabs", "Close Tab");
		}

		Ui.Menu(form, "Recently Closed", first);

		Assert.Equal(2, Ui.Tabs(form).TabPages.Count);
		Assert.Equal(new Uri(first), Ui.Browser(form).Url);
		Assert.Equal(new[] { second }, Closed(form));
		form.Dispose();
	}

	[Fact]
	public void CloseOtherTabsKeepsOnlyTheSelectedOneAfterYes()
	{
		Form1 form = Ui.Start();
		Ui.Menu(form, "Tabs", "New Tab");
		Ui.Menu(form, "Tabs", "New Tab");
		TabPage kept = Ui.Tabs(form).TabPages[1];
		Ui.Tabs(form).SelectedIndex = 1;

		Ui.Answer("No");
		Ui.Menu(form, "Tabs", "Close Other Tabs");
		Assert.Equal("Close all other tabs?", Ui.Said);
		Assert.Equal(3, Ui.Tabs(form).TabPages.Count);

		Ui.Answer("Yes");
		Ui.Menu(form, "Tabs", "Close Other Tabs");
		Assert.Equal(new[] { kept }, Ui.Tabs(form).TabPages.Cast<TabPage>());
		Assert.Single(form.Controls.OfType<Web_Viewer.WebBrowser>());
		form.Dispose();
	}

	[Fact]
	public void SwitchingTabsFollowsTheSelectedBrowser()
	{
		Form1 form = Ui.Start();
		Uri first = Ui.Page("switch1.htm", "x");
		Uri second = Ui.Page("switch2.htm", "x");
		Ui.Type(form, first.AbsoluteUri);
		Ui.Type(form, second.AbsoluteUri);
		Ui.Menu(form, "Tabs", "New Tab");
		Assert.Equal("", Ui.Get<ComboBox>(form, "urlBox1").Text);
		Assert.False(Ui.Get<ToolBarButton>(form, "backButton1").Enabled);
		Assert.False(Ui.Get<ToolBarButton>(form, "refreshButton1").Enabled);

		// Selecting the first tab must restore its address and button states and bring its browser
		// to the front of the form's z-order.
		Ui.Tabs(form).SelectedIndex = 0;
		Ui.Settle();
		Assert.Equal(second.AbsoluteUri, Ui.Get<ComboBox>(form, "urlBox1").Text);
		Assert.True(Ui.Get<ToolBarButton>(form, "backButton1").Enabled);
		Assert.False(Ui.Get<ToolBarButton>(form, "forwardButton1").Enabled);
		Assert.True(Ui.Get<ToolBarButton>(form, "refreshButton1").Enabled);
		Assert.False(Ui.Get<ToolBarButton>(form, "stopButton1").Enabled);
		Assert.Equal(0, form.Controls.GetChildIndex(Ui.Browser(form)));
		form.Dispose();
	}

	[Fact]
	public void TabBarAndAddressBarHideAndShow()
	{
		Form1 form = Ui.Start();
		Ui.Menu(form, "Tabs", "Show Tab Bar");
		Assert.False(Ui.Tabs(form).Visible);
		Ui.Menu(form, "Tabs", "Show Tab Bar");
		Assert.True(Ui.Tabs(form).Visible);

		Ui.Tool(form, "Toggle Address Bar", false);
		Assert.False(Ui.Get<Panel>(form, "addressBar1").Visible);
		Ui.Tool(form, "Toggle Address Bar", true);
		Assert.True(Ui.Get<Panel>(form, "addressBar1").Visible);
		form.Dispose();
	}

	[Fact]
	public void FullScreenMaximizesAndResizingRefitsTheAddressBar()
	{
		// Not shown: with no window manager under Xvfb, a shown window is never maximized.
		Form1 hidden = new Form1();
		Ui.Menu(hidden, "Full Screen");
		Assert.Equal(FormWindowState.Maximized, hidden.WindowState);
		Ui.Menu(hidden, "Full Screen");
		Assert.Equal(FormWindowState.Normal, hidden.WindowState);
		hidden.Dispose();

		Form1 form = Ui.Start();
		form.Width = 500;
		Ui.Settle();
		Panel bar = Ui.Get<Panel>(form, "addressBar1");
		Button go = Ui.Get<Button>(form, "go1");
		// Go sits flush with the bar's right edge, and the address box fills the rest less a fixed
		// margin: a 480-wide bar with a 60-wide button puts Go at 420 and gives the box a width of
		// 411.
		Assert.Equal(bar.Width - go.Width, go.Left);
		Assert.Equal(bar.Width - go.Width - 9, Ui.Get<ComboBox>(form, "urlBox1").Width);
		Assert.True(Ui.Browser(form).Width > 400);
		form.Dispose();
	}

	[Fact]
	public void ViewSourceHandsThePagesPathToTheApplication()
	{
		Form1 form = Ui.Start();
		form.Options.ViewSourceAppPath = "";
		Ui.Answer("OK");
		Ui.Menu(form, "Tabs", "View Source");
		Assert.Equal("'View Source Application' is empty. Please set in Preferences and try again.", Ui.Said);

		// The script writes its first argument to a file named after itself plus .arg, which
		// HandedOver reads.
		Uri app = Ui.Page("view.sh", "#!/bin/sh\nprintf %s \"$1\" > \"$0.arg\"\n");
		Process.Start("chmod", "+x " + app.LocalPath).WaitForExit();
		form.Options.ViewSourceAppPath = app.LocalPath + " '%1'";
		Uri page = Ui.Page("source.htm", "local");
		Ui.Type(form, page.AbsoluteUri);
		// For a local file the viewer is expected to receive the file's path with forward slashes
		// turned into backslashes.
		Assert.Equal(page.LocalPath.Replace('/', '\\'), HandedOver(form, app));

		// Served pages are expected to be saved under \Temp as a numbered .htm file holding the
		// served markup, so that directory must exist; the test deletes the file afterwards.
		Directory.CreateDirectory("/Temp");
		using (Site site = new Site("<b>served</b>"))
		{
			Ui.Type(form, site.Root);
			string path = HandedOver(form, app);
			Assert.Matches(@"^\\Temp\\\d+\.htm$", path);
			Assert.Equal("<b>served</b>", File.ReadAllText(path));
			File.Delete(path);
		}
		form.Dispose();
	}

	private static string HandedOver(Form1 form, Uri app)
	{
		// Deletes the previous output first, so the wait below only ends on output from this View
		// Source call.
		File.Delete(app.LocalPath + ".arg");
		Ui.Menu(form, "Tabs", "View Source");
		// Polls up to 200 times, 20 ms apart, about four seconds in all, until the script has
		// created its output file.
		for (int i = 0; i < 200 && !File.Exists(app.LocalPath + ".arg"); i++)
		{
			Thread.Sleep(20);
		}
		// The file exists as soon as the shell opens it for redirection, before printf has
		// written, so a short extra wait lets the write finish.
		Thread.Sleep(50);
		return File.ReadAllText(app.LocalPath + ".arg");
	}
}
