using System.Data.SqlClient;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The network database on SQL Server, from the settings Location (the server), Database,
	/// DBUsername and DBPassword (kept App.Encrypt()-ed).
	/// </summary>
	public class SqlDataFactory : DataFactoryBase
	{
		public SqlDataFactory()
		{
			SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder();
			cs.DataSource = RegistryManager.Instance.GetStringValue("Location", "", "Database");
			cs.InitialCatalog = RegistryManager.Instance.GetStringValue("Database", "", "Database");
			cs.UserID = RegistryManager.Instance.GetStringValue("DBUsername", "", "Database");
			cs.Password = App.Decrypt(RegistryManager.Instance.GetStringValue("DBPassword", "", "Database"));
			Initialize(SqlClientFactory.Instance, cs.ConnectionString);
		}
	}
}
