/*
 * Gives the program one shared access point to its database: a static singleton built around a
 * factory that App.nw selects, SqlDataFactory when it is true and OledbDataFactory otherwise. Most
 * members pass straight through to that factory. The Exec helpers combine them: each opens a
 * connection, runs one statement and closes the connection again, except ExecSQL, which leaves the
 * connection and the returned reader with the caller.
 */
namespace Melbevik.SmsPress
{
	public sealed class DatabaseManager
	{
	

		
		
		public static readonly DatabaseManager Instance = new DatabaseManager(); 
	

		

		private IDataFactory dbobj;
	
		/// <summary>
		/// Set to false when building the factory threw; dbobj is then null and every forwarding
		/// call fails, so callers can check this flag before use.
		/// </summary>
		public bool connectionsuccess;

		
		#region constructor & destructor region

		
		private DatabaseManager()
		{
			try
			{
				
				if (App.nw)
					dbobj = new SqlDataFactory();
				else
					dbobj = new OledbDataFactory();

				connectionsuccess = true;
			}
            catch 
			{
				connectionsuccess = false;
			}
		
		}

		~DatabaseManager()
		{
			dbobj = null;
		}

		#region Exposed Properties

		
		public string ConnectionString
		{
			get{return dbobj.ConnectionString;}
		}
	
		#endregion
		
		#endregion

		#region public methods

		
		
		/// <summary>
		/// If the factory cannot create a connection, the application is told to exit, any error
		/// from that request is ignored, and the original exception is still rethrown to the
		/// caller.
		/// </summary>
		public System.Data.IDbConnection CreateDbConnection()
		{
			System.Data.IDbConnection objConn=null;
			try
			{
				objConn = dbobj.CreateConnection();
			}
			catch (System.Exception ex)
			{
                try
                {
                    System.Windows.Forms.Application.Exit();
                }
                catch (System.Exception ex1)
                {
                }
                throw;
			}
			return objConn;
		}

		public void CloseDbConnection(System.Data.IDbConnection conn)
		{
			dbobj.CloseDbConnection(conn);
		}

		public System.Data.IDbCommand CreateCommand()
		{
			return dbobj.CreateCommand();
		}

		public System.Data.IDbCommand CreateCommand(string cmdText)
		{
			return dbobj.CreateCommand(cmdText);
		}

		public System.Data.IDbCommand CreateCommand(string cmdText, System.Data.IDbConnection conn)
		{
			return dbobj.CreateCommand(cmdText, conn);
		}

		public System.Data.Common.DbDataAdapter CreateDataAdapter()
		{
			return dbobj.CreateDataAdapter();
		}

		public System.Data.Common.DbDataAdapter CreateDataAdapter(string cmdText, System.Data.IDbConnection conn)
		{
			return dbobj.CreateDataAdapter(cmdText, conn);
		}

		public System.Data.Common.DbDataAdapter CreateDataAdapter(System.Data.IDbCommand cmd)
		{
			return dbobj.CreateDataAdapter(cmd);
		}

		public System.Data.IDataParameter CreateDataParameter()
		{
			return dbobj.CreateDataParameter();
		}

		public System.Data.IDataParameter CreateDataParameter(string name, System.Object val)
		{
			return dbobj.CreateDataParameter(name, val);
		}

		public System.Data.IDataParameter CreateDataParameter(string name, System.Data.DbType dbtype)
		{
			return dbobj.CreateDataParameter(name, dbtype);
		}

		public System.Data.IDataParameter CreateDataParameter(string name, System.Data.DbType dbtype, int size)
		{
			return dbobj.CreateDataParameter(name, dbtype, size);
		}

		public System.Data.IDataParameter CreateDataParameter(string name, System.Data.DbType dbtype, int size, string srcColumn)
		{
			return dbobj.CreateDataParameter(name, dbtype, size, srcColumn);
		}

		public System.Object CreateCommandBuilder(System.Data.Common.DbDataAdapter db)
		{
			return dbobj.CreateCommandBuilder(db);
		}

