/*
 * Declares the provider-neutral factory for connections, commands, data adapters and parameters,
 * so code written against IDbConnection, IDbCommand and IDataParameter runs on either database
 * provider; a connection from CreateConnection is paired with CloseDbConnection.
 */
using System.Data;
using System.Data.Common;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The database provider behind DatabaseManager: SqlDataFactory in network mode, OledbDataFactory
	/// for the standalone database.
	/// </summary>
	public interface IDataFactory
	{
		string ConnectionString { get; }
		/// <summary>Returns an open connection.</summary>
		IDbConnection CreateConnection();
		void CloseDbConnection(IDbConnection conn);
		IDbCommand CreateCommand();
		IDbCommand CreateCommand(string cmdText);
		IDbCommand CreateCommand(string cmdText, IDbConnection conn);
		DbDataAdapter CreateDataAdapter();
		DbDataAdapter CreateDataAdapter(string cmdText, IDbConnection conn);
		DbDataAdapter CreateDataAdapter(IDbCommand cmd);
		IDataParameter CreateDataParameter();
		IDataParameter CreateDataParameter(string name, object val);
		IDataParameter CreateDataParameter(string name, DbType dbtype);
		IDataParameter CreateDataParameter(string name, DbType dbtype, int size);
		IDataParameter CreateDataParameter(string name, DbType dbtype, int size, string srcColumn);
		/// <summary>
		/// Typed as object, so callers must cast the result to the provider's own command builder
		/// type.
		/// </summary>
		object CreateCommandBuilder(DbDataAdapter da);
	}
}
