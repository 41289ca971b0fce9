/*
 * Shown while the main window closes during a call to the server (App.flagexit false): it waits
 * until the call has finished (App.flagexit true again) and then closes itself, so that the main
 * window goes on to stop the sender. Exit Now closes it without waiting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress.Forms
{
	/// <summary>
	/// Summary description for ExitForm.
	/// </summary>
	public class ExitForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnExitNow;
		private System.Windows.Forms.Timer waitTimer;
		private System.ComponentModel.IContainer components;

		public ExitForm()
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
			this.components = new System.ComponentModel.Container();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnExitNow = new System.Windows.Forms.Button();
			this.waitTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(16, 16);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(304, 32);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "e-txt is finishing its communication with the server and will close when it is done.";
			// 
			// btnExitNow
			// 
			this.btnExitNow.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExitNow.Location = new System.Drawing.Point(245, 56);
			this.btnExitNow.Name = "btnExitNow";
			this.btnExitNow.Size = new System.Drawing.Size(75, 24);
			this.btnExitNow.TabIndex = 1;
			this.btnExitNow.Text = "E&xit Now";
			// 
			// waitTimer
			// 
			this.waitTimer.Enabled = true;
			this.waitTimer.Interval = 500;
			this.waitTimer.Tick += new System.EventHandler(this.waitTimer_Tick);
			// 
			// ExitForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnExitNow;
			this.ClientSize = new System.Drawing.Size(336, 90);
			this.ControlBox = false;
			this.Controls.Add(this.btnExitNow);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ExitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "e-txt - Closing";
			this.ResumeLayout(false);

		}
		#endregion

		private void waitTimer_Tick(object sender, System.EventArgs e)
		{
			if (App.flagexit)
			{
				waitTimer.Enabled = false;
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
