/*
 * Tools > SMS via Email: hosts the SMTPPref control, which edits the SMS-via-Email preferences held
 * on the server. Once the window shows, the preferences come from App's copy when it is under
 * three minutes old, otherwise from the server; when they cannot be had, the status line says why
 * and the control stays hidden. The control's Save and Cancel close this window; closing it
 * otherwise first offers to save unsaved changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for SMSViaEmail.
	/// </summary>
	public class SMSViaEmail : System.Windows.Forms.Form
	{
		private SMTPPref email_pref;
		private System.Windows.Forms.Label lblStatus;
		private System.ComponentModel.Container components = null;

		public SMSViaEmail()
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
			this.email_pref = new SMTPPref(this);
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// email_pref
			// 
			this.email_pref.Location = new System.Drawing.Point(8, 8);
			this.email_pref.Name = "email_pref";
			this.email_pref.Size = new System.Drawing.Size(452, 392);
			this.email_pref.TabIndex = 0;
			this.email_pref.Visible = false;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(16, 16);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(436, 32);
			this.lblStatus.TabIndex = 1;
			this.lblStatus.Text = "Please wait while the SMTP Settings are being retreived from the Server...";
			// 
			// SMSViaEmail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(468, 408);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.email_pref);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SMSViaEmail";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SMS via Email";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SMSViaEmail_Closing);
			this.Shown += new System.EventHandler(this.SMSViaEmail_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void SMSViaEmail_Shown(object sender, System.EventArgs e)
		{
			this.Refresh();
			CSmtpPref smtpPref = App.Instance.getEmailPreference();
			if (smtpPref == null || smtpPref.LastAssignedTime() >= 3)
			{
				App.Instance.CreateEmailPreference(email_pref.LoadSMTPPreferences());
				smtpPref = App.Instance.getEmailPreference();
			}
			if (smtpPref == null)
			{
				lblStatus.Text = "The SMS via Email settings could not be retreived from the Server. Please try again later.";
			}
			else if (smtpPref.EmailPreference.status_String != "Success")
			{
				lblStatus.Text = smtpPref.EmailPreference.status_String;
			}
			else
			{
				lblStatus.Visible = false;
				email_pref.PopulatePreferences(smtpPref.EmailPreference);
				email_pref.Visible = true;
			}
		}

		private void SMSViaEmail_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!email_pref.CheckDone)
				email_pref.CheckForUnsavedRecords();
		}
	}
}
