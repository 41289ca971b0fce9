/*
 * The start-up splash. StartApp shows and refreshes it before the main window is built, and
 * mainForm_Load closes it once the folders are loaded and the server syncs have run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for SplashForm.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblLoading;
		private System.ComponentModel.Container components = null;

		public SplashForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			lblVersion.Text = "Version " + Helper.GetAppFileVersion();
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
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblLoading = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
			this.lblProduct.ForeColor = System.Drawing.Color.White;
			this.lblProduct.Location = new System.Drawing.Point(24, 32);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(312, 40);
			this.lblProduct.TabIndex = 0;
			this.lblProduct.Text = "e-txt";
			// 
			// lblVersion
			// 
			this.lblVersion.ForeColor = System.Drawing.Color.White;
			this.lblVersion.Location = new System.Drawing.Point(24, 80);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(312, 16);
			this.lblVersion.TabIndex = 1;
			// 
			// lblLoading
			// 
			this.lblLoading.ForeColor = System.Drawing.Color.White;
			this.lblLoading.Location = new System.Drawing.Point(24, 136);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(312, 16);
			this.lblLoading.TabIndex = 2;
			this.lblLoading.Text = "Loading, please wait...";
			// 
			// SplashForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(129)), ((System.Byte)(5)), ((System.Byte)(11)));
			this.ClientSize = new System.Drawing.Size(360, 176);
			this.Controls.Add(this.lblLoading);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
