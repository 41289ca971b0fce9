/*
 * Runs a fixed sequence of support checks when the user clicks the diagnose button, showing each
 * as a row in a three-column list and writing details to a log file. Each check first adds an "In
 * Progress" row through CreateListViewItem, then sets it to Success or Failure through
 * UpdateListViewItem; both helpers also append to the log, so the log mirrors the list. The checks
 * run in order on the UI thread. The credit check depends on the registration check having set
 * registeredUser first. Network tests share DoPost and MakeWebRequest, whose exceptions each check
 * catches and logs. A second button opens a browser form on a user-entered URL.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using Melbevik.Common;

namespace Melbevik.SmsPress{
    public class frmDiagnose : System.Windows.Forms.Form
    {    
        /// <summary>
        /// Appended after each file name and table name, so later substring searches such as
        /// "t_group\r\n" match a whole line and not just a prefix.
        /// </summary>
        private const string CrLf="\r\n";
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnDiagnose;
		private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader colTestName;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colComments;
        private System.Windows.Forms.Label lblLog;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

		/// <summary>
		/// Designer container; Dispose releases it only when it was created.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Expected appSettings values, keyed by setting name; CheckConfiguration compares each one
        /// with the running configuration.
        /// </summary>
        private System.Collections.Hashtable htConfigSettings=new System.Collections.Hashtable();
        /// <summary>
        /// Set only by CheckRegistration and read by CheckCredits; nothing shown resets it, so once
        /// true it stays true for the life of the form.
        /// </summary>
        private bool registeredUser=false;
        /// <summary>
        /// Written between checks so each test's output forms its own block in the log.
        /// </summary>
        private string separator="========================================================================\r\n";
        /// <summary>
        /// Relative path, so it resolves against the current working directory, as do the file and
        /// config checks; the handler shows the resolved full path to the user.
        /// </summary>
        private string LogFile="./DiagnosticResult.log";
        /// <summary>
        /// Contains a "c:\\" placeholder that the diagnose handler replaces with the log file's
        /// full path before showing the text.
        /// </summary>
        private string msgInstr="A log file c:\\ has been generated – please email this file to support@product.example with your contact details so that our Technical Team can get details on your problem and get it resolved.";
        /// <summary>
        /// Maps a connection-state code to a description that CheckInternetConnectedState appends
        /// to its log line.
        /// </summary>
        private System.Collections.Hashtable htInternetConnectionStatus=new System.Collections.Hashtable();

		public frmDiagnose()
		{
			InitializeComponent();
            // Both tables are filled with Hashtable.Add, which throws on a duplicate key, so each
            // populate method must run only once per form.
            PopulateConfigSettings();
            PopulateInternetConnectionStatus();
		}

		/// <summary>
		/// Standard designer dispose: managed components are released only on an explicit dispose,
		/// not from a finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout: an explanation group with the URL box and browse button, the
		/// results list with Test, Status and Comments columns, and a hidden log label shown after
		/// a run.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDiagnose = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.colTestName = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colComments = new System.Windows.Forms.ColumnHeader();
            this.lblLog = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtUrl);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(472, 129);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(348, 100);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "&View e-txt Browser";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "URL :";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(44, 100);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(296, 20);
            this.txtUrl.TabIndex = 0;
            this.txtUrl.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 146);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(467, 30);
            this.label4.TabIndex = 3;
            this.label4.Text = "Alternatively, you could run Diagnostics by clicking the button \"Start Diagnostic" +
                "s\" and get status on what is stopping etxt in functioning properly.";
            // 
            // btnDiagnose
            // 
            this.btnDiagnose.Location = new System.Drawing.Point(156, 428);
            this.btnDiagnose.Name = "btnDiagnose";
            this.btnDiagnose.Size = new System.Drawing.Size(104, 23);
            this.btnDiagnose.TabIndex = 4;
            this.btnDiagnose.Text = "&Start Diagnostics";
            this.btnDiagnose.Click += new System.EventHandler(this.btnDiagnose_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(265, 429);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this.colTestName,
                                                                                         this.colStatus,
                                                                                         this.colComments});
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(6, 183);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(484, 192);
            this.listView1.TabIndex = 7;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // colTestName
            // 
            this.colTestName.Text = "Test";
            this.colTestName.Width = 200;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            // 
            // colComments
            // 
            this.colComments.Text = "Comments";
            this.colComments.Width = 170;
            // 
            // lblLog
            // 
            this.lblLog.Location = new System.Drawing.Point(8, 383);
            this.lblLog.Name = "lblLog";
            this.lblLog.Size = new System.Drawing.Size(482, 40);
            this.lblLog.TabIndex = 8;
            this.lblLog.Text = "A log file c:\\ has been generated – please email this file to support@product.example w" +
                "ith your contact details so that our Technical Team can get details on your prob" +
                "lem and get it resolved.";
            this.lblLog.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(446, 32);
            this.label2.TabIndex = 4;
            this.label2.Text = "To verify this, please hit \"view e-txt browser\" with the default URL or any other " +
                "url. If you CANNOT see an external website in the popup window then it means e-" +
                "txt is blocked.";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(459, 32);
            this.label1.TabIndex = 3;
            this.label1.Text = "For security reasons, some operatings systems, firewall on your PC or in your netw" +
                "ork can restrict nonBrowser applications such as e-txt from accessing internet.";
            // 
            // frmDiagnose
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 454);
            this.Controls.Add(this.lblLog);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDiagnose);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmDiagnose";
            this.Text = "Diagnostics";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        
        /// <summary>
        /// Fills the expected-settings table. The message-send endpoint has no scheme on purpose:
        /// CheckConfiguration accepts it as a substring of the real value rather than as an exact
        /// match.
        /// </summary>
        private void PopulateConfigSettings()
        {
            htConfigSettings.Add("PollResourceLocation","http://service.example/SmsPress/Rpc/PollResource.htm");
            htConfigSettings.Add("Rpc\\RootEndpoint","https://service.example/SmsPress/Rpc/");
            htConfigSettings.Add("Rpc\\RootSchemaNamespace","http://localhost/SmsPress/Rpc/");
            htConfigSettings.Add("Rpc\\MessageMtSend\\Endpoint","://service.example/SmsPress/etxt5/MessageMTSend.aspx");
            htConfigSettings.Add("Rpc\\MessageMtSend\\SchemaNamespace","http://localhost/XmlHttp/MessageMTSend.xsd");
            htConfigSettings.Add("UpgradePath","http://service.example/smsupgrade/etxtmanifest.xml");
            htConfigSettings.Add("baseURL","https://service.example/");
            htConfigSettings.Add("baseServiceURL","https://service.example/services/");
        }


        /// <summary>
        /// Keys are single state codes with their descriptions. A code not present as a key, such
        /// as 5, gets no description in the log.
        /// </summary>
        private void PopulateInternetConnectionStatus()
        {
            htInternetConnectionStatus.Add(1, "Local system uses a modem to connect to the Internet.");
            htInternetConnectionStatus.Add(4, "Local system uses a proxy server to connect to the Internet.");
            htInternetConnectionStatus.Add(8, "No longer used.");
            htInternetConnectionStatus.Add(16, "Local system has RAS installed.");
            htInternetConnectionStatus.Add(32, "Local system is in offline mode.");
            htInternetConnectionStatus.Add(64, "Local system has a valid connection to the Internet, but it might or might not be currently connected.");
        }

        /// <summary>
        /// Runs every check synchronously on the UI thread, so the window responds only through the
        /// Refresh calls in the list helpers. The button is disabled for the run and the list and
        /// old log are cleared, so each log holds exactly one run.
        /// </summary>
        private void btnDiagnose_Click(object sender, System.EventArgs e)
        {
            btnDiagnose.Enabled=false;
            lblLog.Visible=false;
            listView1.Items.Clear();
            Util.FileDelete(LogFile);

            WriteLog("Diagnosis started on :"+System.DateTime.Now.ToString()+"\r\n\r\n");
            WriteLog(separator);
            CheckFiles();
            WriteLog(separator);
            CheckConfiguration();
            WriteLog(separator);
            // Must come before CheckCredits, which fails at once unless this step set
            // registeredUser.
            CheckRegistration();
            WriteLog(separator);
            CheckDBConnectivity();
            WriteLog(separator);
            CheckCredits();
            WriteLog(separator);
            CheckIntWebRequest();
            WriteLog(separator);
            CheckExtWebRequest();
            WriteLog(separator);
            CheckSSLWebRequest();
            WriteLog(separator);
            CheckPost();
            WriteLog(separator);
            WriteLog(separator);
            // The checks from here on only write to the log and add no rows to the list.
            CheckInternetConnectedState();
            WriteLog(separator);
            WriteLog(separator);
            PostViaNetworkUtil();
            WriteLog(separator);
            WriteLog(separator);
            CheckCreditsViaPOST();
            WriteLog(separator);
            WriteLog("Diagnosis stopped on :"+System.DateTime.Now.ToString()+"\r\n\r\n");

            lblLog.Text=msgInstr;
            // Resolves the relative log path against the current directory, e.g.
            // "./DiagnosticResult.log" run from C:\App becomes C:\App\DiagnosticResult.log inside
            // the message.
            lblLog.Text=lblLog.Text.Replace("c:\\",new System.IO.FileInfo(LogFile).FullName);
            lblLog.Visible=true;

            btnDiagnose.Enabled=true;
        }


        /// <summary>
        /// Logs every file name in the working directory, then passes only if all eight listed
        /// names are present. Names are compared in lower case, so the casing on disk does not
        /// matter.
        /// </summary>
        private void CheckFiles()
        {
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Checking for required files...", "In Progress",null);
            try
            {
                // GetFilesInDirectory swallows its own errors and returns an empty or partial
                // list, which then shows here as missing files rather than as an exception.
                System.Collections.ArrayList fileList=GetFilesInDirectory(System.IO.Directory.GetCurrentDirectory());
                System.Text.StringBuilder sb=new System.Text.StringBuilder();
                for(int i=0;i<fileList.Count;i++)
                {
                    sb.Append(fileList[i].ToString()+CrLf);
                }
                WriteLog(sb.ToString());
                // Contains on the ArrayList compares whole lowercased names, so each literal must
                // be lower case and match the file name exactly, including extension.
                if(fileList.Contains("autoupgrade.lib.dll") &&
                   fileList.Contains("axinterop.shdocvw.dll") &&
                   fileList.Contains("e-txt.exe.config") &&
                   fileList.Contains("interop.adodb.dll") &&
                   fileList.Contains("interop.adox.dll") &&
                   fileList.Contains("interop.shdocvw.dll") &&
                   fileList.Contains("otcorlib.dll") &&
                   fileList.Contains("sandbar.dll")
                   )
                {
                    UpdateListViewItem(headerItem, null, "Success",null);
                }
                else
                {
                    UpdateListViewItem(headerItem, null, "Failure", "Some required files are missing - Please re-install the product");
                }
            }
            catch(System.Exception exp)
            {
                UpdateListViewItem(headerItem, null, "Failure", "Some required files are missing - Please re-install the product");
                WriteLog(exp.ToString()+"\r\n\r\n");
            }
        }

        /// <summary>
        /// Dumps the raw config file to the log, then checks each expected setting against
        /// appSettings and stops at the first mismatch. Hashtable order is not defined, so which
        /// mismatch is hit first can vary.
        /// </summary>
        private void CheckConfiguration()
        {
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Checking e-txt Configuration...", "In Progress",null);
            // A failure to read the config file is logged but does not stop the settings
            // comparison below.
            try
            {
                WriteLog("Dumping config file contents:\r\n\r\n");
                WriteLog(GetConfigFileContents()+"\r\n\r\n");
            }
            catch(System.Exception exp)
            {
                WriteLog(exp.ToString()+"\r\n\r\n");
            }

            try
            {
                System.Collections.IDictionaryEnumerator enumerator=htConfigSettings.GetEnumerator();
                while(enumerator.MoveNext())
                {
                    // A key missing from appSettings yields null, which never equals the expected
                    // string, so it counts as a mismatch.
                    if(System.Configuration.ConfigurationSettings.AppSettings[(String)enumerator.Key]!=(String)enumerator.Value)
                    {
                        if((String)enumerator.Key == "Rpc\\MessageMtSend\\Endpoint")
                        {
                            // In older versions this setting had to include http instead of https - so being not exact is not an error - ONLY sending is effected so we use different text.
                            String value = System.Configuration.ConfigurationSettings.AppSettings[(String)enumerator.Key].ToLower();
                            if (value.IndexOf(((String)enumerator.Value).ToLower()) > 0)
                            {
                                continue;
                            }
                        }
                        UpdateListViewItem(headerItem, null, "Failure", "Incorrect configuration - Email your e-txt.exe.config stored in " + Application.StartupPath + " to support@service.example");
                        return;
                    }
                }
            }
            catch(System.Exception exp)
            {
                WriteLog(exp.ToString()+"\r\n\r\n");
                // Returning here leaves the row showing "In Progress", because only the exception
                // is logged.
                return;
            }
            UpdateListViewItem(headerItem, null, "Success",null);
        }

        /// <summary>
        /// Reads the config file by a relative path, so the result depends on the current working
        /// directory rather than the application folder.
        /// </summary>
        private string GetConfigFileContents()
        {
			string fileContents="";
            
            fileContents=Util.FileRead("./e-txt.exe.config");
			
            return fileContents;
        }

        /// <summary>
        /// Treats any non-blank ActivationKey as registered; it checks only that the key is present
        /// and does not validate it.
        /// </summary>
        private void CheckRegistration()
        {
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Checking e-txt Registration...", "In Progress",null);
            try
            {
                if(System.Configuration.ConfigurationSettings.AppSettings["ActivationKey"] ==null
                ||System.Configuration.ConfigurationSettings.AppSettings["ActivationKey"].Trim() =="")
                {
                    UpdateListViewItem(headerItem, null, "Failure", "Product not registered. Click on Actions -> Activate Product Online to register the product.");
                }
                else
                {
                    UpdateListViewItem(headerItem, null, "Success",null);
                    registeredUser=true;
                }
            }
            catch(System.Exception exp)
            {
                WriteLog(exp.ToString()+"\r\n\r\n");
            }
        }

        /// <summary>
        /// Lists user tables in the local database and passes only if all four required tables are
        /// among them. When App.nw is true the check is skipped entirely and the row stays "In
        /// Progress".
        /// </summary>
        private void CheckDBConnectivity()
        {
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Checking database connectivity...", "In Progress",null);
            try
            {
                if(!App.nw)
                {
                    System.Data.IDbConnection dbConnection=DatabaseManager.Instance.CreateDbConnection();
                    // The restriction array's fourth entry filters by table type, so only rows of
                    // type "TABLE" are returned and views and system tables are left out.
                    System.Data.DataTable dt=((System.Data.Common.DbConnection)dbConnection).GetSchema("Tables",new string[] {null,null,null,"TABLE"});
                    DatabaseManager.Instance.CloseDbConnection(dbConnection);
                    foreach(System.Data.DataRow dataRow in dt.Rows)
                    {
                        sb.Append(dataRow["Table_Name"].ToString().ToLower()+CrLf);
                    }
                    WriteLog(sb.ToString()+"\r\n\r\n");
                    // Each lowercased name ends with CrLf, so "t_group\r\n" matches a table named
                    // t_group but not one named t_groupmembers.
                    if(sb.ToString().IndexOf("t_abbreviation\r\n")>-1 &&
                        sb.ToString().IndexOf("t_timestamp\r\n")>-1 &&
                        sb.ToString().IndexOf("t_modetails\r\n")>-1 &&
                        sb.ToString().IndexOf("t_group\r\n")>-1)
                    {
                        UpdateListViewItem(headerItem, null, "Success",null);
                    }
                    else
                    {
                        UpdateListViewItem(headerItem, null, "Failure", "Database Corrupted. Please re-install the product.");
                    }
                }
            }
            catch(System.Exception exp)
            {
                UpdateListViewItem(headerItem, null, "Failure", "Database Corrupted. Please re-install the product.");
                WriteLog(exp.ToString()+"\r\n\r\n");
            }
        }

        /// <summary>
        /// Fails at once without contacting the server unless CheckRegistration marked the user as
        /// registered.
        /// </summary>
        private void CheckCredits()
        {
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Communicating with e-txt Server...", "In Progress",null);
            if(!registeredUser)
            {
                UpdateListViewItem(headerItem, null, "Failure", "Product not registered. Click on Actions -> Activate Product Online to register the product.");
                return;
            }

            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            try
            {
                CreditRequest creditRequest=new CreditRequest(true);
                sb.Append(creditRequest.Invoke());
                WriteLog(sb.ToString()+"\r\n\r\n");
                // Success needs the response element name, a returnCode of "Success", and a body
                // longer than 500 characters; a short success reply still counts as a failure.
                if(sb.ToString().IndexOf("UserSmsMTCreditsGetResponse")>-1 &&
                    sb.ToString().IndexOf("returnCode=\"Success\"")>-1 && sb.ToString().Length>500)
                {
                    UpdateListViewItem(headerItem, null, "Success",null);
                }
                else
                {
                    UpdateListViewItem(headerItem, null, "Failure", "Failed to connect.");
                }
            }
            catch(System.Exception exp)
            {
                UpdateListViewItem(headerItem, null, "Failure", "Failed to connect.");
                WriteLog(exp.ToString()+"\r\n\r\n");
            }
        }

        /// <summary>
        /// Fetches the service login page and passes only if both the login form tag and its submit
        /// button appear exactly as written, attributes and quoting included.
        /// </summary>
        private void CheckIntWebRequest()
        {
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Communicating with e-txt Web Server...", "In Progress",null);
            try
            {
                string response=MakeWebRequest("http://service.example/extranet/login.aspx");
                if(response.IndexOf("<form name=\"Form1\" method=\"post\" action=\"login.aspx\" id=\"Form1\">")>-1 &&
                    response.IndexOf("<input type=\"submit\" name=\"loginButton\"")>-1)
                {
                    UpdateListViewItem(headerItem, null, "Success",null);
                }
                else
                {
                    UpdateListViewItem(headerItem, null, "Failure", "Failed to connect.");
                }
            }
            catch(System.Exception exp)
            {
                UpdateListViewItem(headerItem, null, "Failure", "Failed to connect.");
                WriteLog(exp.ToString()+"\r\n\r\n");
            }
        }

        /// <summary>
        /// Passes if either external site responds acceptably; each request has its own try, so a
        /// failure on the first still lets the second count.
        /// </summary>
        private void CheckExtWebRequest()
        {
            bool shouldBeSet=true;
            bool result=false;
            
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Communicating with external Web Server...", "In Progress",null);
            try
            {
                string response=MakeWebRequest("http://www.google.com");
                System.Text.RegularExpressions.MatchCollection mc=System.Text.RegularExpressions.Regex.Matches(response, "\\bgoogle\\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The first site needs at least two whole-word, case-insensitive matches of
                // "google" and a body that begins with "<html>" and ends with "</html>", with no
                // leading or trailing whitespace.
                if(mc.Count>=2 && response.StartsWith("<html>") &&
                    response.EndsWith("</html>"))
                {
                    // shouldBeSet is always true, so this sets result to true; nothing resets it
                    // afterwards.
                    result|=shouldBeSet;
                }
            }
            catch(System.Exception exp)
            {
                WriteLog("Exception while accessing URL : http://www.google.com\r\n"+exp.ToString()+"\r\n\r\n");
            }
            try
            {
                string response=MakeWebRequest("http://www.product.example");
                // The second site needs only a body longer than 800 characters.
                if(response.Length>800)
                {
                    result|=shouldBeSet;
                }
            }
            catch(System.Exception exp)
            {
                WriteLog("Exception while accessing URL : http://www.product.example\r\n"+exp.ToString()+"\r\n\r\n");
            }
            if(result==true)
            {
                UpdateListViewItem(headerItem, null, "Success",null);
            }
            else
            {
                UpdateListViewItem(headerItem, null, "Failure", "e-txt and perhaps other non-browser applications are blocked to access internet. You have to check with your SystemAdministrator/PC's configuration to get this resolved.");
            }
        }

        /// <summary>
        /// Same either-site rule as the external test, using two HTTPS sites, each needing a body
        /// longer than 800 characters.
        /// </summary>
        private void CheckSSLWebRequest()
        {
            bool shouldBeSet=true;
            bool result=false;
            
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Communicating with secure Web Server...", "In Progress",null);
            try
            {
                string response=MakeWebRequest("https://mail.yahoo.com");
                if(response.Length>800)
                {
                    result|=shouldBeSet;
                }
            }
            catch(System.Exception exp)
            {
                WriteLog("Exception while accessing URL : https://mail.yahoo.com\r\n"+exp.ToString()+"\r\n\r\n");
            }
            try
            {
                string response=MakeWebRequest("https://partnering.one.microsoft.com/MCP/");
                if(response.Length>800)
                {
                    result|=shouldBeSet;
                }
            }
            catch(System.Exception exp)
            {
                WriteLog("Exception when accessing URL : https://partnering.one.microsoft.com/MCP/\r\n"+exp.ToString()+"\r\n\r\n");
            }
            if(result==true)
            {
                UpdateListViewItem(headerItem, null, "Success",null);
            }
            else
            {
                UpdateListViewItem(headerItem, null, "Failure", "e-txt cannot connect to secure sites.");
            }
        }

        /// <summary>
        /// Posts three bodies of growing size to the echo page and stops at the first exception, so
        /// a larger post is tried only after the smaller ones succeed. Only exceptions count as
        /// failures; the response text is not inspected.
        /// </summary>
        private void CheckPost()
        {
            System.Windows.Forms.ListViewItem headerItem=CreateListViewItem("Sending data to e-txt server...", "In Progress",null);

            //try sending small data
            try
            {
                string data="param1=15011975&param2=bombay&param3=india";
                string url="http://service.example/SmsPress/Diagnostic/ReturnPost.aspx";
                DoPost(url,data,"Small");
            }
            catch(System.Exception exp)
            {
                UpdateListViewItem(headerItem, null, "Failure", "In order to send/receive SMS, e-txt should be able to send data on HTTP but your PC/Network is blocking it.");
                WriteLog("Exception while sending small data:\r\n"+exp.ToString()+"\r\n\r\n");
                return;
            }

            //try sending medium length data <1200 char.
            try
            {
                System.Text.StringBuilder sb=new System.Text.StringBuilder();
                // The fixed prefix is 59 characters; adding 1151 "A"s from the inclusive loop
                // gives a 1210-character body.
                sb.Append("param1=ABCDEFGHIJKLMNOPQRSTUVWXYZ&param2=1234567890&param3=");
                string url="http://service.example/SmsPress/Diagnostic/ReturnPost.aspx";
                for(int i=0;i<=1150;i++)
                {
                    sb.Append("A");
                }
                DoPost(url,sb.ToString(),"Medium");
            }
            catch(System.Exception exp)
            {
                UpdateListViewItem(headerItem, null, "Failure", "In order to send/receive SMS, e-txt should be able to send data on HTTP but your PC/Network is blocking it.");
                WriteLog("Exception while sending 1200 characters:\r\n"+exp.ToString()+"\r\n\r\n");
                return;
            }

            //try sending large data ~ 5000 char.
            try
            {
                System.Text.StringBuilder sb=new System.Text.StringBuilder();
                // Same 59-character prefix plus 4951 "A"s from the inclusive loop, so this body is
                // 5010 characters.
                sb.Append("param1=ABCDEFGHIJKLMNOPQRSTUVWXYZ&param2=1234567890&param3=");
                string url="http://service.example/SmsPress/Diagnostic/ReturnPost.aspx";
                for(int i=0;i<=4950;i++)
                {
                    sb.Append("A");
                }
                DoPost(url,sb.ToString(),"large");
            }
            catch(System.Exception exp)
            {
                UpdateListViewItem(headerItem, null, "Failure", "In order to send/receive SMS, e-txt should be able to send data on HTTP but your PC/Network is blocking it.");
                WriteLog("Exception while sending 5000 characters:\r\n"+exp.ToString()+"\r\n\r\n");
                return;
            }
            UpdateListViewItem(headerItem, null, "Success",null);
        }

		/// <summary>
		/// Logs the connection state and raw code reported by InternetCS.IsConnectedToInternet,
		/// appending the table description only when the code is an exact key.
		/// </summary>
		private void CheckInternetConnectedState()
		{
			WriteLog("Calling wininet dll to check connection state...\r\n");
			int result=0;
			try
			{
				bool stateOfConnection=InternetCS.IsConnectedToInternet(out result);
                string logMessage = "Internet Connection State is : " + stateOfConnection.ToString() + " : " + result.ToString();
                if (htInternetConnectionStatus[result] != null)
                    logMessage = logMessage + "(" + htInternetConnectionStatus[result].ToString() + ")";
				WriteLog(logMessage + "\r\n\r\n");
			}
			catch(System.Exception exp)
			{
				WriteLog("Got Exception when querying internet connection statte from wininet dll...\r\n" + exp.ToString()+"\r\n\r\n");
			}
		}

		/// <summary>
		/// Calls the IsValidSenderName service operation with fixed credentials and a test sender
		/// name, and logs either the returned error or the result. The endpoint comes from the
		/// baseURL registry value, falling back to the built-in base URL.
		/// </summary>
		private void PostViaNetworkUtil()
		{
            WriteLog("Calling Network Util to determine whether it can connect to internet. Calling the ValidateSender function to determine if 'testsender' is a valid sender name...\r\n");			
			try
			{
				string serviceEndpointURI =  RegistryManager.Instance.GetStringValue("baseURL", "https://service.example/", "") + "services/ServiceEndPoint.aspx";
				System.Collections.ArrayList arParameters = new System.Collections.ArrayList();
				arParameters.Add("USERNAME_PLACEHOLDER");
				arParameters.Add("PASSWORD_PLACEHOLDER");
				arParameters.Add("testsender");
				string resultSet = NetworkUtil.CallServiceEndPoint(arParameters,"IsValidSenderName",serviceEndpointURI);
				string err = "";
				// An empty result set is skipped silently, so nothing beyond the opening log line
				// is written for it.
				if (resultSet != "")
				{
					// ProcessResult's return is cast to bool; any other type throws
					// InvalidCastException, which the catch below logs.
					bool response = (bool) NetworkUtil.ProcessResult(resultSet,out err);
					if (err != "")
					{
						WriteLog("Following exception was returned as a result of the call :" + err + "\r\n\r\n");
					}
					else
					{
                        WriteLog("Following result was returned as a response :" + response.ToString() + "\r\n\r\n");
					}
				}
			}
			catch (System.Exception exp)
			{
				WriteLog("Got Exception when calling Network Util...\r\n" + exp.ToString()+"\r\n\r\n");
			}
		}

		/// <summary>
		/// Posts the credit request XML as a form field named "xml" straight to the credits
		/// endpoint and logs the raw response.
		/// </summary>
		private void CheckCreditsViaPOST()
		{
            WriteLog("Getting Credit Info by doing a normal POST.\r\n\r\n");
			CreditRequest creditRequest=new CreditRequest();
			try
			{
				string response = DoPost("https://service.example/SmsPress/Rpc/UserSmsMTCreditsGet.aspx","xml=" + creditRequest.xmlstring.ToString(),"");
				WriteLog("Result of Credit Info Request : \r\n" + response + "\r\n\r\n");
			}
			catch (System.Exception exp)
			{
				WriteLog("Exception occured while Getting Credit Info by normal POST : " + exp.ToString() + "\r\n\r\n");
			}
		}

		/// <summary>
		/// Posts data as a form-encoded body with a 60-second timeout and returns the response body
		/// as text. Exceptions reach the caller, which decides the row status.
		/// </summary>
		private string DoPost(string url, string data, string type)
		{
			string sHtml="";
			System.IO.StreamWriter sw=null;
			System.Net.HttpWebRequest webRequest=null;
			try
			{
				webRequest=(System.Net.HttpWebRequest) System.Net.WebRequest.Create(url);
                Melbevik.SmsPress.Rpc.Rpc.SetWebProxy(webRequest);
				webRequest.Method="POST";
				webRequest.Timeout=60000;
				// ContentLength is set from the string's character count before writing, which
				// matches the byte count only while the data is single-byte text like the ASCII
				// bodies built here.
				webRequest.ContentLength=data.Length;
				webRequest.ContentType="application/x-www-form-urlencoded";
				//Now write the data 
				sw=new System.IO.StreamWriter(webRequest.GetRequestStream());
				sw.Write(data);
			}
			catch(System.Exception exp)
			{
				throw exp;
			}
			finally
			{
				// Closing the writer flushes the body and closes the request stream; this must
				// happen before GetResponse below, which sends the request.
				if(sw!=null)
					sw.Close();
			}
			try
			{
				System.Net.HttpWebResponse webResponse=(System.Net.HttpWebResponse) webRequest.GetResponse();
				using (System.IO.StreamReader sr = new System.IO.StreamReader(webResponse.GetResponseStream()))
				{
					sHtml=sr.ReadToEnd();
					sr.Close();
				}
			}
			catch(System.Exception exp)
			{
				throw exp;
			}
			return sHtml;
		}

		/// <summary>
		/// Delegates the GET to CreditRequest.InvokeWebRequest; this method has no catch, so any
		/// exception reaches the calling check's handler.
		/// </summary>
		private string MakeWebRequest(string url)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			CreditRequest cr=new CreditRequest(true);
			sb.Append(cr.InvokeWebRequest(url));
			return sb.ToString();
		}

		/// <summary>
		/// Returns lowercased names of the files directly in dirpath, without subfolders. Any error
		/// is swallowed, giving an empty or partial list.
		/// </summary>
		private System.Collections.ArrayList GetFilesInDirectory(string dirpath)
		{
			System.Collections.ArrayList fileCollection=new System.Collections.ArrayList();
			try
			{
				System.IO.DirectoryInfo di=new System.IO.DirectoryInfo(dirpath);
				System.IO.FileInfo[] fileObjs=di.GetFiles();
				for(int j=0;j<fileObjs.Length;j++)
					fileCollection.Add(fileObjs[j].Name.ToLower());
			}
			catch (System.Exception)
			{
			}
			return fileCollection;
		}

        /// <summary>
        /// Adds a row and logs its test name. Null status or comments become empty subitems, so
        /// every row always has three columns, which UpdateListViewItem's indexes 1 and 2 rely on.
        /// </summary>
        private System.Windows.Forms.ListViewItem CreateListViewItem(string testname, string status, string comments)
        {
            if(testname!=null && testname!="")
                WriteLog(testname+"\r\n\r\n");
            System.Windows.Forms.ListViewItem lvi=new System.Windows.Forms.ListViewItem(testname);
            if(status!=null)
            {
                lvi.SubItems.Add(status);
            }
            else
            {
                lvi.SubItems.Add("");
            }
            if(comments!=null)
            {
                lvi.SubItems.Add(comments);
            }
            else
            {
                lvi.SubItems.Add("");
            }
            listView1.Items.Add(lvi);
            // Repaints now, because the checks run on the UI thread and the window would otherwise
            // not update until the whole run ended.
            Refresh();
            return lvi;
        }
        
        /// <summary>
        /// Null arguments leave the matching column unchanged. Status and comments are also written
        /// to the log, but a changed test name is not.
        /// </summary>
        private void UpdateListViewItem(System.Windows.Forms.ListViewItem lvi, string testname, string status, string comments)
        {
            if(testname!=null)
            {
                lvi.SubItems[0].Text=testname;
            }

            if(status!=null)
            {
                lvi.SubItems[1].Text=status;
                WriteLog(status+CrLf);
            }
            if(comments!=null)
            {
                lvi.SubItems[2].Text=comments;
                WriteLog(comments+CrLf);
            }
            Refresh();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Every log line of a run passes through here; the diagnose handler deletes the file at
        /// the start of each run.
        /// </summary>
        private void WriteLog(string s)
        {
            Util.FileWrite(s,LogFile);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            frmBrowse objFrmBrowse=new frmBrowse();
            if(txtUrl.Text.Trim()=="")
            {
                App.Instance.UserInfo(this,"Please Enter a URL.");
                return;
            }
            if(txtUrl.Text.StartsWith("http://"))
                objFrmBrowse.url=txtUrl.Text;
            else
                objFrmBrowse.url="http://"+txtUrl.Text;
            objFrmBrowse.ShowDialog(this);
        }
    }
}
