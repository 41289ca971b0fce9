// Stand-in for the vendor's SMS server: starts it with the settings of SmsServer.exe.config
// (Port, UpgradeManifest, UpgradeFolder, StartCredits, DeliverySeconds) and runs until stopped.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Threading;

namespace SmsServer
{
	public static class Program
	{
		public static void Main()
		{
			NameValueCollection settings = ConfigurationManager.AppSettings;
			Server server = new Server(int.Parse(settings["Port"]), settings["UpgradeManifest"], settings["UpgradeFolder"]);
			server.Store.StartCredits = int.Parse(settings["StartCredits"]);
			server.Store.DeliverySeconds = int.Parse(settings["DeliverySeconds"]);
			server.Start();
			Console.WriteLine("SMS server stand-in listening on " + server.Prefix);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
