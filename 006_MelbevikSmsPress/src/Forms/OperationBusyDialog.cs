/*
 * Tells the user, in network mode, that an operation cannot start because another terminal holds
 * its lock (the t_mutex row named mutexName), showing the message that terminal left there, for
 * example who is editing the users. The operation is not run; the user may try again later.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress.Forms
{
	/// <summary>
	/// Summary description for OperationBusyDialog.
	/// </summary>
	public class OperationBusyDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblBusy;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public OperationBusyDialog(string mutexName, string message)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			lblBusy.Text = "The operation \"" + mutexName + "\" is in progress on another terminal. Please try again later.";
			lblMessage.Text = message;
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
			this.lblBusy = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblBusy
			// 
			this.lblBusy.Location = new System.Drawing.Point(12, 12);
			this.lblBusy.Name = "lblBusy";
			this.lblBusy.Size = new System.Drawing.Size(320, 32);
			this.lblBusy.TabIndex = 0;
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 52);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(320, 32);
			this.lblMessage.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(257, 92);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// OperationBusyDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(344, 126);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lblBusy);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OperationBusyDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
