using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Melbevik.Core.Encryption;
using Melbevik.SmsPress;

namespace Melbevik.Etxt
{
	internal class Upgrade
	{
        public static string CONFIG_PATH = Path.Combine(Application.StartupPath, "e-txt.exe.config");
        public static string CONFIG_BKUP_PATH = Path.Combine(Application.StartupPath, "e-txt.exe.config.bak");

		public void Execute()
		{
            Melbevik.SmsPress.UpgradeVersion upgradeVersion = new Melbevik.SmsPress.UpgradeVersion();
            upgradeVersion.DoUpgrade();

			if (File.Exists(CONFIG_BKUP_PATH))	// an old settings configuration file was found: migrate the settings
			{
				migrateConfigSettings();
				migrateDBSettings();
				
				// remove backup config file (coded in try-catch because the file is not written to, hence its permissions shouldn't be a problem)
				try
				{
					File.SetAttributes(CONFIG_BKUP_PATH, FileAttributes.Normal);
					File.Delete(CONFIG_BKUP_PATH);
				}
				catch (Exception)
				{
					MessageBox.Show("Unable to delete backup configuration file");
				}

				//Mark we don't need to install e-txt again.
                Melbevik.Etxt.Properties.Settings.Default.FirstInstall = false;
                Melbevik.Etxt.Properties.Settings.Default.Save();
			}
		}
		
