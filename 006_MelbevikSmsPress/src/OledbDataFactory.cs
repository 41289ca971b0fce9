using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The standalone (Access) database at RelativePath beside the program, through the OLE DB
	/// provider that the DBProvider setting names (System.Data.OleDb when it is not set). When the
	/// file is missing, it is made from Data\schema.sql.
	/// </summary>
	public class OledbDataFactory : DataFactoryBase
	{
		public OledbDataFactory()
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RegistryManager.Instance.GetStringValue("RelativePath", (string)null, "Database"));
			string provider = ConfigurationSettings.AppSettings["DBProvider"];
			bool missing = !File.Exists(path);
			Initialize(DbProviderFactories.GetFactory(provider != null ? provider : "System.Data.OleDb"), "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path);
			if (missing)
				CreateDatabase(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), "schema.sql"));
		}

		private void CreateDatabase(string schemaFile)
		{
			IDbConnection conn = CreateConnection();
			try
			{
				IDbTransaction trans = conn.BeginTransaction();
				foreach (string sql in Regex.Split(File.ReadAllText(schemaFile), @";\s*$", RegexOptions.Multiline))
				{
					if (sql.Trim().Length == 0)
						continue;
					IDbCommand cmd = CreateCommand(sql, conn);
					cmd.Transaction = trans;
					cmd.ExecuteNonQuery();
				}
				trans.Commit();
			}
			finally
			{
				CloseDbConnection(conn);
			}
		}
	}
}
