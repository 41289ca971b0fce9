/*
 * DBHandler over OLE DB, opening one cached connection on demand and closing or releasing it after
 * each call.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace raltaVik.DBLibrary
{
    public class OLEDBHandler : DBHandler 
	{
        public OLEDBHandler(String conStrName)
        {
            strConn = conStrName;
        }

        private void Connection_Open()
        {
            // An existing connection is reused, so calls share one connection until something sets
            // objConn back to null.
            if ( objConn==null )
            {
                objConn = new OleDbConnection(strConn);
                objConn.Open();
            }
        }

        private void Connection_Close()
        {
            if ( objConn!=null )
            {
                objConn.Close();
                objConn = null;
            }
        }

        public override IDataReader ExecSQL(String sql)
		{
			Connection_Open();
			
			OleDbCommand myCmd=new OleDbCommand(sql,(OleDbConnection) objConn);
		    OleDbDataReader myDataReader=null;
					
			try
			{
				// CloseConnection makes closing the reader close its connection, so the caller
				// owns that connection from here on.
				myDataReader=myCmd.ExecuteReader(CommandBehavior.CloseConnection);
				return myDataReader;
			}
			catch(Exception e)
			{
				Connection_Close();
				throw e;
			}
			finally
			{
				// Runs on success and on failure, so the next call opens a fresh connection
				// instead of using the reader's one.
				objConn = null;
			}
        }

        public override IDataAdapter getSQLDataAdapter(String sql)
		{
            Connection_Open();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, (OleDbConnection) objConn);
			// The adapter keeps its connection object and opens it again itself when it fills or
			// updates.
			Connection_Close();
			return da;
		}
		
		public override int ExecSQLNoRec(String strSQL)
		{
			int result=0;
			try
			{
				Connection_Open();
                OleDbCommand myCmd=new OleDbCommand(strSQL,(OleDbConnection)objConn);
				result = myCmd.ExecuteNonQuery();			
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				// The connection is closed whether or not the statement succeeds.
				Connection_Close();
			}
							
			return result;
        }

        public override IDbConnection getConnection()
        {
            Connection_Open();
            // The returned connection stays cached, so a later ExecSQLNoRec or getSQLDataAdapter
            // on this handler closes it.
            return objConn;
        }
	}
}