		/// <summary>
		/// The caller owns both the open connection and the returned reader and has to close them;
		/// nothing is disposed here.
		/// </summary>
		public System.Data.IDataReader ExecSQL(string sql, System.Data.IDbConnection conn)
		{
			System.Data.IDbCommand cmd = CreateCommand(sql, conn);
			System.Data.IDataReader dr = null;
			try
			{
				dr = cmd.ExecuteReader();

				return dr;

			}
			catch(System.Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Uses its own connection. On success CloseDbConnection runs twice, once before returning
		/// and again in finally. ds.Tables[0] holds the first result set of the query.
		/// </summary>
		public System.Data.DataTable ExecTable(string sql)
		{
			System.Data.IDbConnection conn = CreateDbConnection();
			try
			{
			
				System.Data.Common.DbDataAdapter da = CreateDataAdapter(sql, conn);
				System.Data.DataSet ds = new System.Data.DataSet();
				da.Fill(ds);
				da = null;
				CloseDbConnection(conn);
				return ds.Tables[0];
			}
			catch(System.Exception exc)
			{
				throw exc;
			}
			finally
			{
				CloseDbConnection(conn);
			}
		}
	
		public System.Data.DataSet ExecDataSet(string sql)
		{
			System.Data.IDbConnection conn = CreateDbConnection();
			try
			{
				
				System.Data.Common.DbDataAdapter da = CreateDataAdapter(sql, conn);
				System.Data.DataSet ds = new System.Data.DataSet();
				da.Fill(ds);
				da = null;
				CloseDbConnection(conn);
				return ds;
			
			}
			catch(System.Exception exc)
			{
				throw exc;
			}
			finally
			{
				CloseDbConnection(conn);
			}
		
		}

		/// <summary>
		/// Doubles single quotes so the text can sit inside a SQL string literal, e.g. it's becomes
		/// it''s.
		/// </summary>
		public static string DbNormalize(string str)
		{
			return str.Replace("'", "''");
		}
	
		/// <summary>
		/// Returns the affected-row count from ExecuteNonQuery; the connection is closed in finally
		/// even when execution throws.
		/// </summary>
		public int ExecSQLNoRec(string strSQL)
		{
			int i=0;
			System.Data.IDbConnection conn = CreateDbConnection();
			try
			{

				System.Data.IDbCommand cmd = CreateCommand(strSQL, conn);
				i = cmd.ExecuteNonQuery();
			}
			catch(System.Exception exc)
			{
				throw exc;
			}
			finally
			{
				CloseDbConnection(conn);
			}
			return i;
		}

		public object ExecuteScalar(string sql)
		{
			object val=null;
			System.Data.IDbConnection conn = CreateDbConnection();
			try
			{
			
				System.Data.IDbCommand cmd = CreateCommand(sql, conn);
				val = cmd.ExecuteScalar();
				// A database NULL is mapped to null, so callers see null both for no rows and for
				// a NULL value.
				if (System.Convert.IsDBNull(val))
					val = null;
				
			}
			catch(System.Exception exc)
			{
				throw exc;
			}
			finally
			{
				CloseDbConnection(conn);
			}
			return val;
		}
        /// <summary>
        /// function to determine value of bool for a particular type of database
        /// </summary>
        /// <param name="val">value to be returned as bool or integer</param>
        /// <returns>value as bool if its being generated for Access and as integers if for SQL. Similarly, true is returned for Access and 1 for SQL</returns>
        public string GetTrueFalseValue(bool val)
        {
            // Chooses the form by the runtime class name of the factory: SqlDataFactory gives "1"
            // or "0", and any other factory gives bool.ToString(), which is "True" or "False".
            switch (dbobj.GetType().Name)
            {
                case "SqlDataFactory":
                     return (val ? 1 : 0).ToString();
                case "OledbDataFactory":
                    return (val).ToString();
            }
            return (val).ToString();
        }

		#endregion
	}
}
