using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using Melbevik.SmsPress.SMTPPreference;
using Melbevik.SmsPress.wks20;
using System.IO;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using Melbevik.Common;

namespace  Melbevik.SmsPress
{
	/// <summary>
	/// Convenience class for accessing the application.
	/// </summary>
	public sealed class App
	{
		#region Class Constants
		// Specifies the name of the HKCU subkey, where the setting for this application
		// is stored.
		private const string RegistrySubKey = "Application";
		// Gets the name of this application.
		public const string Name = "e-txt";
		// Gets the file name of the help file.
		private const string HelpFileName = "e-txt.chm";
        

		// Gets the maximum length of an SMS message.
		private const int smsMaxLength = 160;
		// Gets the maximum number of recipients that are allowed for a bulk question message.
		public const int BULK_RECIPIENT_LIMIT = 1000;

        public const int MUTEX_COMMON_TIMEOUT_INTERVAL = 600; // set to 10 mins
        public const int MUTEX_SEND_RECEIVE_TIMEOUT_INTERVAL = 360;
        public const int MUTEX_MASTER_COMM_TIMEOUT_INTERVAL = 360;
        public const int MUTEX_AUTO_SEND_RECEIVE_TIMEOUT_INTERVAL = 360;
        public const int MUTEX_DELIVERYSTATUS_TIMEOUT_INTERVAL = 360;

        public string mutexkey = "";

        public string mutex_IMPORT_Key = System.Guid.NewGuid().ToString();
        public string mutex_RuleDialog_Key = System.Guid.NewGuid().ToString();
        public string mutex_DeliveryStatus_Key = System.Guid.NewGuid().ToString();
        public string mutex_Preference_Key = System.Guid.NewGuid().ToString();
        public string mutex_SMS_via_Email_Key = System.Guid.NewGuid().ToString();
        public string mutex_SendReceive_Key = System.Guid.NewGuid().ToString();
        public string mutex_MasterComm_Key = System.Guid.NewGuid().ToString();
        public string mutex_AutoSendReceive_Key = System.Guid.NewGuid().ToString();
        public string mutex_MessageRules_Key = System.Guid.NewGuid().ToString();
        public string mutex_BuyCredits_Key = System.Guid.NewGuid().ToString();
        public string mutex_MergeField_Key = System.Guid.NewGuid().ToString();
        public string mutex_MultiUser_Key = System.Guid.NewGuid().ToString();
        public string mutex_StatusReceive_Key = System.Guid.NewGuid().ToString();

		#endregion

		// Instance variables
		// Gets the singleton instance of the App.
		public static readonly App Instance = new App();
		// Gets/sets the app's Preferences.
		public static Preferences Pref;
		// Stores the installation path of this application.
		private string installDir;
		// Stores the full path of the help file.
		private string helpFilePath;
		// Stores the application's main window which serves as the entry point of the application.
		private SmsPressForm smsPressForm;
		// Stores the characters that are available in the extended character set.
		private string gsm0338Characters;

		public static bool flagexit = true;
		public static bool inexit = false;
		public static bool ruleUpdatelock = false;
		public static bool nw= Convert.ToBoolean(System.Configuration.ConfigurationSettings.AppSettings["Network"] !=null ? System.Configuration.ConfigurationSettings.AppSettings["Network"] : "false");

		public static string InternetConnectionErrorMessage = "Connection to Internet could not be established.\nEither your machine is not connected to internet or you have to specify PROXY settings. To enter Proxy Settings, please select 'Options' from TOOLS menu and go to 'Connection' tab";

		private User user;

		// For Debug purpose
		public System.Diagnostics.BooleanSwitch blnTraceSwitch;

        public string MessageSaveSuccess = "";

        public string SenderOptionForMessageShotWizard = System.Configuration.ConfigurationSettings.AppSettings["LastMessageSenderOption"];

        public string FromForMessageShotWizard = System.Configuration.ConfigurationSettings.AppSettings["LastMessageOriginator"];

        public string TextForMessageShotWizard = System.Configuration.ConfigurationSettings.AppSettings["LastMessageContent"];
		


