/*
 * The log-on window of network mode, shown at start-up unless IsAutoLogin is "true". The user
 * name and password are checked against t_user (UserDoc.checkLogin, which also stores them in the
 * ActivationKey setting); on success the network user is loaded into App.Instance and, when
 * "Log on automatically" is ticked, IsAutoLogin is set to "true" so the next start skips this
 * window (Log Off sets it back). EnforceLogin shows the window when the automatic log-on fails,
 * and ends the program if the user gives up.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for NetworkLogin.
	/// </summary>
	public class NetworkLogin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.CheckBox cbAutoLogin;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public NetworkLogin()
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
			this.cbAutoLogin = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(12, 16);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(72, 16);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "&User name:";
			// 
			// tbUserName
			// 
			this.tbUserName.Location = new System.Drawing.Point(88, 12);
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(176, 20);
			this.tbUserName.TabIndex = 1;
			this.tbUserName.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(12, 48);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(72, 16);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "&Password:";
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(88, 44);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(176, 20);
			this.tbPassword.TabIndex = 3;
			this.tbPassword.Text = "";
			// 
			// cbAutoLogin
			// 
			this.cbAutoLogin.Location = new System.Drawing.Point(88, 72);
			this.cbAutoLogin.Name = "cbAutoLogin";
			this.cbAutoLogin.Size = new System.Drawing.Size(176, 20);
			this.cbAutoLogin.TabIndex = 4;
			this.cbAutoLogin.Text = "Log on &automatically";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(108, 104);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(189, 104);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// NetworkLogin
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(276, 138);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cbAutoLogin);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.lblUserName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt Log On";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Makes the user log on; the program ends when the window is cancelled.
		/// </summary>
		public static void EnforceLogin()
		{
			NetworkLogin login = new NetworkLogin();
			if (login.ShowDialog() != DialogResult.OK)
			{
				Application.Exit();
				Environment.Exit(0);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string userName = tbUserName.Text.Trim();
			if (!new UserDoc().checkLogin(userName, tbPassword.Text))
			{
				App.Instance.UserError(this, "Invalid username/password!");
				tbPassword.Text = "";
				tbPassword.Focus();
				return;
			}
			App.Instance.User = new User();
			App.Instance.NetworkUser = UserDoc.LoadUser(userName);
			if (App.Instance.NetworkUser == null)
			{
				App.Instance.UserError(this, "This user's configuration information has got corrupted. Log on with another user name or contact e-txt support.");
				return;
			}
			if (cbAutoLogin.Checked)
				RegistryManager.Instance.writeIntoFile("IsAutoLogin", "true");
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
