/*
 * The proxy settings on the Connection tab of the Options dialog. On creation it shows a copy of
 * App.Pref.ProxySettings (an empty HttpProxy when there is none), so Cancel leaves the preferences
 * untouched. PopulateValues copies the boxes into proxy; the dialog then validates it and stores
 * it in App.Pref.ProxySettings. The server and authentication boxes are enabled only when their
 * check box is ticked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for CtrlProxySetting.
	/// </summary>
	public class CtrlProxySetting : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The settings shown and, after PopulateValues, the ones entered.
		/// </summary>
		public HttpProxy proxy;

		/// <summary>
		/// This box and cbAuthenticate both send CheckedChanged to cbUseProxy_CheckedChanged, so a
		/// change to either tick recomputes which boxes are enabled.
		/// </summary>
		private System.Windows.Forms.CheckBox cbUseProxy;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox tbServer;
		private System.Windows.Forms.Label lblPort;
		/// <summary>
		/// The port stays text, trimmed but not checked as a number here; MaxLength caps typing at
		/// five characters.
		/// </summary>
		private System.Windows.Forms.TextBox tbPort;
		private System.Windows.Forms.CheckBox cbAuthenticate;
		private System.Windows.Forms.Label lblUsername;
		private System.Windows.Forms.TextBox tbUsername;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.TextBox tbDomain;
		private System.ComponentModel.Container components = null;

		public CtrlProxySetting()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// A missing App.Pref and a missing ProxySettings both fall back to an empty HttpProxy;
			// otherwise the shown settings are rebuilt from the stored ones' string form.
			if (App.Pref != null && App.Pref.ProxySettings != null)
				proxy = HttpProxy.LoadProxySettings(App.Pref.ProxySettings.ToString());
			else
				proxy = new HttpProxy();
			// Needs the boxes made by InitializeComponent and the proxy set above, so it must stay
			// after both.
			ShowValues();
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
			this.cbUseProxy = new System.Windows.Forms.CheckBox();
			this.lblServer = new System.Windows.Forms.Label();
			this.tbServer = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.tbPort = new System.Windows.Forms.TextBox();
			this.cbAuthenticate = new System.Windows.Forms.CheckBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.tbUsername = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.tbDomain = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// cbUseProxy
			// 
			this.cbUseProxy.Location = new System.Drawing.Point(8, 8);
			this.cbUseProxy.Name = "cbUseProxy";
			this.cbUseProxy.Size = new System.Drawing.Size(320, 24);
			this.cbUseProxy.TabIndex = 0;
			this.cbUseProxy.Text = "Connect through a &proxy server";
			this.cbUseProxy.CheckedChanged += new System.EventHandler(this.cbUseProxy_CheckedChanged);
			// 
			// lblServer
			// 
			this.lblServer.Location = new System.Drawing.Point(24, 44);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(80, 16);
			this.lblServer.TabIndex = 1;
			this.lblServer.Text = "&Server:";
			// 
			// tbServer
			// 
			this.tbServer.Location = new System.Drawing.Point(112, 40);
			this.tbServer.Name = "tbServer";
			this.tbServer.Size = new System.Drawing.Size(208, 20);
			this.tbServer.TabIndex = 2;
			this.tbServer.Text = "";
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(24, 76);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(80, 16);
			this.lblPort.TabIndex = 3;
			this.lblPort.Text = "P&ort:";
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(112, 72);
			this.tbPort.MaxLength = 5;
			this.tbPort.Name = "tbPort";
			this.tbPort.Size = new System.Drawing.Size(64, 20);
			this.tbPort.TabIndex = 4;
			this.tbPort.Text = "";
			// 
			// cbAuthenticate
			// 
			this.cbAuthenticate.Location = new System.Drawing.Point(24, 104);
			this.cbAuthenticate.Name = "cbAuthenticate";
			this.cbAuthenticate.Size = new System.Drawing.Size(296, 24);
			this.cbAuthenticate.TabIndex = 5;
			this.cbAuthenticate.Text = "The proxy server requires &authentication";
			this.cbAuthenticate.CheckedChanged += new System.EventHandler(this.cbUseProxy_CheckedChanged);
			// 
			// lblUsername
			// 
			this.lblUsername.Location = new System.Drawing.Point(40, 140);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(64, 16);
			this.lblUsername.TabIndex = 6;
			this.lblUsername.Text = "&Username:";
			// 
			// tbUsername
			// 
			this.tbUsername.Location = new System.Drawing.Point(112, 136);
			this.tbUsername.Name = "tbUsername";
			this.tbUsername.Size = new System.Drawing.Size(208, 20);
			this.tbUsername.TabIndex = 7;
			this.tbUsername.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(40, 172);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(64, 16);
			this.lblPassword.TabIndex = 8;
			this.lblPassword.Text = "Pass&word:";
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(112, 168);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(208, 20);
			this.tbPassword.TabIndex = 9;
			this.tbPassword.Text = "";
			// 
			// lblDomain
			// 
			this.lblDomain.Location = new System.Drawing.Point(40, 204);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(64, 16);
			this.lblDomain.TabIndex = 10;
			this.lblDomain.Text = "&Domain:";
			// 
			// tbDomain
			// 
			this.tbDomain.Location = new System.Drawing.Point(112, 200);
			this.tbDomain.Name = "tbDomain";
			this.tbDomain.Size = new System.Drawing.Size(208, 20);
			this.tbDomain.TabIndex = 11;
			this.tbDomain.Text = "";
			// 
			// CtrlProxySetting
			// 
			this.Controls.Add(this.tbDomain);
			this.Controls.Add(this.lblDomain);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbUsername);
			this.Controls.Add(this.lblUsername);
			this.Controls.Add(this.cbAuthenticate);
			this.Controls.Add(this.tbPort);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.tbServer);
			this.Controls.Add(this.lblServer);
			this.Controls.Add(this.cbUseProxy);
			this.Name = "CtrlProxySetting";
			this.Size = new System.Drawing.Size(336, 250);
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowValues()
		{
			cbUseProxy.Checked = proxy.UseProxy;
			tbServer.Text = proxy.ProxyIP;
			tbPort.Text = proxy.ProxyPort;
			cbAuthenticate.Checked = proxy.Authenticate;
			tbUsername.Text = proxy.Username;
			tbPassword.Text = proxy.Password;
			tbDomain.Text = proxy.Domain;
			// Setting Checked raises CheckedChanged only when the value changes, so without this
			// call an unticked proxy would leave the server and authentication boxes enabled.
			EnableBoxes();
		}

		/// <summary>
		/// Copies the boxes into proxy. The authentication values are kept only when
		/// authentication is ticked, as HttpProxy.ToString/LoadProxySettings store them.
		/// </summary>
		public void PopulateValues()
		{
			proxy.UseProxy = cbUseProxy.Checked;
			proxy.ProxyIP = tbServer.Text.Trim();
			proxy.ProxyPort = tbPort.Text.Trim();
			// Authentication needs both ticks. With the proxy unticked and authentication ticked,
			// Authenticate is false and the username, password and domain are stored as empty
			// strings. Only the password is not trimmed, so its spaces are kept.
			proxy.Authenticate = cbUseProxy.Checked && cbAuthenticate.Checked;
			proxy.Username = proxy.Authenticate ? tbUsername.Text.Trim() : "";
			proxy.Password = proxy.Authenticate ? tbPassword.Text : "";
			proxy.Domain = proxy.Authenticate ? tbDomain.Text.Trim() : "";
		}

		/// <summary>
		/// Unticking the proxy also disables the authentication boxes, while cbAuthenticate keeps
		/// its tick, which PopulateValues then ignores.
		/// </summary>
		private void EnableBoxes()
		{
			bool use = cbUseProxy.Checked;
			bool auth = use && cbAuthenticate.Checked;
			tbServer.Enabled = use;
			tbPort.Enabled = use;
			cbAuthenticate.Enabled = use;
			tbUsername.Enabled = auth;
			tbPassword.Enabled = auth;
			tbDomain.Enabled = auth;
		}

		private void cbUseProxy_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableBoxes();
		}
	}
}
