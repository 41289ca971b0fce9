/*
 * Wraps one DbProviderFactory and one connection string, both set by a subclass through
 * Initialize, which must run before any Create method because they all use the factory field. The
 * overloads build on each other: a command with text and connection starts from a bare command, an
 * adapter from such a command, and a sized parameter from a typed one. Connections come back
 * already open; the caller owns them and closes them through CloseDbConnection.
 */
using System.Data;
using System.Data.Common;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Makes the connections, commands, adapters, parameters and command builders of one ADO.NET
	/// provider for one connection string.
	/// </summary>
	public abstract class DataFactoryBase : IDataFactory
	{
		private DbProviderFactory factory;
		private string connectionString;

		/// <summary>
		/// Takes the provider and the connection string, and opens a connection once so that a
		/// database that cannot be opened fails here.
		/// </summary>
		protected void Initialize(DbProviderFactory factory, string connectionString)
		{
			this.factory = factory;
			this.connectionString = connectionString;
			// Opening and closing at once means a bad connection string or an unreachable database
			// throws here rather than at first use.
			CloseDbConnection(CreateConnection());
		}

		public string ConnectionString
		{
			get { return connectionString; }
		}

		public IDbConnection CreateConnection()
		{
			DbConnection conn = factory.CreateConnection();
			conn.ConnectionString = connectionString;
			// The connection is returned open, and nothing here keeps track of it, so each caller
			// must close it.
			conn.Open();
			return conn;
		}

		public void CloseDbConnection(IDbConnection conn)
		{
			// Null is accepted so that a caller can close in a finally block even when opening
			// failed.
			if (conn != null)
				conn.Close();
		}

		public IDbCommand CreateCommand()
		{
			return factory.CreateCommand();
		}

		public IDbCommand CreateCommand(string cmdText)
		{
			IDbCommand cmd = CreateCommand();
			cmd.CommandText = cmdText;
			return cmd;
		}

		public IDbCommand CreateCommand(string cmdText, IDbConnection conn)
		{
			IDbCommand cmd = CreateCommand(cmdText);
			cmd.Connection = conn;
			return cmd;
		}

		public DbDataAdapter CreateDataAdapter()
		{
			return factory.CreateDataAdapter();
		}

		public DbDataAdapter CreateDataAdapter(string cmdText, IDbConnection conn)
		{
			return CreateDataAdapter(CreateCommand(cmdText, conn));
		}

		public DbDataAdapter CreateDataAdapter(IDbCommand cmd)
		{
			DbDataAdapter da = factory.CreateDataAdapter();
			// The cast needs a DbCommand, which CreateCommand of this provider returns. Only
			// SelectCommand is set.
			da.SelectCommand = (DbCommand)cmd;
			return da;
		}

		public IDataParameter CreateDataParameter()
		{
			return factory.CreateParameter();
		}

		public IDataParameter CreateDataParameter(string name, object val)
		{
			IDataParameter p = CreateDataParameter();
			p.ParameterName = name;
			p.Value = val;
			return p;
		}

		public IDataParameter CreateDataParameter(string name, DbType dbtype)
		{
			IDataParameter p = CreateDataParameter();
			p.ParameterName = name;
			p.DbType = dbtype;
			return p;
		}

		public IDataParameter CreateDataParameter(string name, DbType dbtype, int size)
		{
			IDbDataParameter p = (IDbDataParameter)CreateDataParameter(name, dbtype);
			p.Size = size;
			return p;
		}

		public IDataParameter CreateDataParameter(string name, DbType dbtype, int size, string srcColumn)
		{
			IDataParameter p = CreateDataParameter(name, dbtype, size);
			p.SourceColumn = srcColumn;
			return p;
		}

		public object CreateCommandBuilder(DbDataAdapter da)
		{
			// The builder derives insert, update and delete commands for da from its
			// SelectCommand. It is returned as object, so callers cast it.
			DbCommandBuilder cb = factory.CreateCommandBuilder();
			cb.DataAdapter = da;
			return cb;
		}
	}
}
