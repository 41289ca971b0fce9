/*
 * The home panel that the main window shows in place of the message list while the root folder
 * ("SMS Messages") is selected. It holds a web browser; GoToUrl opens the product's home page, the
 * baseURL setting, in it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for MessageSummary.
	/// </summary>
	public class MessageSummary : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.WebBrowser summaryBrowser;
		private System.ComponentModel.Container components = null;

		public MessageSummary()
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.summaryBrowser = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// summaryBrowser
			// 
			this.summaryBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.summaryBrowser.Location = new System.Drawing.Point(0, 0);
			this.summaryBrowser.Name = "summaryBrowser";
			this.summaryBrowser.Size = new System.Drawing.Size(400, 300);
			this.summaryBrowser.TabIndex = 0;
			// 
			// MessageSummary
			// 
			this.Controls.Add(this.summaryBrowser);
			this.Name = "MessageSummary";
			this.Size = new System.Drawing.Size(400, 300);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the home page; without a baseURL setting the panel stays blank.
		/// </summary>
		public void GoToUrl()
		{
			string url = RegistryManager.Instance.GetStringValue("baseURL", "", "").Trim();
			if (url.Length > 0)
				summaryBrowser.Navigate(url);
		}
	}
}
