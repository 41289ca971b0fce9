/*
 * The start-up password prompt of standalone mode, shown when the Authentication preference is
 * set. The user name and password are those of the activated account (App.Instance.User); OK
 * closes the dialog only when both match, Cancel ends the start-up.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for Login.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public Login()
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
			this.lblUserName = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 19);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(72, 16);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "&User Name:";
			// 
			// tbUserName
			// 
			this.tbUserName.Location = new System.Drawing.Point(96, 16);
			this.tbUserName.MaxLength = 16;
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(160, 20);
			this.tbUserName.TabIndex = 1;
			this.tbUserName.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 51);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(72, 16);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "&Password:";
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(96, 48);
			this.tbPassword.MaxLength = 16;
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(160, 20);
			this.tbPassword.TabIndex = 3;
			this.tbPassword.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(100, 84);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(181, 84);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// Login
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(272, 118);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.lblUserName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Login";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt - Login";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// btnOK has no DialogResult of its own, so the dialog stays open until this handler sets
		/// OK, and a failed check leaves it open for another try.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			User user = App.Instance.User;
			// The user name is trimmed and compared ignoring case, but the password must match
			// exactly with no trimming: " Admin " matches a stored "admin", while "Secret " does
			// not match "Secret".
			if (string.Compare(tbUserName.Text.Trim(), user.UserName, true) == 0 && tbPassword.Text == user.Password)
			{
				this.DialogResult = DialogResult.OK;
				return;
			}
			App.Instance.UserError(this, "The user name or password is not correct.");
			// Only the password is cleared and refocused, so the typed user name is kept for the
			// retry.
			tbPassword.Text = "";
			tbPassword.Focus();
		}
	}
}
