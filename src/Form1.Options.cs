/*
 * Holds the browser settings as one value-type record, which the main form fills from the
 * registry, saves back and passes to the preferences dialog, plus the two ways a link can open in
 * a new tab.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace Web_Viewer
{
	public partial class Form1 : Form
	{
		public struct _Options
		{
			public string Homepage;
			public int TypedURLHistoryCapacity;
			public bool SetAsDefaultBrowser;
			public bool RememberClosedTabs;
			public string ViewSourceAppPath;
			public string[] TypedURLHistory;
			public string[] RecentlyClosedTabs;
			public bool LoadHomepageOnStart;
			public string CurrentTabUrl;
			public NewLinkTab OpenNewLinksMethod;
		}

		public _Options Options;

		public enum NewLinkTab
		{
			nltCancel,
			nltReverse
		};
	}
}
