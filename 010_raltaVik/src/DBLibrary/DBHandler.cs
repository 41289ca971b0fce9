namespace raltaVik.DBLibrary
{
	using System.Data;

	/// <summary>
	/// Base for database handlers, holding a connection string and the connection that subclasses
	/// open lazily and reuse.
	/// </summary>
	public abstract class DBHandler
	{
        protected string strConn;
        protected IDbConnection objConn;

        protected DBHandler()
        {
        }

        public abstract IDataReader ExecSQL(string sql);
        public abstract int ExecSQLNoRec(string strSQL);
        public abstract IDbConnection getConnection();
        public abstract IDataAdapter getSQLDataAdapter(string sql);
	}
}