		/// <summary>
		/// Migrates settings previously saved in the database t_preference table to the local 
		/// settings file, in the user's ApplicationData folder.
		/// </summary>
		private void migrateDBSettings()
		{
			// first, migrate the settings not assigned to any user, or assigned to user 0
			DataTable unassignedSettings = loadUnassignedUserDBSettings();
			migrateSettingsData(unassignedSettings);
			if(App.nw)//logging in as nw
			{
				//load all settings of user
				DataTable settings = loadUserDBSettings();
				migrateUserSettingsData(settings);
				updateActivationTable();
			}

			Melbevik.Etxt.Properties.Settings.Default.Save();
		}
		/// <summary>
		/// Updates the administration activation key from the 1.x database
		/// </summary>
		public void updateActivationTable()
		{
			DataTable activateSettings = new DataTable();
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			try
			{
				string actQuery = "SELECT * FROM t_activationKey";
				IDbCommand cmd = DatabaseManager.Instance.CreateCommand(actQuery,connection);
				IDataReader reader = cmd.ExecuteReader();
				activateSettings.Load(reader);
				string activationKey = migrateEncryptedSetting(activateSettings.Rows[0][0]);
				string updateActQuery = string.Format("Update  t_activationKey set activationKey='{0}'", activationKey.Replace("'", "''"));
				cmd = DatabaseManager.Instance.CreateCommand(updateActQuery,connection);
				cmd.Transaction = connection.BeginTransaction();
				cmd.ExecuteNonQuery();
				cmd.Transaction.Commit();

			}
			catch {}
			finally
			{
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
		}


		/// <summary>
		/// Migrate the setting stored in the db. 
		/// </summary>
		/// <param name="oldName"></param>
		/// <param name="value"></param>
		private void migrateDBSetting(string oldName, string value)
		{
			// if the setting name (when underscores and letter case removed) is like otherName, then newName is assigned to value
			switch (oldName.Replace("_", "").ToLower())
			{
				case "allowmsgtoexceed160chars":
				case "allowmsg160char":
					Melbevik.Etxt.Properties.Settings.Default.AllowMsgToExceed160Chars = Convert.ToBoolean(value);
					break;
				case "deletemsgfromserver":
					Melbevik.Etxt.Properties.Settings.Default.DeleteMsgFromServer = Convert.ToBoolean(value);
					break;
				case "authentication":
					Melbevik.Etxt.Properties.Settings.Default.UserAuthenticationRequired = Convert.ToBoolean(value);
					break;
				case "autoabbreviation":
					Melbevik.Etxt.Properties.Settings.Default.AutoTranslateMsg = Convert.ToBoolean(value);
					break;
				case "playsoundonnewmsg":
					Melbevik.Etxt.Properties.Settings.Default.PlaySoundOnMessageArival = Convert.ToBoolean(value);
					break;
				case "receivemsgstartup":
					Melbevik.Etxt.Properties.Settings.Default.MsgSendRecieveOnStart = Convert.ToBoolean(value);
					break;
				case "checkafterminute":
					Melbevik.Etxt.Properties.Settings.Default.MsgSendRecieveInterval = Convert.ToDecimal(value);
					break;
				case "proxyinternet":
					Melbevik.Etxt.Properties.Settings.Default.ProxySettings = StringEncryption.EncryptString(value);
					break;
				case "showsummarystartup":
					Melbevik.Etxt.Properties.Settings.Default.ShowMsgSummaryOnStartup = Convert.ToBoolean(value);
					break;
				case "showfolderbar":
					Melbevik.Etxt.Properties.Settings.Default.ShowFolderBar = Convert.ToBoolean(value);
					break;
				case "showstatusbar":
					Melbevik.Etxt.Properties.Settings.Default.ShowStatusbar = Convert.ToBoolean(value);
					break;
				case "showfolderlist":
					Melbevik.Etxt.Properties.Settings.Default.ShowFolderList = Convert.ToBoolean(value);
					break;
				case "showtoolbar":
					Melbevik.Etxt.Properties.Settings.Default.ShowToolbar = Convert.ToBoolean(value);
					break;
				case "showpreview":
				case "showpreviewbeside":
					break;

				case "showpreviewheader":
					Melbevik.Etxt.Properties.Settings.Default.ShowMsgHeader = Convert.ToBoolean(value);
					break;
				case "fromaddress":
					Melbevik.Etxt.Properties.Settings.Default.EmailFromAddress = value;
					break;
				case "emailsubject":
					Melbevik.Etxt.Properties.Settings.Default.EmailSubjectLine = value;
					break;
				default:
					throw new ArgumentException(String.Format("Unexpected setting name: {0}", oldName));
			}
		}

		/// <summary>
		/// Migrates User settings: first settings in the settings collection, and then deletes these database settings
		/// </summary>
		/// <param name="settings"></param>
		private void migrateUserSettingsData(DataTable settings)
		{
			migrateSettingsData(settings);
			deleteUserDBSettings();
		}

		/// <summary>
		/// Migrates the settings data from the old system to the new file-based system
		/// </summary>
		/// <param name="settings"></param>
		private void migrateSettingsData(DataTable settings)
		{
			foreach (DataRow dataRow in settings.Rows)
			{
				migrateDBSetting((string)dataRow["preference_name"], (string)dataRow["preference_value"]);
			}
		}
		
		/// <summary>
		/// Loads settings from the database that are currently assigned to the configured user
		/// </summary>
		/// <returns></returns>
		private DataTable loadUserDBSettings()
		{
			DataTable result = new DataTable();
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			try
			{
				string command = String.Format("SELECT preference_id, preference_name, preference_value, datatype, f_user_id FROM t_preference WHERE(f_user_id = {0})", userID());
				IDbCommand cmd = DatabaseManager.Instance.CreateCommand(command, connection);
				IDataReader reader = cmd.ExecuteReader();
				result.Load(reader);
			}
			finally
			{
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
			return result;
		}
		/// <summary>
		/// Loads settings from the database that are either not assigned to any user, or assigned to user 0
		/// </summary>
		/// <returns></returns>
		private DataTable loadUnassignedUserDBSettings()
		{
			DataTable result = new DataTable();
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			try
			{
				string command;
				if(App.nw)
					command = "SELECT preference_id, preference_name, preference_value, datatype, f_user_id FROM t_preference WHERE(f_user_id IS NULL)";
				else
					command = "SELECT preference_id, preference_name, preference_value, datatype FROM t_preference";
				IDbCommand cmd = DatabaseManager.Instance.CreateCommand(command, connection);
				IDataReader reader = cmd.ExecuteReader();
				result.Load(reader);
			}
			finally
			{
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
			return result;
		}

		private void deleteUserDBSettings()
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			try
			{
				string command = String.Format("DELETE FROM t_preference WHERE(f_user_id = {0})", userID());
				IDbCommand cmd = DatabaseManager.Instance.CreateCommand(command, connection);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
		}

		private string userID()
		{
			return App.Instance.User.UserId.ToString();
		}

		/// <summary>
		/// Loads the old configuration settings and then overwrites those needed by the new database settings with the old configuration values.
		/// </summary>
		private void migrateConfigSettings()
		{
			Hashtable oldSettings = loadOldConfigSettings();
			Melbevik.Etxt.Properties.Settings.Default.ActivationKey = migrateEncryptedSetting(oldSettings["ActivationKey"]);
			Melbevik.Etxt.Properties.Settings.Default.NetworkInstall = Convert.ToBoolean((string)oldSettings["Network"]);
			Melbevik.Etxt.Properties.Settings.Default.AutoLogin = Convert.ToBoolean((string)oldSettings["IsAutoLogin"]);
		
			migrateConfigDatabaseSettings(oldSettings);
			migrateConfigProxySettings(oldSettings);
		
			Melbevik.Etxt.Properties.Settings.Default.Save();
		}
		
		private void migrateConfigDatabaseSettings(Hashtable oldSettings)
		{
			Melbevik.Etxt.Properties.Settings.Default.DBServer = (string)oldSettings["Location"];
			Melbevik.Etxt.Properties.Settings.Default.DBName = (string)oldSettings["Database"];
			Melbevik.Etxt.Properties.Settings.Default.DBUserName = (string)oldSettings["DBUsername"];
			Melbevik.Etxt.Properties.Settings.Default.DBUserPassword = migrateEncryptedSetting(oldSettings["DBPassword"]);
		}
		
		private void migrateConfigProxySettings(Hashtable oldSettings)
		{
			String proxySettings = (string)oldSettings["proxysettings"];

			if (proxySettings != null)
			{
				Melbevik.Etxt.Properties.Settings.Default.ProxySettings = StringEncryption.EncryptString(proxySettings);
			}
		}
		
		/// <summary>
		/// Migrates a setting of the old configuration: the base-64 value is decoded, read as a string in the
		/// default encoding and encrypted again with the current algorithm.
		/// </summary>
		/// <param name="oldSetting"></param>
		/// <returns></returns>
		private string migrateEncryptedSetting(object oldSetting)
		{
			if (oldSetting != null)
			{
				return StringEncryption.EncryptString(Encoding.Default.GetString(Convert.FromBase64String((string)oldSetting)));
			}
			else
			{
				return null;
			}
		}
		
		private Hashtable loadOldConfigSettings()
		{
			Hashtable settings = new Hashtable();
			XmlDocument document = new XmlDocument();
			document.Load(Upgrade.CONFIG_BKUP_PATH);

			XmlNodeList settingsList = document.GetElementsByTagName("add");
			foreach (XmlNode node in settingsList)
			{
				settings.Add(node.Attributes["key"].Value, node.Attributes["value"].Value);
			}
			
			return settings;
		}
	}
}
