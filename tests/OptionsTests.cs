/*
 * Exercises Form1's Preferences dialog, Go Home, start-up homepage loading and Exit through its
 * menus. Results are read from Form1.Options, the registry and the form's controls. Several tests
 * dispose one form and start another, to check that the settings and typed history saved by the
 * first are read back by the next.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Web_Viewer;
using Xunit;

public class OptionsTests
{
	[Fact]
	public void PreferencesOkSavesTheOptionsAndCancelKeepsThem()
	{
		Form1 form = Ui.Start();
		Uri current = Ui.Page("current.htm", "x");
		Ui.Type(form, current.AbsoluteUri);
		// The first dialog accepts its changes with OK. The second edits only the homepage and
		// cancels, so the restarted form must show the first set of values and nothing from the
		// second.
		Ui.OnModal(delegate(Form dialog)
		{
			((Button)dialog.Controls["useCurrent1"]).PerformClick();
			((NumericUpDown)dialog.Controls["historyCapacity1"]).Value = 3;
			((CheckBox)dialog.Controls["rememberClosedTabs1"]).Checked = false;
			dialog.Controls["viewSourceApp1"].Text = "/bin/cat \"%1\"";
			((ComboBox)dialog.Controls["openNewLinksMethod1"]).SelectedIndex = 1;
			Ui.Press(dialog, "OK");
		});
		Ui.Menu(form, "Preferences");
		Ui.OnModal(delegate(Form dialog)
		{
			dialog.Controls["homepage1"].Text = "http://other.example/";
			Ui.Press(dialog, "Cancel");
		});
		Ui.Menu(form, "Preferences");
		form.Dispose();

		Form1 again = Ui.Start("", false);
		// Homepage equals the current page because useCurrent1 was clicked while that page was
		// loaded, not the cancelled other.example address.
		Assert.Equal(current.AbsoluteUri, again.Options.Homepage);
		Assert.Equal(3, again.Options.TypedURLHistoryCapacity);
		Assert.False(again.Options.RememberClosedTabs);
		Assert.Equal("/bin/cat \"%1\"", again.Options.ViewSourceAppPath);
		Assert.Equal(Form1.NewLinkTab.nltReverse, again.Options.OpenNewLinksMethod);
		// The default-browser box was never ticked, so it must stay false.
		Assert.False(again.Options.SetAsDefaultBrowser);
		again.Dispose();
	}

	[Fact]
	public void ClearingInPreferencesEmptiesTypedHistoryAndRecentlyClosed()
	{
		Form1 form = Ui.Start();
		Ui.Type(form, Ui.Page("clear.htm", "clear").AbsoluteUri);
		Ui.Menu(form, "Tabs", "Close Tab");
		Assert.Single(Ui.Get<ComboBox>(form, "urlBox1").Items);
		Assert.Single(Ui.Get<MenuItem>(form, "recentlyClosedTabs1").MenuItems);

		Ui.OnModal(delegate(Form dialog)
		{
			((Button)dialog.Controls["clearHistory1"]).PerformClick();
			((Button)dialog.Controls["clearClosedTabs1"]).PerformClick();
			Ui.Press(dialog, "OK");
		});
		Ui.Menu(form, "Preferences");

		Assert.Empty(Ui.Get<ComboBox>(form, "urlBox1").Items);
		Assert.Empty(Ui.Get<MenuItem>(form, "recentlyClosedTabs1").MenuItems);
		form.Dispose();
	}

	[Fact]
	public void SetAsDefaultBrowserWritesTheOpenCommand()
	{
		// Removes any existing open command, without failing if it is absent, so the value read
		// below can only come from the form.
		Registry.ClassesRoot.DeleteSubKeyTree(@"htmlfile\Shell\Open\Command", false);
		Form1 form = Ui.Start();
		Ui.OnModal(delegate(Form dialog)
		{
			((CheckBox)dialog.Controls["setAsDefaultBrowser1"]).Checked = true;
			Ui.Press(dialog, "OK");
		});
		Ui.Menu(form, "Preferences");

		RegistryKey rk = Registry.ClassesRoot.OpenSubKey(@"htmlfile\Shell\Open\Command");
		// The command quotes the viewer assembly's full path, then a quoted %1 placeholder.
		Assert.Equal("\"" + typeof(Form1).Assembly.Location + "\" \"%1\"", rk.GetValue(""));
		form.Dispose();
	}

	[Fact]
	public void GoHomeOpensTheHomepageHereOrInANewTab()
	{
		Form1 form = Ui.Start();
		Ui.Answer("OK");
		Ui.Menu(form, "Go Home");
		// With no homepage set, Go Home is expected to show a message and navigate nowhere.
		Assert.Equal("Homepage has not been set.", Ui.Said);
		Assert.Null(Ui.Browser(form).Url);

		form.Options.Homepage = Ui.Page("home.htm", "home").AbsoluteUri;
		Ui.Menu(form, "Go Home");
		Assert.Single(Ui.Tabs(form).TabPages);
		Assert.Equal(form.Options.Homepage, Ui.Browser(form).Url.AbsoluteUri);

		// With the new-tab option on, Go Home must add a second tab, select it and load the
		// homepage there.
		Ui.Tool(form, "Open link in new tab", true);
		Ui.Menu(form, "Go Home");
		Assert.Equal(2, Ui.Tabs(form).TabPages.Count);
		Assert.Equal(1, Ui.Tabs(form).SelectedIndex);
		Assert.Equal(form.Options.Homepage, Ui.Browser(form).Url.AbsoluteUri);

		form.Options.Homepage = "two words";
		Ui.Answer("OK");
		Ui.Menu(form, "Go Home");
		Assert.NotNull(Ui.Said);
		form.Dispose();
	}

	[Fact]
	public void LoadHomepageOnStartOpensItInTheFirstTab()
	{
		// Rebuilds the settings key from scratch, so only Homepage and LoadHomepageOnStart are
		// present when the form starts.
		Registry.CurrentUser.DeleteSubKeyTree(Ui.Key, false);
		RegistryKey rk = Registry.CurrentUser.CreateSubKey(Ui.Key);
		rk.SetValue("Homepage", Ui.Page("start.htm", "start").AbsoluteUri);
		rk.SetValue("LoadHomepageOnStart", true);
		rk.Close();

		Form1 form = Ui.Start("", false);

		Assert.Equal(Ui.Page("start.htm", "start"), Ui.Browser(form).Url);
		Assert.Equal("start", Ui.Shown(Ui.Browser(form)));
		form.Dispose();

		// A homepage without a scheme is expected to raise a message at start and leave the first
		// tab blank.
		Registry.CurrentUser.CreateSubKey(Ui.Key).SetValue("Homepage", "www.example.com");
		Ui.Answer("OK");
		form = Ui.Start("", false);
		Assert.NotNull(Ui.Said);
		Assert.Null(Ui.Browser(form).Url);
		form.Dispose();
	}

	[Fact]
	public void ExitAsksWithTabsOpenAndSavesTypedHistory()
	{
		Form1 form = Ui.Start();
		Ui.Type(form, Ui.Page("exit.htm", "exit").AbsoluteUri);
		Ui.Menu(form, "Tabs", "New Tab");

		// With two tabs open, Exit asks first: answering No must leave the form undisposed, and
		// Yes must close it.
		Ui.Answer("No");
		Ui.Menu(form, "Exit");
		Assert.Equal("Close all open tabs?", Ui.Said);
		Assert.False(form.IsDisposed);

		Ui.Answer("Yes");
		Ui.Menu(form, "Exit");
		Assert.True(form.IsDisposed);

		// The typed address survives the exit and becomes the first history item of the next form.
		Form1 again = Ui.Start("", false);
		Assert.Equal(Ui.Page("exit.htm", "exit").AbsoluteUri, Ui.Get<ComboBox>(again, "urlBox1").Items[0]);
		again.Dispose();
	}
}
