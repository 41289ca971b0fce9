namespace Melbevik.SmsPress
{
	using System.Data;
	/// <summary>
	/// This code updates e-txt from v4.5.2 to v5.0.0.
	/// </summary>
	public class VersionUpdaterFor_V500 : VersionUpdater
	{
		public override CurrentVersion RunUpdates()
		{
			SetCurrentVersion(5, 0, 0);
			if (App.nw)
			{
				AddMutexes();
			}
			UpdateVersionTable(ver);
			return ver;
		}

		/// <summary>
		/// The locks that automatic send/receive, delivery-status polling and the network-user sync
		/// take by name (LibManageNWInternetOperation updates their t_mutex rows), added as V452 adds
		/// UserDialog.
		/// </summary>
		private void AddMutexes()
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			foreach (string name in new string[] { "AutoSendReceive", "DeliveryStatus", "MasterComm" })
			{
				IDbCommand command = DatabaseManager.Instance.CreateCommand("insert into t_mutex(mutex, mutexname) values(0, @name)", connection);
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@name", name));
				command.ExecuteNonQuery();
				command.Dispose();
			}
			DatabaseManager.Instance.CloseDbConnection(connection);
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
