/*
 * Fetches the current user's MO account details from the web service and writes them into the
 * local t_modetails table. getPendingRequestResponse runs the endpoint call through a delegate,
 * blocks for up to three minutes, turns the reply into a DataSet and passes it to
 * UpdateMOAccountTable. DataSyncCallback completes a GetUserMOAccountDS call made on the moserv
 * proxy and feeds the same method. UpdateMOAccountTable either blanks the stored values or writes
 * the first returned row over the local rows in scope, and it tells the user when the number is
 * new. Both entry points catch every exception and show it in a message box.
 */
using System;
using Melbevik.SmsPress.wks20;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
    public class AsyncMOServiceUpdate
    {
        /// <summary>
        /// The constructor sets this proxy's Url; DataSyncCallback expects its IAsyncResult to come
        /// from a Begin call on this same instance.
        /// </summary>
        MOService moserv;
        DataSet AccountDS = new DataSet();

        public AsyncMOServiceUpdate()
        {
            moserv = new MOService();
            // The base URL from the registry is joined directly to the service file name, so it
            // needs a trailing slash.
            moserv.Url = (string)RegistryManager.Instance.GetStringValue("baseServiceURL", "https://sms-service.example/services/", "") + "moservice.asmx";
        }


        public void getPendingRequestResponse()
        {
            try
            {
                string errmessage = "";
                ArrayList inputData = new ArrayList();
                inputData.Add(App.Instance.User.UserName);
                inputData.Add(App.Instance.User.Password);
                // BeginInvoke on the delegate runs CallServiceEndPoint on a thread-pool thread,
                // which lets the wait below give up before the call finishes.
                AsyncWebRequest del = new AsyncWebRequest(NetworkUtil.CallServiceEndPoint);
                IAsyncResult ar = del.BeginInvoke(inputData, "GetUserMOAccountDS", RegistryManager.Instance.GetStringValue("baseURL", "https://sms-service.example/", "") + "services/ServiceEndPoint.aspx", null, null);

                // Blocks the calling thread for at most 180000 ms (three minutes); IsCompleted
                // afterwards tells a reply apart from a timeout.
                ar.AsyncWaitHandle.WaitOne(180000, false);

                if (ar.IsCompleted)
                {
                    // EndInvoke returns the endpoint's string and rethrows any exception the call
                    // raised.
                    string strResult = del.EndInvoke(ar);

                    if (strResult != "")
                    {

                        // ProcessResult reports service errors through errmessage; a non-empty
                        // message is raised as an exception so that it reaches the catch below.
                        DataSet rSet = (DataSet)NetworkUtil.ProcessResult(strResult, out errmessage);
                        if (errmessage != "")
                        {
                            throw new System.Exception(errmessage);
                        }
                        this.UpdateMOAccountTable(rSet);
                    }
                    del = null;

                }
                else
                {
                    del = null;
                    // A timeout is reported through the same catch as service errors.
                    throw new System.Exception("Timeout occured while uploading rules");
                }
            }
            catch (Exception exp)
            {

                // Every failure is shown as the full exception text and is not rethrown; this
                // includes a timeout and database errors from UpdateMOAccountTable.
                MessageBox.Show(exp.ToString());
            }
                
        }




        /// <summary>
        /// Runs on whichever thread completes the asynchronous call and applies the result the same
        /// way getPendingRequestResponse does.
        /// </summary>
        public void DataSyncCallback(IAsyncResult ar)
        {
           
            try
            {
                DataSet ResultSet = moserv.EndGetUserMOAccountDS(ar);
                this.UpdateMOAccountTable(ResultSet);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
           
        }
        private void UpdateMOAccountTable(DataSet ResultSet)
        {

            string Numbers = "";
            ArrayList listedNumbers = new ArrayList();
            IDbConnection db_connection = null;
            IDbCommand command = null;
            // A null result leaves the local table untouched.
            if (ResultSet == null)
            {
                return;
            }

            db_connection = DatabaseManager.Instance.CreateDbConnection();
            // Local rows are read before any write, so the new-number check at the end compares
            // against the previous state. With App.nw set, the read and each write are limited to
            // the current user's rows.
            string query = "select * from t_modetails";
            if (App.nw)
            {
                query += " where f_user_id = " + App.Instance.User.UserId;
            }
            System.Data.Common.DbDataAdapter da = DatabaseManager.Instance.CreateDataAdapter(query, db_connection);
            DataTable dt = new DataTable();
            da.Fill(dt);
            da.Dispose();

            command = DatabaseManager.Instance.CreateCommand();
            command.Connection = db_connection;
            command.CommandType = System.Data.CommandType.Text;
            

            // No table or no rows from the service means no MO details: existing rows get an empty
            // type, number and keyword, the description column is left as it is, and nothing is
            // inserted when the table is empty.
            if (ResultSet.Tables.Count == 0 || ResultSet.Tables[0].Rows.Count == 0)
            {
                if (dt.Rows.Count > 0)
                {
                    command.CommandText = "update t_modetails set motype = '',";
                    command.CommandText += " monumber = '',";
                    command.CommandText += " mokeyword =''";
                    if (App.nw)
                    {
                        command.CommandText += " where f_user_id = " + App.Instance.User.UserId;
                    }
                    command.ExecuteNonQuery();
                }
                command.Dispose();
                DatabaseManager.Instance.CloseDbConnection(db_connection);

                return;
            }

            // Only the first returned row is used.
            DataTable MOTable = ResultSet.Tables[0];

            // oldnumber keeps the untrimmed originator for the lookup at the end, while number is
            // trimmed for storage.
            string oldnumber = CheckNull(MOTable.Rows[0]["originator"]).ToString();
            string type = CheckNull(MOTable.Rows[0]["code"]).ToString();
            string number = CheckNull(MOTable.Rows[0]["originator"]).ToString().Trim();
            // keyword is never filled from the result, so an empty keyword is stored.
            string keyword = "";
            string description = "";
            // etxt_description may be missing from the result; if the column is absent, an empty
            // description is stored.
            if (MOTable.Columns["etxt_description"] != null)
            {
                 description = CheckNull(MOTable.Rows[0]["etxt_description"]).ToString().Trim();
            }
            string f_user_id = CheckNull(MOTable.Rows[0]["f_user_id"]).ToString().Trim();

            // Any existing local row in scope is updated, and all of them are updated if there are
            // several; an empty table gets one new row.
            if (dt.Rows.Count > 0)
            {
                command.CommandText = "update t_modetails set motype = @Type,";
                command.CommandText += " monumber = @Number,";
                command.CommandText += " mokeyword =@Keyword,";
                command.CommandText += " etxtdescription =@Description";

                if (App.nw)
                {
                    command.CommandText += " where f_user_id = @UserId";
                }
            }
            else
            {
                command.CommandText = "insert into t_modetails(motype,monumber,mokeyword,etxtdescription";

                if (App.nw)
                {
                    command.CommandText += ",f_user_id";
                }
                command.CommandText+= ") values (@Type,@Number,@Keyword,@Description";
                if (App.nw)
                {
                    command.CommandText += ",@UserId";
                }
                command.CommandText+=")";
            }

            // The parameters are added in the same order in which both statements reference them.
            AddStringParameter(command, "@Type", type);
            AddStringParameter(command, "@Number", number);
            AddStringParameter(command, "@Keyword", keyword);
            AddStringParameter(command, "@Description", description);
            if (App.nw)
            {
                AddStringParameter(command, "@UserId", f_user_id);
            }

            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Dispose();
                DatabaseManager.Instance.CloseDbConnection(db_connection);
            }
            // Uses the rows read before the write: if no earlier row held this number, it is
            // announced as new. For example, a stored monumber of '1111' and a returned originator
            // of '2222' give 'Number: 2222 '.
            if (dt.Select("monumber='" + oldnumber + "'").GetLength(0) == 0)
            {
                Numbers += "Number: " + number + " ";
                // For the SHA type a keyword label is added, carrying the empty keyword set above.
                if (type == "SHA")
                {
                    Numbers += "Keyword: " + keyword;
                }

            }

            if (Numbers.Trim() != "")
            {
                Numbers = "Foll. new number(s) were assigned to you:\n" + Numbers;
                App.Instance.UserInfo(App.Instance.SmsPressForm, Numbers);
            }
        
        }

        /// <summary>
        /// A null value becomes DBNull; empty strings are kept as text.
        /// </summary>
        private static void AddStringParameter(IDbCommand command, string paramName, string value)
        {
            command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName, System.Data.DbType.String));
            ((IDataParameter)command.Parameters[paramName]).Value = value != null ? (object)value : DBNull.Value;
        }

        /// <summary>
        /// Turns null and DBNull column values into an empty string before ToString is called.
        /// </summary>
        private string CheckNull(object o)
        {
            if (o == null || Convert.IsDBNull(o))
            {
                return "";
            }
            return o.ToString();
        }



        /// <summary>
        /// The signature matches NetworkUtil.CallServiceEndPoint, so the call can run through
        /// BeginInvoke and EndInvoke.
        /// </summary>
        private delegate string AsyncWebRequest(ArrayList arrInputData, string functionName, string url);
    }
}
