// Stand-in for the ADODB COM library (ADO): a Connection opened on the program's database through
// the ADO.NET provider its config names (appSetting DBProvider, default System.Data.OleDb), which
// ADOX.Catalog then works on.
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;

namespace ADODB
{
	public class Connection
	{
		internal DbConnection Db;
		// Columns appended through ADOX wait for their properties; Close adds them to their tables.
		internal readonly List<ADOX.Column> Pending = new List<ADOX.Column>();

		public void Open(string connectionString, string userId, string password, int options)
		{
			string provider = ConfigurationSettings.AppSettings["DBProvider"];
			Db = DbProviderFactories.GetFactory(provider ?? "System.Data.OleDb").CreateConnection();
			Db.ConnectionString = connectionString;
			Db.Open();
		}

		public void Close()
		{
			foreach (ADOX.Column c in Pending)
				c.Add();
			Pending.Clear();
			Db.Close();
		}

		internal void Execute(string sql)
		{
			using (DbCommand c = Db.CreateCommand())
			{
				c.CommandText = sql;
				c.ExecuteNonQuery();
			}
		}
	}

	public class ConnectionClass : Connection
	{
	}
}
