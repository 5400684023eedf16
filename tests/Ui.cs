using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Web_Viewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
///  Drives Form1 as the program joins it: its menus, toolbar and handlers, with modal boxes
///  answered from a WinForms Timer
/// </summary>
static class Ui
{
	public const string Key = @"Software\ALNENEX Software\Web Viewer\1.0";
	/// <summary>
	///  Text of the last message box that Answer closed
	/// </summary>
	public static string Said;

	/// <summary>
	///  A shown main window, started as Program.Main would with the given argument; fresh
	///  clears the saved options first
	/// </summary>
	public static Form1 Start(string openFile = "", bool fresh = true)
	{
		if (fresh)
		{
			Registry.CurrentUser.DeleteSubKeyTree(Key, false);
		}
		Program.OpenFile = openFile;
		Form1 form = new Form1();
		form.Show();
		Settle();
		return form;
	}

	public static T Get<T>(object o, string field)
	{
		return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	public static void Menu(Form1 form, params string[] path)
	{
		Menu parent = form.Menu.MenuItems[0];
		foreach (string text in path)
		{
			foreach (MenuItem item in parent.MenuItems)
			{
				if (item.Text == text)
				{
					parent = item;
					break;
				}
			}
		}
		Assert.Equal(path[path.Length - 1], ((MenuItem)parent).Text);
		((MenuItem)parent).PerformClick();
		Settle();
	}

	/// <summary>
	///  Clicks a toolbar button; a toggle's Pushed is set first, as a real click does
	/// </summary>
	public static void Tool(Form1 form, string toolTip, bool pushed = false)
	{
		ToolBar bar = Get<ToolBar>(form, "toolBar1");
		foreach (ToolBarButton button in bar.Buttons)
		{
			if (button.ToolTipText == toolTip)
			{
				if (button.Style == ToolBarButtonStyle.ToggleButton)
				{
					button.Pushed = pushed;
				}
				typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(button) });
				Settle();
				return;
			}
		}
		throw new ArgumentException(toolTip);
	}

	/// <summary>
	///  Types into the address box and presses Enter
	/// </summary>
	public static void Type(Form1 form, string address)
	{
		Get<ComboBox>(form, "urlBox1").Text = address;
		form.GetType().GetMethod("urlBox1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, new KeyEventArgs(Keys.Enter) });
		Settle();
	}

	public static TabControl Tabs(Form1 form)
	{
		return Get<TabControl>(form, "tabControl1");
	}

	public static Web_Viewer.WebBrowser Browser(Form1 form, int tab = -1)
	{
		TabControl tabs = Tabs(form);
		return ((Form1.TabInfo)tabs.TabPages[tab < 0 ? tabs.SelectedIndex : tab].Tag).Browser;
	}

	/// <summary>
	///  The text the browser shows
	/// </summary>
	public static string Shown(Web_Viewer.WebBrowser browser)
	{
		return browser.Controls[0].Text;
	}

	/// <summary>
	///  Clicks the link shown with the given text
	/// </summary>
	public static void Follow(Web_Viewer.WebBrowser browser, string text)
	{
		LinkLabel page = (LinkLabel)browser.Controls[0];
		foreach (LinkLabel.Link link in page.Links)
		{
			if (page.Text.Substring(link.Start, link.Length) == text)
			{
				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { new LinkLabelLinkClickedEventArgs(link) });
				Settle();
				return;
			}
		}
		throw new ArgumentException(text);
	}

	/// <summary>
	///  Pumps messages until no browser of the form is loading
	/// </summary>
	public static void Settle()
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		bool busy = true;
		while (busy && DateTime.Now < end)
		{
			Application.DoEvents();
			Thread.Sleep(5);
			busy = false;
			foreach (Form form in Application.OpenForms)
			{
				foreach (Control control in form.Controls)
				{
					busy |= control is Web_Viewer.WebBrowser && ((Web_Viewer.WebBrowser)control).IsBusy;
				}
			}
		}
		Application.DoEvents();
	}

	/// <summary>
	///  Lets the next modal window that opens be handled by act
	/// </summary>
	public static void OnModal(Action<Form> act)
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 20;
		timer.Tick += delegate
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.Modal && form.Visible)
				{
					timer.Stop();
					act(form);
					return;
				}
			}
		};
		timer.Start();
	}

	/// <summary>
	///  Answers the next message box with the given button and keeps its text in Said
	/// </summary>
	public static void Answer(string button)
	{
		Said = null;
		OnModal(delegate(Form box)
		{
			Said = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
			Press(box, button);
		});
	}

	public static void Press(Control parent, string text)
	{
		foreach (Control control in parent.Controls)
		{
			if (control is Button && control.Text == text)
			{
				((Button)control).PerformClick();
				return;
			}
		}
		throw new ArgumentException(text);
	}

	/// <summary>
	///  A page written under a temp folder, as a file: Uri
	/// </summary>
	public static Uri Page(string name, string html)
	{
		string dir = Path.Combine(Path.GetTempPath(), "webviewer-tests");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, name), html);
		return new Uri(Path.Combine(dir, name));
	}
}

/// <summary>
///  Serves one page on localhost while it lives
/// </summary>
class Site : IDisposable
{
	private HttpListener listener = new HttpListener();
	public readonly string Root;

	public Site(string html)
	{
		int port = 20000 + new Random().Next(20000);
		Root = "http://localhost:" + port + "/";
		listener.Prefixes.Add(Root);
		listener.Start();
		new Thread(delegate()
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					byte[] body = System.Text.Encoding.UTF8.GetBytes(html);
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			}
			catch (Exception)
			{
			}
		}) { IsBackground = true }.Start();
	}

	public void Dispose()
	{
		listener.Close();
	}
}
