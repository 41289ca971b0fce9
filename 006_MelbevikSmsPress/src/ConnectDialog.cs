/*
 * Asked by InternetConnection.Open when a modem user is not connected: Connect (OK) dials,
 * Work Offline (No) keeps e-txt offline for the rest of the session, Cancel gives up this call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for ConnectDialog.
	/// </summary>
	public class ConnectDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnConnect;
		private System.Windows.Forms.Button btnOffline;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public ConnectDialog()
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
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnConnect = new System.Windows.Forms.Button();
			this.btnOffline = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(16, 16);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(288, 32);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "e-txt needs to connect to the Internet. Do you want to connect now?";
			// 
			// btnConnect
			// 
			this.btnConnect.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnConnect.Location = new System.Drawing.Point(64, 56);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(75, 24);
			this.btnConnect.TabIndex = 1;
			this.btnConnect.Text = "&Connect";
			// 
			// btnOffline
			// 
			this.btnOffline.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnOffline.Location = new System.Drawing.Point(145, 56);
			this.btnOffline.Name = "btnOffline";
			this.btnOffline.Size = new System.Drawing.Size(78, 24);
			this.btnOffline.TabIndex = 2;
			this.btnOffline.Text = "Work &Offline";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(229, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// ConnectDialog
			// 
			this.AcceptButton = this.btnConnect;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 90);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOffline);
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt - Connect";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
