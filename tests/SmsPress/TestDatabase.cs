using System.IO;
using System.Runtime.CompilerServices;
using Melbevik.SmsPress;

namespace Tests.SmsPress
{
	/// <summary>
	/// Sets up the program's settings file beside e-txt.exe (RelativePath names a database of its own
	/// for the tests; the provider is the Jet stand-in, as the start command sets it) and removes that
	/// database, so that DatabaseManager makes it from Data/schema.sql.
	/// This has to happen before anything touches DatabaseManager.
	/// </summary>
	public static class TestDatabase
	{
		static bool prepared;

		public static DatabaseManager Open()
		{
			lock (typeof(TestDatabase))
			{
				if (!prepared)
				{
					string dir = Path.GetDirectoryName(typeof(DatabaseManager).Assembly.Location);
					File.WriteAllText(Path.Combine(dir, "e-txt.exe.config"),
						"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>\n" +
						"    <add key=\"RelativePath\" value=\"Data\\test.spd\" />\n    <add key=\"DBProvider\" value=\"Jet.Sqlite\" />\n  </appSettings>\n" +
						"  <system.data>\n    <DbProviderFactories>\n      <add name=\"Jet stand-in\" invariant=\"Jet.Sqlite\" description=\"Jet SQL over SQLite (stubs/Jet)\" type=\"Jet.JetProviderFactory, Jet\" />\n" +
						"    </DbProviderFactories>\n  </system.data>\n</configuration>\n");
					foreach (string file in Directory.GetFiles(Path.Combine(dir, "Data"), "test.spd*"))
						File.Delete(file);
					prepared = true;
				}
			}
			return Manager();
		}

		// Kept apart so that DatabaseManager is first touched after the files are in place.
		[MethodImpl(MethodImplOptions.NoInlining)]
		static DatabaseManager Manager()
		{
			return DatabaseManager.Instance;
		}
	}
}
