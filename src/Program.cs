using System;
using System.Windows.Forms;

namespace Web_Viewer
{
	/// <summary>
	///  Starts Web Viewer
	/// </summary>
	public class Program
	{
		/// <summary>
		///  The link or file given on the command line, or "" when Web Viewer was started without
		///  one. Form1 opens it in its first tab.
		/// </summary>
		public static string OpenFile = "";

		/// <summary>
		///  The main entry point for the application
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length > 0)
			{
				OpenFile = args[0];
			}

			Application.Run(new Form1());
		}
	}
}
