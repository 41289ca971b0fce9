/*
 * Help > Auto Upgrade: once the window shows, it reads the upgrade manifest at UpgradePath (as Main
 * does at start-up) and shows the installed and the offered version of e-txt. Upgrade is enabled
 * only when the manifest lists a newer file; it downloads the newer files and puts them in place
 * (ixmeVan.AutoUpgrade starts e-txt again once this one has ended) and returns OK, on which the
 * main window closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmUpgrade.
	/// </summary>
	public class frmUpgrade : System.Windows.Forms.Form
	{
		private ixmeVan.AutoUpgrade autoUpgrade;

		private System.Windows.Forms.Label lblInstalled;
		private System.Windows.Forms.Label lblAvailable;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnUpgrade;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmUpgrade()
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
			this.lblInstalled = new System.Windows.Forms.Label();
			this.lblAvailable = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnUpgrade = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInstalled
			// 
			this.lblInstalled.Location = new System.Drawing.Point(16, 16);
			this.lblInstalled.Name = "lblInstalled";
			this.lblInstalled.Size = new System.Drawing.Size(304, 16);
			this.lblInstalled.TabIndex = 0;
			// 
			// lblAvailable
			// 
			this.lblAvailable.Location = new System.Drawing.Point(16, 40);
			this.lblAvailable.Name = "lblAvailable";
			this.lblAvailable.Size = new System.Drawing.Size(304, 16);
			this.lblAvailable.TabIndex = 1;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(16, 64);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(304, 32);
			this.lblStatus.TabIndex = 2;
			this.lblStatus.Text = "Checking for a new version of e-txt...";
			// 
			// btnUpgrade
			// 
			this.btnUpgrade.Enabled = false;
			this.btnUpgrade.Location = new System.Drawing.Point(164, 104);
			this.btnUpgrade.Name = "btnUpgrade";
			this.btnUpgrade.Size = new System.Drawing.Size(75, 24);
			this.btnUpgrade.TabIndex = 3;
			this.btnUpgrade.Text = "&Upgrade";
			this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(245, 104);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// frmUpgrade
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 138);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUpgrade);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblAvailable);
			this.Controls.Add(this.lblInstalled);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUpgrade";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt Auto Upgrade";
			this.Shown += new System.EventHandler(this.frmUpgrade_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmUpgrade_Shown(object sender, System.EventArgs e)
		{
			lblInstalled.Text = "Installed version: " + Helper.GetAppFileVersion();
			this.Refresh();
			if (!InternetConnection.DetermineConnectedState())
			{
				lblStatus.Text = "Could not connect to Internet. Please try again later.";
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				autoUpgrade = ixmeVan.AutoUpgrade.Create(RegistryManager.Instance.GetStringValue("UpgradePath", "http://localhost/", "") + "?");
				for (int i = 0; i < autoUpgrade.ManifestFiles.Count; i++)
				{
					if (autoUpgrade.ManifestFiles[i].Name == "e-txt.exe")
						lblAvailable.Text = "Available version: " + autoUpgrade.ManifestFiles[i].Version;
				}
				btnUpgrade.Enabled = autoUpgrade.IsUpgradeAvailable(false);
				lblStatus.Text = btnUpgrade.Enabled ? "A new version of e-txt is available. Click Upgrade to download it; e-txt will then restart." : "You have the latest version of e-txt.";
			}
			catch (Exception ex)
			{
				lblStatus.Text = "The upgrade information could not be read: " + ex.Message;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void btnUpgrade_Click(object sender, System.EventArgs e)
		{
			btnUpgrade.Enabled = false;
			lblStatus.Text = "Downloading the new version of e-txt...";
			this.Refresh();
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				autoUpgrade.IsUpgradeAvailable(true);
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				lblStatus.Text = "The upgrade could not be completed: " + ex.Message;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
