namespace Melbevik.SmsPress
{
	/// <summary>
	/// This code updates e-txt from v4.5.2 to v5.0.0.
	/// </summary>
	public class VersionUpdaterFor_V500 : VersionUpdater
	{
		public override CurrentVersion RunUpdates()
		{
			SetCurrentVersion(5, 0, 0);
			UpdateVersionTable(ver);
			return ver;
		}

		/// <summary>
		/// Brings e-txt.exe.config to v5.0.0: messages are sent to the etxt5 endpoint on the same
		/// server, and the config's AppVersion is recorded.
		/// </summary>
		/// <returns>the config's new version</returns>
		public static string UpgradeConfigFile()
		{
			string url = RegistryManager.Instance.GetStringValue("MessageMtSend\\Endpoint", null, "Rpc");
			if (url != null && url.IndexOf("/etxt/") > 0)
			{
				RegistryManager.Instance.writeIntoFile("Rpc\\MessageMtSend\\Endpoint", url.Replace("/etxt/", "/etxt5/"));
			}
			RegistryManager.Instance.writeIntoFile("AppVersion", "5.0.0");
			return "5.0.0";
		}
	}
}
