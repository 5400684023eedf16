/*
 * Checks the state Form1 starts in from seeded registry settings, and that Help > About opens an
 * AboutForm which OK dismisses.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Web_Viewer;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartOpensOneUntitledTabWithToolbarImagesAndSavedOptions()
	{
		// Only three values are seeded, so RememberClosedTabs must fall back to true and no page
		// is loaded.
		Registry.CurrentUser.DeleteSubKeyTree(Ui.Key, false);
		RegistryKey rk = Registry.CurrentUser.CreateSubKey(Ui.Key);
		rk.SetValue("Homepage", "http://home.example/");
		rk.SetValue("TypedURLHistoryCapacity", 4);
		rk.SetValue("OpenNewLinksMethod", 1);
		rk.Close();

		Form1 form = Ui.Start("", false);

		Assert.Single(Ui.Tabs(form).TabPages);
		Assert.Equal("Untitled", Ui.Tabs(form).TabPages[0].Text);
		Assert.Equal(21, Ui.Get<ImageList>(form, "imageList1").Images.Count);
		Assert.Equal("http://home.example/", form.Options.Homepage);
		Assert.Equal(4, form.Options.TypedURLHistoryCapacity);
		Assert.Equal(Form1.NewLinkTab.nltReverse, form.Options.OpenNewLinksMethod);
		Assert.True(form.Options.RememberClosedTabs);
		Assert.Null(Ui.Browser(form).Url);
		form.Dispose();
	}

	[Fact]
	public void AboutShowsTheDialogAndOkClosesIt()
	{
		Form1 form = Ui.Start();
		Form about = null;
		// The delegate keeps the dialog so its state can still be checked after the menu call
		// returns.
		Ui.OnModal(delegate(Form dialog)
		{
			about = dialog;
			Ui.Press(dialog, "OK");
		});

		Ui.Menu(form, "Help", "About...");

		Assert.IsType<AboutForm>(about);
		Assert.False(about.Visible);
		Assert.Equal(DialogResult.OK, about.DialogResult);
		form.Dispose();
	}
}
