/*
 * Persists user-scoped application settings as name/value rows in the t_preference table, reached
 * through DatabaseManager. GetPropertyValues builds one value per requested property and queries
 * the database only for user-scoped ones. SetPropertyValues writes back dirty, non-null,
 * non-application-scoped values, trying an UPDATE first and falling back to an INSERT inside one
 * transaction. Every SQL statement is built with string.Format, with single quotes in names and
 * values doubled. A property carrying both scope attributes, or neither, makes the scope check
 * throw.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.Resources;

using Melbevik.SmsPress;

namespace Melbevik.Etxt.Properties
{
	internal class AdminSettingsProvider : SettingsProvider, IApplicationSettingsProvider
	{
		#region SQL statements
		private const string SQL_LOCAL_PREFERENCE_RECORD_EXISTS_CONDITION =
			"select preference_name from t_preference where preference_name = '{0}'";
		/// <summary>
		/// Filled by saveSettingToDB with the value first and the name second; both must already
		/// have quotes doubled because they are spliced in as SQL text.
		/// </summary>
		private const string SQL_LOCAL_UPDATE_PREFERENCE_RECORD =
			"update t_preference set preference_value = '{0}' where preference_name = '{1}'";
		/// <summary>
		/// Takes name, value and datatype in that order. savePropertyValue always supplies "string"
		/// for the datatype.
		/// </summary>
		private const string SQL_LOCAL_INSERT_PREFERENCE_RECORD =
			"insert into t_preference(preference_name,preference_value,datatype) values('{0}','{1}','{2}')";
		private const string SQL_EXECUTE =
			"if exists({0}){1} else {2}";
		private const string UPDATE_FAILED_MSG =
			"Update of setting failed.\r\nName: {0}\r\nValue: {1}";

		#endregion

		#region Public methods and properties
		/// <summary>
		/// The passed name is ignored; the base is initialised with ApplicationName, the executing
		/// assembly's name.
		/// </summary>
		public override void Initialize(string name, NameValueCollection col)
		{
			base.Initialize(ApplicationName, col);
		}
		public override string ApplicationName
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Name;
			}
			set
			{
				//We really don't have to set this, ever!
			}
		}
		#endregion

		#region Private methods

		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection props)
		{
			SettingsPropertyValueCollection settings
			   = new SettingsPropertyValueCollection();

			//We are not using any section groupings so we will just load all settings
			SettingsPropertyValue value;
			foreach (SettingsProperty prop in props)
			{
				// GetPropertyValue can throw through HasSettingScope, which aborts loading of the
				// whole collection.
				value = GetPropertyValue(prop);
				settings.Add(value);
			}
			//value will be null if we did not find a saved setting.
			return settings;
		}

		public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propvals)
		{
			foreach (SettingsPropertyValue sspv in propvals)
			{
				//Only save this to the database if it has been set and it is User scoped
				if (sspv.IsDirty && sspv.SerializedValue != null && !IsApplicationScoped(sspv.Property))
					savePropertyValue(sspv);
			}
		}
        /// <summary>
        /// Serializes this property to the database
        /// </summary>
        /// <param name="propval"></param>
		private void savePropertyValue(SettingsPropertyValue propval)
		{
			// The serialized value is stored through ToString, so every row written here gets
			// datatype "string".
			this.saveSettingToDB(propval.Name, propval.SerializedValue.ToString(), "string");
		}
		private SettingsPropertyValue GetPropertyValue(SettingsProperty prop)
		{
			SettingsPropertyValue spv = new SettingsPropertyValue(prop);
			//We are managing settings for a user

			if (IsUserScoped(prop))
			{
				// loadPropertyValue yields null when no row matches, so application-scoped
				// properties and unsaved user settings both end with a null SerializedValue.
				spv.SerializedValue = loadPropertyValue(prop.Name);
			}
			
			// Cleared so a freshly loaded value is not written straight back by SetPropertyValues.
			spv.IsDirty = false;
			
			return spv;
		}

		/// <summary>
		/// Retrieves the value from the DB
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		private object loadPropertyValue(string propertyName)
		{
			
			return this.loadSettingFromDB(propertyName);
		}

		#region Attribute Helpers
		private bool IsApplicationScoped(SettingsProperty prop)
		{
			return HasSettingScope(prop, typeof(ApplicationScopedSettingAttribute));
		}

		private bool IsUserScoped(SettingsProperty prop)
		{
			return HasSettingScope(prop, typeof(UserScopedSettingAttribute));
		}

		private bool HasSettingScope(SettingsProperty prop, Type attributeType)
		{
			// Both attributes are read on every call, whichever scope was asked for, so the
			// validation below always runs.
			bool hasApplicationScopedAttribute = prop.Attributes[typeof(ApplicationScopedSettingAttribute)] != null;
			bool hasUserScopedAttribute = prop.Attributes[typeof(UserScopedSettingAttribute)] != null;

			//Can't be both user and application scoped
			if (hasUserScopedAttribute)
				if (hasApplicationScopedAttribute)
					throw new Exception("Can't mark a setting as User and Application-scoped: " + prop.Name);

			//At least one setting must be marked
			if(!hasUserScopedAttribute && !hasApplicationScopedAttribute)
				throw new Exception("Must mark a setting as User or Application-scoped: " + prop.Name);
			
			//Finally check the requested scope
			if (attributeType == typeof(ApplicationScopedSettingAttribute))
				return hasApplicationScopedAttribute;
			else if (attributeType == typeof(UserScopedSettingAttribute))
				return hasUserScopedAttribute;
			
			//Otherwise we don't have the setting
			return false;
		}
		#endregion

		#region IApplicationSettingsProvider Members
		/// <summary>
		/// Not used in this implementation because we do not upgrade any settings
		/// </summary>
		/// <param name="context"></param>
		/// <param name="prop"></param>
		/// <returns></returns>
		public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty prop)
		{
			// No earlier version exists here, so the value's PropertyValue is null.
			SettingsPropertyValue sspv = new SettingsPropertyValue(prop);
			sspv.PropertyValue = null;
			return sspv;
		}
		/// <summary>
		/// Does nothing: stored rows are left in place.
		/// </summary>
		public void Reset(SettingsContext context)
		{
		}
		/// <summary>
		/// We aren't upgrading settings!
		/// </summary>
		/// <param name="context"></param>
		/// <param name="properties"></param>
		public void Upgrade(SettingsContext context, SettingsPropertyCollection properties)
		{
			//No upgrade needs to happen
		}
		#endregion
		#endregion

		#region PRIVATE methods
		private string loadSettingFromDB(string name)
		{
			IDbConnection con = DatabaseManager.Instance.CreateDbConnection();
			string result = null;
			// Quotes in the name are doubled, so a name containing O'Brien is sent as O''Brien.
			string query = String.Format("select preference_name,preference_value from t_preference where preference_name = '{0}'",name.Replace("'", "''"));
			IDbCommand cmd = null;
			IDataReader rdr = null;
			try
			{
				cmd = DatabaseManager.Instance.CreateCommand(query,con);
				cmd.CommandType = CommandType.Text;
				rdr = cmd.ExecuteReader();
				// Every returned row is scanned and compared case-insensitively; if several rows
				// match, the last one read supplies the result.
				while (rdr.Read())
				{
					if (rdr.GetString(rdr.GetOrdinal("preference_name")).ToLower() == name.ToLower())
					{
						result = rdr.GetString(rdr.GetOrdinal("preference_value"));
					}
				}
			}
			finally
			{
				// The reader is closed before the command is disposed and the connection returned,
				// whether or not the query threw.
				if (rdr != null)
				{
					rdr.Close();
					rdr.Dispose();
				}
				if (cmd != null)
					cmd.Dispose();
				DatabaseManager.Instance.CloseDbConnection(con);
			}

			return result;
		}

		private void saveSettingToDB(string name, string value, string dataType)
		{
			IDbConnection con = DatabaseManager.Instance.CreateDbConnection();
			// The UPDATE and a possible INSERT share this transaction, so a failure in either is
			// rolled back as a unit.
			IDbTransaction transaction = con.BeginTransaction(IsolationLevel.ReadCommitted);
			IDbCommand cmd = DatabaseManager.Instance.CreateCommand();

			cmd.Connection = con;
			cmd.Transaction = transaction;
			try
			{
				string addHeaderWNoSender;
				string addSmartFooter;

				// addHeaderWNoSender holds the UPDATE text and addSmartFooter the INSERT text.
				addHeaderWNoSender =
					string.Format(SQL_LOCAL_UPDATE_PREFERENCE_RECORD, value.Replace("'", "''"), name.Replace("'", "''"));
				addSmartFooter =
					string.Format(SQL_LOCAL_INSERT_PREFERENCE_RECORD, name.Replace("'", "''"), value.Replace("'", "''"), dataType);

				// ExecuteNonQuery returns the affected row count. On the first save of a name, 0
				// rows change and the INSERT runs; later saves update the existing row instead.
				if (ExecCommand(addHeaderWNoSender, cmd) == 0)
				{
					ExecCommand(addSmartFooter, cmd);
				}

				transaction.Commit();
			}
			catch (Exception e)
			{
				transaction.Rollback();
				// The caller receives the original failure as InnerException, with the setting's
				// name and value in the message.
				throw new UpdateException(name, value, e);
			}
			finally
			{
				// Runs after either commit or rollback, so the command and connection are released
				// on both paths.
				cmd.Dispose();
				DatabaseManager.Instance.CloseDbConnection(con);
			}
		}

		/// <summary>
		/// Reuses the caller's command object, overwriting only its text, so it keeps the
		/// connection and transaction set in saveSettingToDB.
		/// </summary>
		private int ExecCommand(string sql, IDbCommand cmd)
		{
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = sql;

			return cmd.ExecuteNonQuery();
		}
		#endregion

		#region Nested type: UpdateException

		public class UpdateException : Exception
		{
			/// <summary>
			/// The message includes the setting value as given.
			/// </summary>
			public UpdateException(string settingName, string settingValue, Exception innerException)
				: base(string.Format("Update of setting failed.\r\nName: {0}\r\nValue: {1}", settingName, settingValue), innerException) { }
		}

		#endregion

	}
}
