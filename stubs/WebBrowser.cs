// A plain stand-in for the web renderer. Mono's System.Windows.Forms.WebBrowser has no engine
// here, so this class takes its place for Form1 (the Web_Viewer one is found first). It loads
// file: and http(s) pages, shows their text without tags with the links clickable, keeps its own
// back/forward list and raises the control's events in the control's order. It runs no scripts,
// styles or images.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Web_Viewer
{
	/// <summary>
	///  Stand-in for System.Windows.Forms.WebBrowser: only the members Form1 calls
	/// </summary>
	public class WebBrowser : Panel
	{
		public event WebBrowserNavigatingEventHandler Navigating;
		public event WebBrowserNavigatedEventHandler Navigated;
		public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

		private LinkLabel page1;
		/// <summary>
		///  Loads the pending page from the message loop, after Navigate has returned
		/// </summary>
		private Timer loader1;
		private Uri url;
		private Uri pending;
		/// <summary>
		///  The history entry the pending page becomes, or -1 for a new entry
		/// </summary>
		private int pendingIndex;
		private ArrayList history;
		private int historyIndex;

		public WebBrowser()
		{
			history = new ArrayList();
			historyIndex = -1;

			page1 = new LinkLabel();
			page1.Dock = DockStyle.Fill;
			page1.UseMnemonic = false;
			page1.BackColor = System.Drawing.Color.White;
			page1.LinkClicked += new LinkLabelLinkClickedEventHandler(page1_LinkClicked);
			Controls.Add(page1);

			loader1 = new Timer();
			loader1.Interval = 1;
			loader1.Tick += new EventHandler(loader1_Tick);
		}

		/// <summary>
		///  The page shown, null before the first one has loaded
		/// </summary>
		public Uri Url
		{
			get { return url; }
		}

		public bool IsBusy
		{
			get { return loader1.Enabled; }
		}

		public bool CanGoBack
		{
			get { return historyIndex > 0; }
		}

		public bool CanGoForward
		{
			get { return historyIndex < history.Count - 1; }
		}

		public void Navigate(Uri address)
		{
			if (address != null)
			{
				Go(address, "", -1);
			}
		}

		public bool GoBack()
		{
			if (CanGoBack)
			{
				Go((Uri)history[historyIndex - 1], "", historyIndex - 1);
				return true;
			}
			return false;
		}

		public bool GoForward()
		{
			if (CanGoForward)
			{
				Go((Uri)history[historyIndex + 1], "", historyIndex + 1);
				return true;
			}
			return false;
		}

		public void Stop()
		{
			loader1.Stop();
		}

		/// <summary>
		///  Loads the current page again
		/// </summary>
		public new void Refresh()
		{
			if (url != null)
			{
				Load(url, historyIndex);
			}
		}

		/// <summary>
		///  A disposed browser loads nothing more
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				loader1.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///  The load is queued before Navigating is raised, so it comes before any load that a
		///  handler starts in another browser, and a cancelled one is dropped
		/// </summary>
		private void Go(Uri address, string target, int index)
		{
			Load(address, index);
			WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(address, target);
			if (Navigating != null)
			{
				Navigating(this, e);
			}
			if (e.Cancel)
			{
				Stop();
			}
		}

		private void Load(Uri address, int index)
		{
			pending = address;
			pendingIndex = index;
			loader1.Stop();
			loader1.Start();
		}

		private void loader1_Tick(object sender, EventArgs e)
		{
			loader1.Stop();
			string html;
			try
			{
				if (pending.IsFile)
				{
					html = File.ReadAllText(pending.LocalPath);
				}
				else
				{
					WebResponse wrp = WebRequest.Create(pending).GetResponse();
					StreamReader sr = new StreamReader(wrp.GetResponseStream());
					html = sr.ReadToEnd();
					sr.Close();
					wrp.Close();
				}
			}
			catch (Exception err)
			{
				html = WebUtility.HtmlEncode("Web Viewer cannot show " + pending.AbsoluteUri + ":\n" + err.Message);
			}

			url = pending;
			if (pendingIndex == -1)
			{
				history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
				history.Add(url);
				historyIndex = history.Count - 1;
			}
			else
			{
				historyIndex = pendingIndex;
			}
			Show(html);

			if (Navigated != null)
			{
				Navigated(this, new WebBrowserNavigatedEventArgs(url));
			}
			if (DocumentCompleted != null)
			{
				DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(url));
			}
		}

		/// <summary>
		///  Shows the page's text without tags, each &lt;a href&gt; as a link whose data is its
		///  address and its target
		/// </summary>
		private void Show(string html)
		{
			html = Regex.Replace(html, @"<(head|script|style)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			string text = "";
			ArrayList links = new ArrayList();
			int last = 0;
			foreach (Match m in Regex.Matches(html, @"<a\s([^>]*)>(.*?)</a\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				text += Plain(html.Substring(last, m.Index - last));
				string label = Plain(m.Groups[2].Value);
				string href = Attribute(m.Groups[1].Value, "href");
				if (href != null && label.Length > 0)
				{
					links.Add(new LinkLabel.Link(text.Length, label.Length, new string[] { href, Attribute(m.Groups[1].Value, "target") ?? "" }));
				}
				text += label;
				last = m.Index + m.Length;
			}
			text += Plain(html.Substring(last));

			page1.Text = text;
			page1.Links.Clear();
			foreach (LinkLabel.Link link in links)
			{
				page1.Links.Add(link);
			}
		}

		private static string Plain(string html)
		{
			html = Regex.Replace(html, @"\s+", " ");
			html = Regex.Replace(html, @"<(br|p|div|h\d|li|tr|/h\d)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
			return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));
		}

		private static string Attribute(string attributes, string name)
		{
			Match m = Regex.Match(attributes, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
			return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Value + m.Groups[3].Value + m.Groups[4].Value) : null;
		}

		private void page1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string[] link = (string[])e.Link.LinkData;
			Go(url != null ? new Uri(url, link[0]) : new Uri(link[0]), link[1], -1);
		}
	}
}
