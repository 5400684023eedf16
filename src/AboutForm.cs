using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Web_Viewer
{
	/// <summary>
	///  Shows the program's name and version (Help > About...)
	/// </summary>
	public class AboutForm : Form
	{
		/// <summary>
		///  Contructs the dialog and fills in the version of the running program
		/// </summary>
		public AboutForm()
		{
			InitializeComponent();

			version1.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		#region AboutForm Component Designer Generated Code

		/// <summary>
		///  Required method for Designer support - do not modify the contents of
		///  this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.name1 = new System.Windows.Forms.Label();
			this.version1 = new System.Windows.Forms.Label();
			this.ok1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// name1
			// 
			this.name1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.name1.Location = new System.Drawing.Point(8, 8);
			this.name1.Name = "name1";
			this.name1.Size = new System.Drawing.Size(184, 24);
			this.name1.Text = "Web Viewer";
			// 
			// version1
			// 
			this.version1.Location = new System.Drawing.Point(8, 36);
			this.version1.Name = "version1";
			this.version1.Size = new System.Drawing.Size(184, 20);
			// 
			// ok1
			// 
			this.ok1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok1.Location = new System.Drawing.Point(112, 64);
			this.ok1.Name = "ok1";
			this.ok1.Size = new System.Drawing.Size(80, 24);
			this.ok1.TabIndex = 0;
			this.ok1.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.ok1;
			this.ClientSize = new System.Drawing.Size(200, 96);
			this.Controls.Add(this.name1);
			this.Controls.Add(this.version1);
			this.Controls.Add(this.ok1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Web Viewer";
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.Label name1;
		private System.Windows.Forms.Label version1;
		private System.Windows.Forms.Button ok1;
	}
}
