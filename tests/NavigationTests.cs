/*
 * These xUnit tests each start their own Form1, drive it, and check the addresses, tab titles,
 * toolbar state and page text it ends with. Options are changed directly on the form when a case
 * needs a setting. Every test disposes its form at the end.
 */
using System;
using System.Windows.Forms;
using Web_Viewer;
using Xunit;

public class NavigationTests
{
	[Fact]
	public void StartWithAnArgumentOpensIt()
	{
		Uri page = Ui.Page("argument.htm", "given");
		Form1 form = Ui.Start(page.LocalPath);

		Assert.Equal(page, Ui.Browser(form).Url);
		Assert.Equal("given", Ui.Shown(Ui.Browser(form)));
		form.Dispose();
	}

	[Fact]
	public void TypedAddressLoadsAndGoesIntoTheHistoryOnce()
	{
		using (Site site = new Site("served"))
		{
			Form1 form = Ui.Start();
			ComboBox urlBox = Ui.Get<ComboBox>(form, "urlBox1");
			// The typed text leaves off Root's first seven characters, yet the next check expects
			// the full Root plus a, so the form must supply them.
			string typed = site.Root.Substring(7) + "a";

			Ui.Type(form, typed);
			Assert.Equal(site.Root + "a", Ui.Browser(form).Url.AbsoluteUri);
			Assert.Equal("served", Ui.Shown(Ui.Browser(form)));

			// An empty entry and a repeat of the same address must not add items, so the list ends
			// with exactly one entry.
			Ui.Type(form, "");
			Ui.Type(form, typed);
			Assert.Equal(new object[] { typed }, System.Linq.Enumerable.Cast<object>(urlBox.Items));

			// With capacity 2, after b and c the list holds the first entry and c, so b is the
			// entry that gives way.
			form.Options.TypedURLHistoryCapacity = 2;
			Ui.Type(form, site.Root + "b");
			Ui.Type(form, site.Root + "c");
			Assert.Equal(new object[] { typed, site.Root + "c" }, System.Linq.Enumerable.Cast<object>(urlBox.Items));

			urlBox.SelectedIndex = 0;
			Ui.Settle();
			Assert.Equal(site.Root + "a", Ui.Browser(form).Url.AbsoluteUri);
			form.Dispose();
		}
	}

	[Fact]
	public void LoadedPageSetsTheAddressAndTheTabTitle()
	{
		Form1 form = Ui.Start();
		Uri titled = Ui.Page("titled.htm", "<html><head><title>Example Domain</title></head><body>x</body></html>");
		Ui.Type(form, titled.AbsoluteUri);
		Assert.Equal(titled.AbsoluteUri, Ui.Get<ComboBox>(form, "urlBox1").Text);
		// Titles are cut to ten characters plus three dots, so Example Domain becomes Example
		// Do...
		Assert.Equal("Example Do...", Ui.Tabs(form).SelectedTab.Text);

		Uri untitled = Ui.Page("untitled.htm", "x");
		Ui.Type(form, untitled.AbsoluteUri);
		// With no title, the tab shows ten characters of the address starting at its eighth, again
		// followed by three dots.
		Assert.Equal(untitled.AbsoluteUri.Substring(7, 10) + "...", Ui.Tabs(form).SelectedTab.Text);
		form.Dispose();
	}

	[Fact]
	public void BackForwardAndStopOnTheToolbar()
	{
		Form1 form = Ui.Start();
		Uri first = Ui.Page("first.htm", "first");
		Uri second = Ui.Page("second.htm", "second");
		Ui.Type(form, first.AbsoluteUri);
		Ui.Type(form, second.AbsoluteUri);
		Assert.True(Ui.Get<ToolBarButton>(form, "backButton1").Enabled);
		Assert.False(Ui.Get<ToolBarButton>(form, "forwardButton1").Enabled);

		Ui.Tool(form, "Back");
		Assert.Equal(first, Ui.Browser(form).Url);
		Assert.False(Ui.Get<ToolBarButton>(form, "backButton1").Enabled);
		Assert.True(Ui.Get<ToolBarButton>(form, "forwardButton1").Enabled);

		Ui.Tool(form, "Forward");
		Assert.Equal(second, Ui.Browser(form).Url);
		Assert.Equal("second", Ui.Shown(Ui.Browser(form)));

		// Navigating the browser directly still enables Stop, and stopping leaves the tab at
		// second.
		Ui.Browser(form).Navigate(first);
		Assert.True(Ui.Get<ToolBarButton>(form, "stopButton1").Enabled);
		Ui.Tool(form, "Stop");
		Assert.False(Ui.Browser(form).IsBusy);
		Assert.Equal(second, Ui.Browser(form).Url);
		form.Dispose();
	}

