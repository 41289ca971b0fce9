/*
 * Implements a named lock stored in rows of table t_mutex, active only while App.nw is true. When
 * it is false, acquiring always succeeds, freeing does nothing and GetMutexValue reports the lock
 * as not held. A caller takes the lock with GetMutexDBTMutexWithModalMessage and releases it with
 * FreeMutex, passing the same name and key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Timers;
using Melbevik.SmsPress.Forms;

namespace Melbevik.SmsPress
{
	public class LibManageNWInternetOperation
	{
		public LibManageNWInternetOperation()
		{
		}
		/// <summary>
		/// Acquires with one conditional UPDATE. It returns true when any row changed and false
		/// otherwise, including when no row with this name exists. With timeout_interval 300, stamp
		/// becomes now plus 300 seconds, so another key can take the lock once those 5 minutes
		/// pass. With 0, stamp and message keep their old values.
		/// </summary>
		public static bool GetMutexDBTMutexWithModalMessage(DatabaseManager dbManager, string mutexName, string mutexKey, bool showmodalmessage,string writemessage, int timeout_interval)
		{
			if(App.nw)
			{
				string query = "";
				if(timeout_interval > 0)
				{
					query = "update t_mutex set mutex=1, mutexname='" + mutexName.Replace("'", "''") + "',mutexkey='" + mutexKey.Replace("'", "''") + "',message='" + writemessage.Replace("'", "''") + "',stamp=DateAdd(s," + timeout_interval + ",getdate())";
				}
				else
				{
					query = "update t_mutex set mutex=1, mutexname='" + mutexName.Replace("'", "''") + "',mutexkey='" + mutexKey.Replace("'", "''") + "'";
				}

				// The lock can be taken if it is free, if it is already held under the same key
				// (so re-acquiring succeeds), or if its stamp has passed.
				query = query + " where mutexname='" + mutexName.Replace("'", "''") + "' and (mutex=0 or (mutex=1 and mutexkey='" + mutexKey.Replace("'", "''") + "') or (mutex=1 and stamp < getdate()))";
				
				int sqlRetVal = DatabaseManager.Instance.ExecSQLNoRec(query);
				if ( sqlRetVal == 0 )
				{
					if(showmodalmessage)
					{
						// Shows the message stored by the current holder in the busy dialog. NULL
						// or DBNull becomes an empty string.
						query = "select message from t_mutex where mutexname='" + mutexName.Replace("'", "''") + "'";
						object readmessage = DatabaseManager.Instance.ExecuteScalar(query);
						if(Convert.IsDBNull(readmessage) || readmessage == null)
							readmessage = "";
						using (OperationBusyDialog dlg = new OperationBusyDialog(mutexName, readmessage.ToString()))
						{
							dlg.ShowDialog();
						}
					}
					// The caller gets false whether or not the dialog was shown.
					return false;
				}
				else
				{
					return true;
				}
			}
			else
				return true;
		}		

		public static void FreeMutex(DatabaseManager dbManager, string mutexName, string mutexKey)
		{
			if(App.nw)
			{
				// Releases only when the key matches, so a caller cannot free a lock held under
				// another key. Stamp is left unchanged.
				string query = "Update t_mutex set mutex=0, mutexkey=NULL,message=NULL where mutexname='" + mutexName.Replace("'", "''") + "' and mutexkey='" + mutexKey.Replace("'", "''") + "'";
				DatabaseManager.Instance.ExecSQLNoRec ( query );
			}
		}

		/// <summary>
		/// Returns true when the mutex flag is set and datediff(s, stamp, now) is below
		/// timeout_interval. Acquisition puts stamp in the future, so 100 seconds into a 300-second
		/// lock interval is -200, and the result is true. Zero or several matching rows give false.
		/// </summary>
		public static bool GetMutexValue(string mutexName, int timeout_interval)
		{
			if(!App.nw)
				return false;
			bool mutexvalue;
			int interval;
			bool retvalue = false;
			DatabaseManager dbManager = DatabaseManager.Instance;
			System.Data.IDbConnection dbConnection = dbManager.CreateDbConnection();
			int timeout_interval_ = timeout_interval;
			
			try
			{
				System.Data.IDbCommand dbCommand = dbManager.CreateCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandText = 
					string.Format ( "select mutex,message,datediff(s,stamp,getdate()) as interval from t_mutex where mutexname='{0}'", 
						mutexName.Replace("'", "''") );
			
				DataTable resultTable = new System.Data.DataTable();
				System.Data.Common.DbDataAdapter dbAdapter = dbManager.CreateDataAdapter(dbCommand);
				dbAdapter.Fill ( resultTable );
				dbAdapter.Dispose();
			
				if ( resultTable.Rows.Count == 1)
				{
					mutexvalue = System.Convert.ToBoolean ( resultTable.Rows[0]["mutex"] );
					string message = System.Convert.ToString ( resultTable.Rows[0]["message"] );
					interval = System.Convert.ToInt32 ( resultTable.Rows[0]["interval"] );
					//If the mutex is locked within the timeout interval then don't allow the operation
					if(mutexvalue == true && interval < timeout_interval_)
					{
						retvalue = true;
					}
					else
					{
						retvalue = false;
					}
				}
				else
				{
					retvalue = false;
				}
				
				
			}
			catch (Exception exc)
			{
				throw exc;
			}
			finally
			{
				// The connection is closed whether the query succeeds or throws.
				dbManager.CloseDbConnection(dbConnection);
			}
			return retvalue;
		}
	}
}
