/*
 * Actions > Check Message Credits Online: once the window shows, it asks the server for the
 * account's balance (RPC UserSmsMTCreditsGet with the activated user's name and password) and
 * shows the number of message credits left, or why they could not be had.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Melbevik.SmsPress.Rpc;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for ShowSummary.
	/// </summary>
	public class ShowSummary : System.Windows.Forms.Form, IInternetConnectionClient
	{
		private InternetConnection internetConnection;

		private System.Windows.Forms.Label lblAccount;
		private System.Windows.Forms.Label lblCredits;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public ShowSummary()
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
			this.lblAccount = new System.Windows.Forms.Label();
			this.lblCredits = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAccount
			// 
			this.lblAccount.Location = new System.Drawing.Point(16, 16);
			this.lblAccount.Name = "lblAccount";
			this.lblAccount.Size = new System.Drawing.Size(288, 16);
			this.lblAccount.TabIndex = 0;
			// 
			// lblCredits
			// 
			this.lblCredits.Location = new System.Drawing.Point(16, 40);
			this.lblCredits.Name = "lblCredits";
			this.lblCredits.Size = new System.Drawing.Size(288, 32);
			this.lblCredits.TabIndex = 1;
			this.lblCredits.Text = "Please wait while your message credits are retrieved from the server...";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(229, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// ShowSummary
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(320, 114);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblCredits);
			this.Controls.Add(this.lblAccount);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowSummary";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Message Credits";
			this.Shown += new System.EventHandler(this.ShowSummary_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		public IWin32Window IInternetConnectionClient_Owner
		{
			get
			{
				return this;
			}
		}

		private void ShowSummary_Shown(object sender, System.EventArgs e)
		{
			lblAccount.Text = "Account: " + App.Instance.User.UserName;
			this.Refresh();
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				internetConnection = new InternetConnection(this);
				RpcUserSmsMTCreditsGet rpc = new RpcUserSmsMTCreditsGet(this, internetConnection);
				rpc.SetInputParameters(App.Instance.User.UserName, App.Instance.User.Password);
				rpc.Invoke();
				int creditsRemaining;
				rpc.GetOutputParameters(out creditsRemaining);
				lblCredits.Text = string.Format("You currently have {0} message credits left.", creditsRemaining);
			}
			catch (Exception ex)
			{
				lblCredits.Text = ex.Message;
			}
			finally
			{
				internetConnection.Close();
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
