/*
 * Opens a connection and a reader for a query and keeps both in fields so ReleaseObject can close
 * them later; each instance tracks one reader at a time.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient; 

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for IDataReaderManager.
	/// </summary>
	public class IDataReaderManager
	{
		
		private IDbConnection ObjConn;
		private IDataReader ObjReader;


		public IDataReaderManager()
		{
		
		}

		public IDataReader GetObject(string sql){

			try{
				ObjConn=DatabaseManager.Instance.CreateDbConnection();
				ObjReader=DatabaseManager.Instance.ExecSQL(sql, ObjConn);
				return (IDataReader)ObjReader;
			}catch(Exception e){
				// On failure, ReleaseObject closes the connection before the exception is
				// rethrown.
				ReleaseObject();
				throw (e);
			}

	
		}

		public void ReleaseObject(){
		
			if(ObjReader!=null){
				ObjReader.Close();
				ObjReader.Dispose();
			}
			DatabaseManager.Instance.CloseDbConnection(ObjConn);
			
		}


	}
}
