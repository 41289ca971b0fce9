/*
 * Keeps every preference as text in one name-keyed table, which the constructor fills once and the
 * typed properties read, falling back to a built-in default when a name is missing. Setters change
 * only that table, the signature and the proxy in memory. Nothing reaches the database until
 * SavePreferences, which writes each table entry by update-then-insert and then saves the
 * signature.
 */
using System;
using System.Collections;
using System.Data;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The user's preferences (App.Pref), loaded from t_preference (name, value, datatype; in
	/// network mode a user's own rows override the shared ones) and from t_signature, and saved
	/// back by SavePreferences. A preference without a row takes the value the database is
	/// installed with.
	/// </summary>
	public class Preferences
	{
		public Preferences()
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand("select preference_name, preference_value from t_preference", connection);
			if (App.nw)
			{
				// Rows are read in order and later ones overwrite earlier ones in the table, so
				// shared rows (null user id) must come before the user's own; this relies on the
				// database sorting nulls first.
				command.CommandText += " where f_user_id is null or f_user_id=@uid order by f_user_id";
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@uid", App.Instance.User.UserId));
			}
			using (IDataReader dataReader = command.ExecuteReader())
			{
				while (dataReader.Read())
				{
					// A null value is skipped, leaving the property's default in force.
					if (!dataReader.IsDBNull(1))
						values[dataReader.GetValue(0).ToString()] = dataReader.GetValue(1).ToString();
				}
			}
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);

			// The proxy text is kept apart from the table; a single space is also what
			// SavePreferences writes when no proxy is set.
			proxySettings = HttpProxy.LoadProxySettings(GetValue("proxy_internet", " "));
			signature = new Signature();
		}

		/// <summary>
		/// Writes every preference; the Options dialog has already copied its values in.
		/// </summary>
		public void SavePreferences(Preference optionsDialog)
		{
			// Copied into the table here so the loop below saves it like any other preference.
			values["proxy_internet"] = proxySettings == null ? " " : proxySettings.ToString();

			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand();
			command.Connection = connection;
			// Only names that were loaded or set are written, so an untouched preference with no
			// row stays without one.
			foreach (string name in values.Keys)
			{
				// The datatype is used only when a row has to be inserted; any name not listed
				// here is stored as bool, so a new non-boolean preference must be added to this
				// choice.
				string datatype = "bool";
				if (name == "Check_After_Minute")
					datatype = "integer";
				else if (name == "proxy_internet" || name == "FromAddress" || name == "EmailSubject")
					datatype = "text";
				SaveValue(command, name, (string)values[name], datatype);
			}
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);

			signature.Save();
		}

		public bool Allow_Message_Greater_160_Charecter
		{
			// The table key differs from the property name; loading and saving both go by the key.
			get { return GetBool("Allow_Msg_160_Char", true); }
			set { values["Allow_Msg_160_Char"] = value.ToString(); }
		}

		public bool Show_Summary_At_Startup
		{
			get { return GetBool("Show_Summary_Startup", true); }
			set { values["Show_Summary_Startup"] = value.ToString(); }
		}

		public bool Authentication_Required
		{
			get { return GetBool("Authentication", false); }
			set { values["Authentication"] = value.ToString(); }
		}

		public bool Show_Folder_Bar
		{
			get { return GetBool("Show_Folder_Bar", true); }
			set { values["Show_Folder_Bar"] = value.ToString(); }
		}

		public bool Show_Folder_List
		{
			get { return GetBool("Show_Folder_List", true); }
			set { values["Show_Folder_List"] = value.ToString(); }
		}

		public bool Show_Status_Bar
		{
			get { return GetBool("Show_Status_Bar", true); }
			set { values["Show_Status_Bar"] = value.ToString(); }
		}

		public bool Show_Tool_Bars
		{
			get { return GetBool("Show_Tool_Bar", true); }
			set { values["Show_Tool_Bar"] = value.ToString(); }
		}

		public bool Show_preview
		{
			get { return GetBool("Show_preview", true); }
			set { values["Show_preview"] = value.ToString(); }
		}

		public bool Show_Preview_Beside
		{
			get { return GetBool("Show_Preview_Beside", false); }
			set { values["Show_Preview_Beside"] = value.ToString(); }
		}

		public bool Show_Preview_Header
		{
			get { return GetBool("Show_Preview_Header", true); }
			set { values["Show_Preview_Header"] = value.ToString(); }
		}

		public bool Auto_Abbreviation
		{
			get { return GetBool("Auto_Abbreviation", false); }
			set { values["Auto_Abbreviation"] = value.ToString(); }
		}

		public bool Play_Sound_On_New_msg
		{
			get { return GetBool("Play_Sound_On_New_msg", false); }
			set { values["Play_Sound_On_New_msg"] = value.ToString(); }
		}

		public bool Receive_Message_At_Startup
		{
			get { return GetBool("Receive_msg_Startup", false); }
			set { values["Receive_msg_Startup"] = value.ToString(); }
		}

		public bool Delete_Msg_From_Server
		{
			get { return GetBool("Delete_Msg_From_Server", true); }
			set { values["Delete_Msg_From_Server"] = value.ToString(); }
		}

		/// <summary>
		/// Minutes between automatic send/receive runs; 0 turns them off.
		/// </summary>
		public int Check_After_Minute
		{
			// Text that is not a whole number makes Convert.ToInt32 throw a FormatException.
			get { return Convert.ToInt32(GetValue("Check_After_Minute", "3")); }
			set { values["Check_After_Minute"] = value.ToString(); }
		}

		public string FromAddress
		{
			get { return GetValue("FromAddress", ""); }
			set { values["FromAddress"] = value; }
		}

		public string EmailSubject
		{
			get { return GetValue("EmailSubject", ""); }
			set { values["EmailSubject"] = value; }
		}

		/// <summary>
		/// The signature is held by Signature, not by the table, and is saved by its own Save.
		/// </summary>
		public bool Add_Signature
		{
			get { return signature.Append; }
			set { signature.Append = value; }
		}

		public string SignatureText
		{
			get { return signature.SignatureText; }
			set { signature.SignatureText = value; }
		}

		public HttpProxy ProxySettings
		{
			get { return proxySettings; }
			set { proxySettings = value; }
		}

		private string GetValue(string name, string defaultValue)
		{
			return values.ContainsKey(name) ? (string)values[name] : defaultValue;
		}

		private bool GetBool(string name, bool defaultValue)
		{
			// The setters store booleans as "True" or "False"; Convert.ToBoolean matches these
			// ignoring case and throws a FormatException on any other text.
			return Convert.ToBoolean(GetValue(name, defaultValue.ToString()));
		}

		/// <summary>
		/// Updates the preference's row, or adds one when it has none (in network mode, the
		/// user's own row).
		/// </summary>
		private static void SaveValue(IDbCommand command, string name, string value, string datatype)
		{
			// One command serves every preference, so the previous call's parameters are cleared
			// first.
			command.Parameters.Clear();
			// In network mode only the user's own row is updated; when it is missing, the insert
			// below adds one that overrides the shared row on the next load.
			command.CommandText = "update t_preference set preference_value=@value where preference_name=@name"
				+ (App.nw ? " and f_user_id=@uid" : "");
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@value", value));
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@name", name));
			if (App.nw)
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@uid", App.Instance.User.UserId));
			// ExecuteNonQuery returns the number of rows changed; zero means the row does not
			// exist yet.
			if (command.ExecuteNonQuery() > 0)
				return;

			command.Parameters.Clear();
			command.CommandText = App.nw
				? "insert into t_preference (preference_name, preference_value, datatype, f_user_id) values (@name, @value, @datatype, @uid)"
				: "insert into t_preference (preference_name, preference_value, datatype) values (@name, @value, @datatype)";
			// Parameters follow the order in which their placeholders appear in the text, which
			// positional providers such as OLE DB need; that is why name comes before value here
			// but after it in the update.
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@name", name));
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@value", value));
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@datatype", datatype));
			if (App.nw)
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@uid", App.Instance.User.UserId));
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Maps each preference name to its value as text; every setter stores text, which
		/// SavePreferences casts back to string.
		/// </summary>
		private Hashtable values = new Hashtable();
		private HttpProxy proxySettings;
		private Signature signature;
	}
}