	[Fact]
	public void LinksOpenInANewTabWhileTheFirstStopsOrGoesBack()
	{
		Form1 form = Ui.Start();
		Uri target = Ui.Page("target.htm", "target");
		Uri links = Ui.Page("links.htm", "<a href=\"target.htm\">same</a> <a href='target.htm' target=_blank>blank</a>");
		Ui.Type(form, links.AbsoluteUri);

		// Text containing a space is expected to raise a message instead of loading, which leaves
		// the tab at links.
		Ui.Answer("OK");
		Ui.Type(form, "two words");
		Assert.NotNull(Ui.Said);
		Assert.Equal(links, Ui.Browser(form).Url);

		form.Options.OpenNewLinksMethod = Form1.NewLinkTab.nltReverse;
		// With the toggle on and nltReverse, a plain link opens a second tab while the first tab
		// follows the link and goes back, so it can go forward again.
		Ui.Tool(form, "Open link in new tab", true);
		Ui.Follow(Ui.Browser(form), "same");
		Assert.Equal(2, Ui.Tabs(form).TabPages.Count);
		Assert.Equal(target, Ui.Browser(form, 1).Url);
		Assert.Equal(links, Ui.Browser(form, 0).Url);
		Assert.True(Ui.Browser(form, 0).CanGoForward);

		form.Options.OpenNewLinksMethod = Form1.NewLinkTab.nltCancel;
		Ui.Tool(form, "Open link in new tab", false);
		// With the toggle off, a target=_blank link still opens a new tab, and nltCancel keeps the
		// first tab at links.
		Ui.Tabs(form).SelectedIndex = 0;
		Ui.Follow(Ui.Browser(form), "blank");
		Assert.Equal(3, Ui.Tabs(form).TabPages.Count);
		Assert.Equal(target, Ui.Browser(form, 2).Url);
		Assert.Equal(links, Ui.Browser(form, 0).Url);

		// A plain link with the toggle off navigates the same tab and adds no tab.
		Ui.Follow(Ui.Browser(form, 0), "same");
		Assert.Equal(3, Ui.Tabs(form).TabPages.Count);
		Assert.Equal(target, Ui.Browser(form, 0).Url);
		form.Dispose();
	}

	[Fact]
	public void FileOpenLoadsTheChosenFile()
	{
		Form1 form = Ui.Start();
		Uri page = Ui.Page("opened.html", "opened");
		Ui.OnModal(delegate(Form dialog)
		{
			foreach (Control control in dialog.Controls)
			{
				if (control is ComboBox && control.Text == "")
				{
					control.Text = page.LocalPath;
				}
			}
			Ui.Press(dialog, "Open");
		});
		Ui.Menu(form, "File Open");

		Assert.Equal(page, Ui.Browser(form).Url);
		Assert.Equal("opened", Ui.Shown(Ui.Browser(form)));
		form.Dispose();
	}

	[Fact]
	public void HelpContentsAndHomepageOpenInNewTabs()
	{
		Form1 form = Ui.Start();
		Ui.Menu(form, "Help", "Contents");
		Assert.Equal(2, Ui.Tabs(form).TabPages.Count);
		Assert.Equal("Web Viewer...", Ui.Tabs(form).SelectedTab.Text);
		Assert.StartsWith("Web Viewer Help", Ui.Shown(Ui.Browser(form)).Trim());

		Ui.Menu(form, "Help", "Homepage");
		Assert.Equal(3, Ui.Tabs(form).TabPages.Count);
		Assert.Equal("http://www.anbsoftware.example/", Ui.Browser(form).Url.AbsoluteUri);
		Assert.Contains("http://www.anbsoftware.example/", Ui.Shown(Ui.Browser(form)));
		form.Dispose();
	}
}
