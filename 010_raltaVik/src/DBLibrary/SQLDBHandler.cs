 /*
  * DBHandler over SQL Server, with the same open-on-demand connection handling as the OLE DB
  * handler.
  */
 using System;
using System.Data;
using System.Data.SqlClient;

namespace raltaVik.DBLibrary
{
    public class SQLDBHandler : DBHandler
	{
        public SQLDBHandler(String conStrName)
		{
			strConn = conStrName;
        }

        private void Connection_Open()
        {
            if ( objConn == null )
            {
                objConn = new SqlConnection(strConn);
                objConn.Open();
			}
		}

        private void Connection_Close()
        {
            if ( objConn != null )
            {
                objConn.Close();

                objConn = null;
            }
		}

        public override IDataReader ExecSQL(String sql)
		{
			Connection_Open();
            SqlCommand myCmd = new SqlCommand(sql, (SqlConnection) objConn);
            SqlDataReader myDataReader = null;
					
			try
			{
				myDataReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				// Dropped only on success, handing the connection to the reader; if ExecuteReader
				// throws, the open connection stays cached for the next call.
				objConn = null;
				return myDataReader;
			}
			catch(Exception e)
			{
				throw e;
			}
        }

        public override IDataAdapter getSQLDataAdapter(String sql)
		{
			Connection_Open();
            SqlDataAdapter da = new SqlDataAdapter(sql, (SqlConnection) objConn);
			// Closed right away; the adapter opens its stored connection again when it is used.
			Connection_Close();
			return da;
		}
		
		public override int ExecSQLNoRec(String strSQL)
		{
			int result=0;
			try
			{
				Connection_Open();
                SqlCommand myCmd=new SqlCommand(strSQL,(SqlConnection) objConn);
				result = myCmd.ExecuteNonQuery();			
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				// Closing here means every ExecSQLNoRec call opens a new connection.
				Connection_Close();
			}
							
			return result;
        }

        public override IDbConnection getConnection()
        {
            Connection_Open();
            // The caller shares this cached connection, so later calls on this handler may close
            // it.
            return objConn;
        }
     }
}
