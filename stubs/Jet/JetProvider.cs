// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb over the program's Access
// database), which Mono cannot run: an ADO.NET provider over Mono.Data.Sqlite, registered in the
// program's config under its own invariant name. It opens the "Data Source" of a Jet connection
// string as an SQLite file, takes Jet SQL (JetSql) and gives Jet's types back (JetDataReader).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Jet
{
	public sealed class JetProviderFactory : DbProviderFactory
	{
		public static readonly JetProviderFactory Instance = new JetProviderFactory();

		public override DbConnection CreateConnection() { return new JetConnection(); }
		public override DbCommand CreateCommand() { return new JetCommand(); }
		public override DbParameter CreateParameter() { return new SqliteParameter(); }
		public override DbDataAdapter CreateDataAdapter() { return new JetDataAdapter(); }
		public override DbCommandBuilder CreateCommandBuilder() { return new JetCommandBuilder(); }
	}

	public class JetConnection : DbConnection
	{
		// The text columns of each database file, for telling Jet's string + from addition.
		static readonly Dictionary<string, HashSet<string>> textColumns = new Dictionary<string, HashSet<string>>();
		string connectionString = "";
		string file;
		internal SqliteConnection Inner;

		static JetConnection()
		{
			JetSql.RegisterFunctions();
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? ""; }
		}

		public override void Open()
		{
			DbConnectionStringBuilder b = new DbConnectionStringBuilder();
			b.ConnectionString = connectionString;
			// Only Data Source is read. Provider and any other Jet keywords are ignored, and the
			// file is opened as SQLite whatever its format.
			file = Convert.ToString(b["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
			Inner = new SqliteConnection("Data Source=" + file + ";Journal Mode=Default");
			Inner.Open();
			using (SqliteCommand c = new SqliteCommand("PRAGMA journal_mode=WAL", Inner))
				c.ExecuteNonQuery();
		}

		public override void Close()
		{
			if (Inner != null)
				Inner.Close();
			Inner = null;
		}

		public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }
		public override string Database { get { return ""; } }
		public override string DataSource { get { return file; } }
		public override string ServerVersion { get { return Inner.ServerVersion; } }
		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
		protected override DbCommand CreateDbCommand() { JetCommand c = new JetCommand(); c.Connection = this; return c; }

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new JetTransaction(this, Inner.BeginTransaction());
		}

		internal ICollection<string> TextColumns()
		{
			lock (textColumns)
			{
				HashSet<string> names;
				if (!textColumns.TryGetValue(file, out names))
				{
					names = new HashSet<string>();
					foreach (DataRow row in GetSchema("Columns").Rows)
					{
						string type = Convert.ToString(row["DATA_TYPE"]).ToLowerInvariant();
						if (type.Contains("char") || type.Contains("text") || type.Contains("memo"))
							names.Add(Convert.ToString(row["COLUMN_NAME"]).ToLowerInvariant());
					}
					textColumns[file] = names;
				}
				return names;
			}
		}

		internal void SchemaChanged()
		{
			lock (textColumns)
				textColumns.Remove(file);
		}

		public override DataTable GetSchema(string collectionName)
		{
			return GetSchema(collectionName, new string[0]);
		}

		// Tables and Columns as Jet's OLE DB provider gives them: TABLE_TYPE "TABLE" for the user's tables.
		public override DataTable GetSchema(string collectionName, string[] restrictions)
		{
			string name = restrictions.Length > 2 ? restrictions[2] : null;
			string type = restrictions.Length > 3 ? restrictions[3] : null;
			DataTable t = new DataTable(collectionName);
			if (string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase))
			{
				// Only two columns are given here. OLE DB's Tables rowset also has catalog,
				// schema, GUID, description and dates, and SQLite views are not listed, where Jet
				// gives saved queries as VIEW.
				t.Columns.Add("TABLE_NAME");
				t.Columns.Add("TABLE_TYPE");
				foreach (string table in TableNames())
				{
					string tableType = table.StartsWith("sqlite_") ? "SYSTEM TABLE" : "TABLE";
					if ((name == null || string.Equals(name, table, StringComparison.OrdinalIgnoreCase)) && (type == null || type == tableType))
						t.Rows.Add(table, tableType);
				}
				return t;
			}
			if (!string.Equals(collectionName, "Columns", StringComparison.OrdinalIgnoreCase))
				return Inner.GetSchema(collectionName, restrictions);
			t.Columns.Add("TABLE_NAME");
			t.Columns.Add("COLUMN_NAME");
			t.Columns.Add("ORDINAL_POSITION", typeof(int));
			t.Columns.Add("COLUMN_DEFAULT");
			t.Columns.Add("DATA_TYPE");
			foreach (string table in TableNames())
			{
				// The fourth restriction, which is the column name in OLE DB's Columns rowset, is
				// ignored here, so every column of the table comes back.
				if (name != null && !string.Equals(name, table, StringComparison.OrdinalIgnoreCase))
					continue;
				using (SqliteCommand c = new SqliteCommand("PRAGMA table_info([" + table + "])", Inner))
				using (SqliteDataReader r = c.ExecuteReader())
					while (r.Read())
						t.Rows.Add(table, r["name"], Convert.ToInt32(r["cid"]) + 1, r["dflt_value"], r["type"]);
			}
			return t;
		}

		List<string> TableNames()
		{
			List<string> names = new List<string>();
			using (SqliteCommand c = new SqliteCommand("select name from sqlite_master where type='table' order by name", Inner))
			using (SqliteDataReader r = c.ExecuteReader())
				while (r.Read())
					names.Add(r.GetString(0));
			return names;
		}
	}

	public class JetTransaction : DbTransaction
	{
		readonly JetConnection connection;
		internal readonly SqliteTransaction Inner;

		internal JetTransaction(JetConnection connection, SqliteTransaction inner)
		{
			this.connection = connection;
			Inner = inner;
		}

		protected override DbConnection DbConnection { get { return connection; } }
		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
		public override void Commit() { Inner.Commit(); }
		public override void Rollback() { Inner.Rollback(); }
	}

	public class JetCommand : DbCommand
	{
		// Holds the parameters the caller adds; they are bound by position, as OLE DB binds them.
		readonly SqliteCommand parameters = new SqliteCommand();
		JetConnection connection;
		JetTransaction transaction;

		public JetCommand()
		{
			CommandText = "";
			CommandType = CommandType.Text;
			CommandTimeout = 30;
		}

		public override string CommandText { get; set; }
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbParameterCollection DbParameterCollection { get { return parameters.Parameters; } }
		protected override DbParameter CreateDbParameter() { return new SqliteParameter(); }

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (JetConnection)value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return transaction; }
			set { transaction = (JetTransaction)value; }
		}

		/// <summary>
		/// Cancel and Prepare do nothing here, whereas OleDbCommand passes both to the provider.
		/// </summary>
		public override void Cancel() { }
		public override void Prepare() { }

		SqliteCommand Build()
		{
			if (connection == null || connection.Inner == null)
				throw new InvalidOperationException("The command's connection is not open.");
			int markers;
			string sql = JetSql.Rewrite(CommandText, connection.TextColumns, out markers);
			SqliteCommand c = new SqliteCommand(sql, connection.Inner);
			if (transaction != null)
				c.Transaction = transaction.Inner;
			for (int i = 0; i < markers && i < Parameters.Count; i++)
			{
				SqliteParameter p = (SqliteParameter)Parameters[i];
				c.Parameters.Add(new SqliteParameter(p.DbType, p.Value));
			}
			return c;
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand c = Build())
			{
				int n = c.ExecuteNonQuery();
				string verb = CommandText.TrimStart().Split(null, 2)[0].ToLowerInvariant();
				if (verb == "create" || verb == "alter" || verb == "drop")
					connection.SchemaChanged();
				return n;
			}
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader r = ExecuteDbDataReader(CommandBehavior.Default))
				return r.Read() ? r.GetValue(0) : null;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return new JetDataReader(Build().ExecuteReader(behavior));
		}
	}

	public class JetDataAdapter : DbDataAdapter
	{
		public event EventHandler<RowUpdatingEventArgs> RowUpdating;

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if (RowUpdating != null)
				RowUpdating(this, value);
		}
	}

	public class JetCommandBuilder : DbCommandBuilder
	{
		public JetCommandBuilder()
		{
			QuotePrefix = "[";
			QuoteSuffix = "]";
		}

		/// <summary>
		/// No parameter types are taken from the schema here, as OleDbCommandBuilder does, so
		/// generated parameters keep their default type.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
		protected override string GetParameterName(int parameterOrdinal) { return "p" + parameterOrdinal; }
		protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
		protected override string GetParameterPlaceholder(int parameterOrdinal) { return "?"; }

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			if (adapter == DataAdapter)
				((JetDataAdapter)adapter).RowUpdating -= Updating;
			else
				((JetDataAdapter)adapter).RowUpdating += Updating;
		}

		void Updating(object sender, RowUpdatingEventArgs e)
		{
			RowUpdatingHandler(e);
		}
	}
}
