/*
 * Copies appSettings into an editable NameValueCollection. Reads come from the copy; writes update
 * it and also pass through to RegistryManager.Instance.writeIntoFile.
 */
using System;
using System.Configuration;
using System.Collections.Specialized;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for ManageSettings.
	/// </summary>
	public class ManageSettings
	{
		NameValueCollection configuration;

		public ManageSettings()
		{
			configuration = new NameValueCollection(ConfigurationSettings.AppSettings);
		}

		public string GetValue(string fieldName)
		{
			try
			{
				// A missing key returns null.
				return configuration[fieldName];
			}
			catch(Exception)
			{
				return null;
			}
		}

		public void SetValue(string fieldName, string fieldValue)
		{
			// The key is trimmed for the copy but passed untrimmed to writeIntoFile.
			configuration[fieldName.Trim()] = fieldValue;
			RegistryManager.Instance.writeIntoFile(fieldName, fieldValue);
		}
		
		public static ManageSettings Instance = new ManageSettings();
	}
}
