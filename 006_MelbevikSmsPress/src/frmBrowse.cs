/*
 * A web browser window for the product's web pages (help pages, registration, password reminder,
 * the user's WAP site, diagnostics). The caller sets url, and often the size, and shows it; the
 * page opens when the window loads and its title becomes the window's caption.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmBrowse.
	/// </summary>
	public class frmBrowse : System.Windows.Forms.Form
	{
		/// <summary>
		/// The page to open.
		/// </summary>
		public string url = "";

		private System.Windows.Forms.WebBrowser webBrowser;
		private System.ComponentModel.Container components = null;

		public frmBrowse()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Location = new System.Drawing.Point(0, 0);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.Size = new System.Drawing.Size(792, 566);
			this.webBrowser.TabIndex = 0;
			this.webBrowser.DocumentTitleChanged += new System.EventHandler(this.webBrowser_DocumentTitleChanged);
			// 
			// frmBrowse
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.webBrowser);
			this.Name = "frmBrowse";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt";
			this.Load += new System.EventHandler(this.frmBrowse_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmBrowse_Load(object sender, System.EventArgs e)
		{
			if (url != null && url.Trim().Length > 0)
				webBrowser.Navigate(url.Trim());
		}

		private void webBrowser_DocumentTitleChanged(object sender, System.EventArgs e)
		{
			if (webBrowser.DocumentTitle.Length > 0)
				this.Text = webBrowser.DocumentTitle;
		}
	}
}