		/// <summary>
		/// Class constructor.
		/// </summary>
		public App()
		{
			// Turn on error logging if required.
			AddErrorTracing();
		}

		/// <summary>
		/// Sets up error logging
		/// </summary>
		private void AddErrorTracing()
		{
   
		}

		/// <summary>
		/// Writes a message string to the trace file.
		/// </summary>
		/// <param name="message">Message string to be written.</param>
		public void WriteTrace(string message)
		{
			
		}

		/// <summary>
		/// Writes a message string to the trace file.
		/// </summary>
		/// <param name="message">Message string to be written.</param>
		public void WriteTrace(System.Exception innerException)
		{
			
            
		}

		/// <summary>
		/// Shuts down the application.
		/// </summary>
		public void ExitApp()
		{
			this.SmsPressForm.Close();
			Application.Exit();
		}

		/// <summary>
		/// Initializes the App with the application's main window.
		/// </summary>
		/// <param name="smsPressForm">SmsPressForm instance.</param>
		public void Initialize(SmsPressForm smsPressForm)
		{

		this.smsPressForm = smsPressForm;
			installDir = Application.StartupPath + "\\";
			helpFilePath = installDir + HelpFileName;
			this.InitializeGSM0338Characters();

			// Create User object
			user = new User();
		}

		/// <summary>
		/// Displays a warning message to the user.
		/// </summary>
		/// <param name="owner">Window the owns any message box generated.</param>
		/// <param name="text">The warning message text to display.</param>
		public void UserWarning(IWin32Window owner, string text)
		{
			MessageBox(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Displays a error message to the user.
		/// </summary>
		/// <param name="owner">Window the owns any message box generated.</param>
		/// <param name="text">The error message text to display.</param>
		public void UserError(IWin32Window owner, string text)
		{
			MessageBox(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Displays an information message to the user.
		/// </summary>
		/// <param name="owner">Window the owns any message box generated.</param>
		/// <param name="text">The information message text to display.</param>
		public void UserInfo(IWin32Window owner, string text)
		{
			MessageBox(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Displays a yes/no/cancel question to the user.
		/// </summary>
		/// <returns>True if user pressed 'yes', false if 'no'.</returns>
		/// <param name="owner">Window the owns any message box generated.</param>
		/// <param name="text">The question text to display.</param>
		public DialogResult UserYesNoCancel(IWin32Window owner, string text)
		{
			return MessageBox(owner, text, MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question);
		}

		/// <summary>
		/// Displays a yes/no question to the user.
		/// </summary>
		/// <returns>True if user pressed 'yes', false if 'no'.</returns>
		/// <param name="owner">Window the owns any message box generated.</param>
		/// <param name="text">The question text to display.</param>
		public DialogResult UserYesNo(IWin32Window owner, string text)
		{
			return MessageBox(owner, text, MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
		}

		/// <summary>
		/// Gives the name of the folder type when both types are the same, otherwise "".
		/// </summary>
		public string CompareEnum(Folder.FolderType value, Folder.FolderType other)
		{
			return value == other ? value.ToString() : "";
		}

		/// <summary>
		/// This is a common function for checking if current product is active.
		/// It will present you with a custom message box asking you if you wish
		/// to go through an interactive product activation process.
		/// </summary>
		public bool CheckAndDoProductActivation(IWin32Window owner)
		{
			if (!this.User.IsProductActivated)
			{
				string message = "This product must be activated online before you can use " +
					"this feature.\n\nDo you wish to activate this product now?";
				DialogResult result = this.UserYesNo(this.smsPressForm, message);

				if (result == DialogResult.Yes)
				{
					this.DoProductActivation(this.smsPressForm, false);
				}
			}
			return this.User.IsProductActivated;
		}

		/// <summary>
		/// This function handles the product activation process.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="isAppStartup"></param>
		public bool DoProductActivation(IWin32Window owner, bool isAppStartup)
		{
			Form wizard = new ProductActivationWizardDialog();
			wizard.ShowInTaskbar = isAppStartup;
			wizard.ShowDialog(this.smsPressForm);
			return this.User.IsProductActivated;
		}

				#region Private methods
		/// <summary>
		/// Bubbles a message through to the message box window.
		/// </summary>
		DialogResult MessageBox(IWin32Window owner, string text,
			MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return System.Windows.Forms.MessageBox.Show(owner, text, Name, buttons, icon);
		}

		/// <summary>
		/// Builds a string containing the characters that may be used in messages.
		/// </summary>
		/// <remarks>
		/// See GSM TS 03.38, section 6.2.1 and 6.2.2 for details of the Extension and 
		/// Default alphabets.
		/// </remarks>
		void InitializeGSM0338Characters()
		{
			StringBuilder availableCharacters = new StringBuilder();

			// Add the GSM 0338 Default Alphabet characters
			availableCharacters.Append("@£$");// Exclude some standard 7-bit ASCII characters
			availableCharacters.Append("¥");
			availableCharacters.Append("è");
			availableCharacters.Append("é");
			availableCharacters.Append("ù");
			availableCharacters.Append("ì");
			availableCharacters.Append("ò");
			availableCharacters.Append("Ç");
			availableCharacters.Append("\n");	// Not a standard 7-bit ASCII character, LF
			availableCharacters.Append("Ø");
			availableCharacters.Append("ø");
			availableCharacters.Append("\r");	// Not a standard 7-bit ASCII character, CR
			availableCharacters.Append("Å");
			availableCharacters.Append("å");
			availableCharacters.Append("Æ");
			availableCharacters.Append("æ");
			availableCharacters.Append("ß");
			availableCharacters.Append("É");
			availableCharacters.Append(" !");
			availableCharacters.Append("\"");
			availableCharacters.Append("#");
			availableCharacters.Append("¤");// Only present in Destination code page 437
			availableCharacters.Append("%&'()*+,-./0123456789:;<=>?");
			availableCharacters.Append("¡");// Exclude standard ASCII characters between ¡ and A
			availableCharacters.Append("ABCDEFGHIJKLMNOPQRSTUVWXYZ");
			availableCharacters.Append("Ä");
			availableCharacters.Append("Ö");
			availableCharacters.Append("Ñ");
			availableCharacters.Append("Ü");
			availableCharacters.Append("§");
			availableCharacters.Append("¿");// Exclude standard ASCII characters between ¿ and a
			availableCharacters.Append("abcdefghijklmnopqrstuvwxyz");
			availableCharacters.Append("ä");
			availableCharacters.Append("ö");
			availableCharacters.Append("ñ");
			availableCharacters.Append("ü");
			availableCharacters.Append("à");
			// Don't recognise: ~ ^ { } \ [ ~ ] | €

			// Save the result as the gsm0338Characters member
			this.gsm0338Characters = availableCharacters.ToString();
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the installation directory
		/// </summary>
		public string InstallDir
		{
			get {return installDir;}
		}

		/// <summary>
		/// Gets the full path of the help file.
		/// </summary>
		public string HelpFilePath
		{
			get {return helpFilePath;}
		}

		/// <summary>
		/// Gets the characters that are available in the extended character set.
		/// </summary>
		public string GSM0338Characters
		{
			get {return gsm0338Characters;}
		}

		/// <summary>
		/// Gets the maximum length of an SMS message.
		/// </summary>
		public int SmsMaxLength
		{
			get {return smsMaxLength;}
		}

		/// <summary>
		/// Gets the application's main window which is the entry point of the application.
		/// </summary>
		public SmsPressForm SmsPressForm
		{
			get {return smsPressForm;}
		}

		/// <summary>
		/// Gets the current user's settings for this product.
		/// </summary>
		public User User
		{
			get { return user;}
			set { user = value; }
		}

		/// <summary>
		/// Gets the Machine name
		/// </summary>
		public string MachineName
		{
			get 
			{
				if	(App.nw)
				{

					try
					{
						return System.Net.Dns.GetHostName();	
					}
					catch(Exception e)
					{
					
					}
					return "";	
				}	
				else
				{
					return "";
				}
			}
		}

		#endregion

        public CSmtpPref EmailPreference = null;
        public bool RuleSyncStart = false;
        	public UserDoc NetworkUser = null;

		public CSmtpPref CreateEmailPreference(SMTPPreference.Preference pref)
		{
			if (InternetConnection.DetermineConnectedState())
			{
				EmailPreference = new CSmtpPref(pref);
			}

			return EmailPreference;
		}


		public CSmtpPref getEmailPreference()
		{
			if (EmailPreference != null && EmailPreference.EmailPreference != null)
				return EmailPreference;

			return null;
		}

		#region Utility methods to be used by all forms
		
		public static string GetTextFieldFromDataReader(IDataReader dataReader, string fieldname)
		{
			string value;

			if(!Convert.IsDBNull(dataReader.GetValue(dataReader.GetOrdinal(fieldname)).ToString()))
				value = Convert.ToString(dataReader.GetValue(dataReader.GetOrdinal(fieldname)));
			else
				value = "";

			return value;

		}

		public static void SetSortArrow(ListView lstview, int ColumnIndex)
		{
			if(lstview.Sorting == System.Windows.Forms.SortOrder.Ascending)
				App.SetSortArrow(lstview,ColumnIndex,0);
			else if(lstview.Sorting == System.Windows.Forms.SortOrder.Descending)
				App.SetSortArrow(lstview,ColumnIndex,1);
		}

		public static void SetSortArrow(ListView lstview, int ColumnIndex, int sortorder)
		{
			string ascdesc = " v";
			string dscasc = " ^";
			string columnText = "";
			for(int j=0; j < lstview.Columns.Count; j++)
			{
				columnText = lstview.Columns[j].Text;
				columnText = columnText.Replace(ascdesc,"");
				columnText = columnText.Replace(dscasc,"");
				lstview.Columns[j].Text = columnText;
			}
				
			if(sortorder == 0)
				lstview.Columns[ColumnIndex].Text = lstview.Columns[ColumnIndex].Text + ascdesc;
			else if(sortorder == 1)
				lstview.Columns[ColumnIndex].Text = lstview.Columns[ColumnIndex].Text + dscasc;
		}

		public static string Encrypt(string str)
		{

			if(str == null)
				str = "";

			System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
			byte [] arrChar = encoding.GetBytes(str);
			string result = Convert.ToBase64String(arrChar);
			return result;
		}

		public static string Decrypt(string str)
		{
						if(str == null)

					str = "";

			
			try
			{
				byte[] decbytes = Convert.FromBase64String(str);
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				string decstring = encoding.GetString(decbytes);
				return decstring;
			}
			catch(Exception exp)
			{
				return "";
			}

		}

 
				public static void DoGC(object s, EventArgs e)
				{
					GC.Collect();
				}

		public static void Restart()
		{
		
		Process process = new Process();
				string execpath = Application.ExecutablePath;
				process.StartInfo.FileName = Path.GetFileName(execpath);
				process.StartInfo.WorkingDirectory = Path.GetDirectoryName(execpath);


			process.Start();
			try
			{
				App.Instance.SmsPressForm.Close();
			}
			catch(Exception exp)
			{
				
			}

		}

		public static bool CheckCompatibleMDACVersion()
		{
            return true				;		
		
		}


		#endregion

        public System.Collections.Hashtable getDBTimeStamps()
        {
            string strQuery = "";
            strQuery = "select timestamp_name,timestamp_value from t_timestamp";

            IDbConnection db_connection = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand command = DatabaseManager.Instance.CreateCommand(strQuery, db_connection);

            command.CommandType = System.Data.CommandType.Text;


            command.CommandText = strQuery;
            Hashtable hashtable = new Hashtable();


            IDataReader reader = null;

            try
            {
                reader = command.ExecuteReader();
                while (reader.Read())
                {

                    hashtable.Add(reader.GetString(0), reader.GetString(1));

                }
            }
            finally
            {
                command.Dispose();
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                db_connection.Close();
            }


            

            return hashtable;
            
        }

        public string GetTSValue(System.Collections.Hashtable ht,string val)
        { 
        if(ht[val] != null)
                return ht[val].ToString();
            
            return "";

        }

        public System.Collections.Specialized.NameValueCollection getLatestStamps()
        {
            string l_errormessage = "";
            System.Collections.Specialized.NameValueCollection latestStampCol = new System.Collections.Specialized.NameValueCollection();
            
            ArrayList inputData = new ArrayList();
            inputData.Add(Instance.User.UserName);
            string strResults = NetworkUtil.CallServiceEndPoint(inputData, "GetLastStamps", RegistryManager.Instance.GetStringValue("baseURL", "https://sms-service.example/services/", "") + "services/ServiceEndPoint.aspx");
            if (strResults != "")
            {
                ArrayList arrResults = (ArrayList)NetworkUtil.ProcessResult(strResults, out l_errormessage);

                if (l_errormessage != "")
                {
                    throw new Exception(l_errormessage);
                }

                for (int i = 0; i < arrResults.Count; i++)
                {
                    if (arrResults[i].ToString().IndexOf("=") > 1)
                    {
                        string[] keyval = arrResults[i].ToString().Split("=".ToCharArray());
                        latestStampCol.Add(keyval[0].Trim(), keyval[1].Trim());
                    }
                }
            }
            
            return latestStampCol;
            

        }

        public void storeLastestStamps(NameValueCollection lastestStamps, Hashtable htDbStamp)
        {
            string strQry = "";
            IDbConnection db_connection = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand command = DatabaseManager.Instance.CreateCommand(strQry, db_connection);

            command.CommandType = System.Data.CommandType.Text;
            try
            {
            for (int i = 0; i < lastestStamps.Count; i++)
            {
                command.Parameters.Clear();
                if (htDbStamp[lastestStamps.GetKey(i)] != null)
                {
                    strQry = "update t_timestamp set timestamp_value=@Value where timestamp_name=@Name";
                    command.CommandText = strQry;
                    AddStringParameter(command, "@Value", lastestStamps[i]);
                    AddStringParameter(command, "@Name", lastestStamps.GetKey(i));
                    command.ExecuteNonQuery();


                }
                else
                {
                    strQry = "insert into t_timestamp(timestamp_name,timestamp_value) values(@Name,@Value)";
                    command.CommandText = strQry;
                    AddStringParameter(command, "@Name", lastestStamps.GetKey(i));
                    AddStringParameter(command, "@Value", lastestStamps[i]);
                    command.ExecuteNonQuery();
                }

            }

            }
            finally
            {
                command.Dispose();
                db_connection.Close();
            }
        }

        private static void AddStringParameter(IDbCommand command, string paramName, string value)
        {
            command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName, System.Data.DbType.String));
            ((IDataParameter)command.Parameters[paramName]).Value = value != null ? (object)value : DBNull.Value;
        }

        public int CalcNumSegments(string content, int allowed_chars_per_msg, short max_length)
        {
            int content_len = MergeFieldManager.Instance.GetMergeFieldWidth(content);
            int numSegments = 1;

            if (content_len <= max_length)
            {
                return numSegments;
            }

            //There will atleast be 2 segments. Lets first consider most scenarios:
            numSegments = content_len / allowed_chars_per_msg; //This will give us the integer part of no. of segments required
            int remaining_chars = content_len % allowed_chars_per_msg; //Now remaining_chars is the remainder of the chars exceeding the total number of segments

            if (remaining_chars == 0)
            {
                return numSegments;
            }

            return numSegments = numSegments + 1;
        }

        public string GetActivationKey()
        {
            if (App.nw)
            {
                IDbConnection db_connection = DatabaseManager.Instance.CreateDbConnection();
                IDbCommand command = DatabaseManager.Instance.CreateCommand();
                command.Connection = db_connection;
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = "select activationkey from t_activationkey";
                object akey = command.ExecuteScalar();

                command.Dispose();
                DatabaseManager.Instance.CloseDbConnection(db_connection);
                if (akey == null || Convert.IsDBNull(akey))
                {
                    return "";
                }
                return akey.ToString();
            }
            else
            {
                return RegistryManager.Instance.GetStringValue("ActivationKey", "", "");
            }
        }

        public string TruncateRecipientsForDisplay(string recip)
        {
            if (recip.Length > BULK_RECIPIENT_LIMIT)
                return recip.Substring(0, BULK_RECIPIENT_LIMIT);
            else
                return recip;
        }


	}
}
