/*
 * Returns a message status's display name by filling a shared static list of MessageMTStatus
 * objects from the status table on first use, then indexing that list by the enum value.
 */
using System.Collections;
using System.Data;

namespace Melbevik.SmsPress
{
	public class MessageMTStatus
	{
        //Properties
		private string name;
		public string Name
		{
			get { return name; }
		}

        public MessageMTStatus(string name)
        {
            this.name = name;
        }
        #region Operation
        /// <summary>
        /// Shared by all callers; LoadAll fills it once with one entry per row, in the order the
        /// reader returns them.
        /// </summary>
        private static ArrayList messageMTStatusList = new ArrayList();
        /*
         I0=Invalid; 
         I1=New; 
         I2=Draft; 
         I3=Send Pending; 
         I4=Done; 
         I5=Sent Failed; 
         I6=Read;
        */
        public enum StatusType
        {
            Invalid = 0,
            New = 1,
            Draft = 2,
            SendPending = 3,
            Done = 4,
            SendFailed = 5,
            Read = 6
        }

        public static string GetName(StatusType statusType)
        {
            // An empty list triggers the load, so if the table has no rows the query runs again on
            // every call.
            if (messageMTStatusList.Count == 0)
                LoadAll();
			
            // The enum value minus one gives the list position: SendPending (3) reads index 2, the
            // third name loaded.
            MessageMTStatus status = (MessageMTStatus)messageMTStatusList[(int)statusType - 1];
            return status.Name;
        }

        private static void LoadAll()
		{
			IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand cmd = null;
			try
			{
			
			string sql = "select name from t_message_mt_status order by id";
			cmd = DatabaseManager.Instance.CreateCommand(sql, conn);
			cmd.CommandType = CommandType.Text;

			IDataReader reader = cmd.ExecuteReader();
			try
			{
				while(reader.Read())
				{
					MessageMTStatus mtStatus = new MessageMTStatus(reader.GetString(0));
					messageMTStatusList.Add(mtStatus);
				}
			}
			finally
			{
				reader.Close();
				reader.Dispose();
			}

			}
			finally
			{
				if (cmd != null)
					cmd.Dispose();
				DatabaseManager.Instance.CloseDbConnection(conn);
			}
		}
        #endregion
	}
}
