/*
 * The SQL Server settings of network mode (Tools > Database Settings, and shown by Main when the
 * database cannot be opened): the server, database, user name and password that SqlDataFactory
 * reads (Location, Database, DBUsername and DBPassword, the password App.Encrypt()-ed). Test
 * opens the database and verifies its e-txt objects (DatabaseVerification); Install creates them
 * in an empty database after checking that the login may (DatabaseInstall), writing its error
 * report beside the program. OK saves the settings, which take effect when e-txt starts again.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DatabaseSetting.
	/// </summary>
	public class DatabaseSetting : System.Windows.Forms.Form
	{
		/// <summary>
		/// The four text boxes are empty at construction; the Load handler fills them from the
		/// registry, and OK writes them back.
		/// </summary>
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox tbServer;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.TextBox tbDatabase;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Button btnTest;
		private System.Windows.Forms.Button btnInstall;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public DatabaseSetting()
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
			// components stays null unless the designer adds non-control components, so the check
			// below skips it in that case; the controls themselves are disposed by base.Dispose.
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
			this.lblServer = new System.Windows.Forms.Label();
			this.tbServer = new System.Windows.Forms.TextBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.tbDatabase = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.btnTest = new System.Windows.Forms.Button();
			this.btnInstall = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblServer
			// 
			this.lblServer.Location = new System.Drawing.Point(16, 19);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(96, 16);
			this.lblServer.TabIndex = 0;
			this.lblServer.Text = "&Server:";
			// 
			// tbServer
			// 
			this.tbServer.Location = new System.Drawing.Point(120, 16);
			this.tbServer.Name = "tbServer";
			this.tbServer.Size = new System.Drawing.Size(200, 20);
			this.tbServer.TabIndex = 1;
			this.tbServer.Text = "";
			// 
			// lblDatabase
			// 
			this.lblDatabase.Location = new System.Drawing.Point(16, 51);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(96, 16);
			this.lblDatabase.TabIndex = 2;
			this.lblDatabase.Text = "&Database:";
			// 
			// tbDatabase
			// 
			this.tbDatabase.Location = new System.Drawing.Point(120, 48);
			this.tbDatabase.Name = "tbDatabase";
			this.tbDatabase.Size = new System.Drawing.Size(200, 20);
			this.tbDatabase.TabIndex = 3;
			this.tbDatabase.Text = "";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 83);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(96, 16);
			this.lblUserName.TabIndex = 4;
			this.lblUserName.Text = "&User Name:";
			// 
			// tbUserName
			// 
			this.tbUserName.Location = new System.Drawing.Point(120, 80);
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(200, 20);
			this.tbUserName.TabIndex = 5;
			this.tbUserName.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 115);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(96, 16);
			this.lblPassword.TabIndex = 6;
			this.lblPassword.Text = "&Password:";
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(120, 112);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(200, 20);
			this.tbPassword.TabIndex = 7;
			this.tbPassword.Text = "";
			// 
			// btnTest
			// 
			this.btnTest.Location = new System.Drawing.Point(16, 152);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(75, 24);
			this.btnTest.TabIndex = 8;
			this.btnTest.Text = "&Test";
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// btnInstall
			// 
			this.btnInstall.Location = new System.Drawing.Point(97, 152);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Size = new System.Drawing.Size(75, 24);
			this.btnInstall.TabIndex = 9;
			this.btnInstall.Text = "&Install";
			this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(164, 192);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(245, 192);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			// 
			// DatabaseSetting
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 226);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnInstall);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.tbDatabase);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.tbServer);
			this.Controls.Add(this.lblServer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatabaseSetting";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-txt - Database Settings";
			this.Load += new System.EventHandler(this.DatabaseSetting_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each value is read from the "Database" section with "" as the default, so a first run
		/// shows empty boxes. The password is decrypted here so the box holds plain text, and OK
		/// encrypts it again before writing it.
		/// </summary>
		private void DatabaseSetting_Load(object sender, System.EventArgs e)
		{
			tbServer.Text = RegistryManager.Instance.GetStringValue("Location", "", "Database");
			tbDatabase.Text = RegistryManager.Instance.GetStringValue("Database", "", "Database");
			tbUserName.Text = RegistryManager.Instance.GetStringValue("DBUsername", "", "Database");
			tbPassword.Text = App.Decrypt(RegistryManager.Instance.GetStringValue("DBPassword", "", "Database"));
		}

		/// <summary>
		/// Builds the connection from what is typed in the boxes, not from the saved registry
		/// values, so Test and Install try the edits before OK saves them. Open throws on any
		/// failure and the callers' catch blocks report it; on success the connection is returned
		/// open and the caller disposes it.
		/// </summary>
		private SqlConnection OpenConnection()
		{
			SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder();
			// Server, database and user name are trimmed, but the password is used exactly as
			// typed, so leading or trailing spaces in it are kept, both here and when OK saves it.
			cs.DataSource = tbServer.Text.Trim();
			cs.InitialCatalog = tbDatabase.Text.Trim();
			cs.UserID = tbUserName.Text.Trim();
			cs.Password = tbPassword.Text;
			// The builder quotes each value, so a password containing ";" or "=" stays one value
			// and cannot add other keywords to the connection string.
			SqlConnection conn = new SqlConnection(cs.ConnectionString);
			conn.Open();
			return conn;
		}

		private void btnTest_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				using (SqlConnection conn = OpenConnection())
				{
					// A true result means the e-txt objects were found; false means the connection
					// works but they are missing.
					if (new DatabaseVerification().PerformVerification(conn, null))
						App.Instance.UserInfo(this, "The database is available and holds the e-txt tables.");
					else
						App.Instance.UserWarning(this, "The database is available but does not hold the e-txt tables. Click Install to create them.");
				}
			}
			catch (Exception ex)
			{
				// Any exception, whether from opening or from the verification, ends here, after
				// the using block has disposed the connection.
				App.Instance.UserError(this, "Could not connect to the database: " + ex.Message);
			}
		}

		private void btnInstall_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				using (SqlConnection conn = OpenConnection())
				{
					DatabaseInstall install = new DatabaseInstall();
					// The rights check runs first, so nothing is created when the login may not
					// create tables. A true result from InstallDatabase leads to the error message
					// pointing at the log file in the program folder.
					if (!install.TestInstallation(conn))
						App.Instance.UserError(this, "This login may not create tables in the database.");
					else if (install.InstallDatabase(conn, Application.StartupPath))
						App.Instance.UserError(this, "The e-txt tables could not all be created. See installlog-InstallDatabase.txt in " + Application.StartupPath + ".");
					else
						App.Instance.UserInfo(this, "The e-txt tables have been created.");
				}
			}
			catch (Exception ex)
			{
				App.Instance.UserError(this, "Could not connect to the database: " + ex.Message);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Only the registry is written; the connection already open in the running program is
			// not touched, so the new settings take effect only after a restart.
			RegistryManager.Instance.WriteValue("Location", tbServer.Text.Trim(), "Database");
			RegistryManager.Instance.WriteValue("Database", tbDatabase.Text.Trim(), "Database");
			RegistryManager.Instance.WriteValue("DBUsername", tbUserName.Text.Trim(), "Database");
			RegistryManager.Instance.WriteValue("DBPassword", App.Encrypt(tbPassword.Text), "Database");
			App.Instance.UserInfo(this, "The database settings will be used when e-txt is started again.");
			// Setting DialogResult on a modal form closes it, so ShowDialog returns OK to the
			// caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}
