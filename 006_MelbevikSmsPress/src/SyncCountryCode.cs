/*
 * Replaces the local t_country table with the country list returned by the remote service's
 * GetCountryCode call. DoUpdate sends an empty argument list to the service endpoint and turns the
 * reply into a DataSet. It then deletes every local row and inserts one row per returned row, all
 * inside a single transaction. A failure part-way through rolls back and leaves the previous
 * contents in place.
 */
using System;
using System.Collections;
using System.Data;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
    public class SyncCountryCode
    {
        public SyncCountryCode()
        {
        }

        public void DoUpdate()
        {
            ArrayList dataToSend = new ArrayList();
            // The endpoint is the registry baseURL value, or its default when unset, with
            // services/ServiceEndPoint.aspx appended; no input values are sent for this call.
            string result = Melbevik.Common.NetworkUtil.CallServiceEndPoint(dataToSend, "GetCountryCode", RegistryManager.Instance.GetStringValue("baseURL", "https://sync.example/", "") + "services/ServiceEndPoint.aspx");
            string returnResult = result;

            string message = null;
            DataSet ResultSet = (DataSet)NetworkUtil.ProcessResult(returnResult, out message);
            // Only the first table of the reply is used. Its columns must include every name read
            // in the insert loop below, or the indexer throws and the transaction rolls back.
            DataTable dt = ResultSet.Tables[0];

            IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand command = DatabaseManager.Instance.CreateCommand();
            IDbTransaction transaction = null;
            try
            {
            command.Connection = connection;
            transaction = connection.BeginTransaction();
            command.Transaction = transaction;
            // Clearing first makes the sync a full replacement: rows missing from the reply
            // disappear locally, and rows present in both are not duplicated.
            command.CommandText = "delete from t_country";
            command.ExecuteNonQuery();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                command.CommandText = "insert into t_country (country_name,country_code,mobile_type,help_text,localcheckexpr,icheckexpr,replaceexpr) values (@COUNTRY_NAME,@COUNTRY_CODE,@MOBILE_TYPE,@HELP_TEXT,@LOCALCHECKEXPR,@ICHECKEXPR,@REPLACEEXPR)";
                // The same command is reused for every row, so its parameters are cleared on each
                // pass before all seven are added again.
                command.Parameters.Clear();

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@COUNTRY_NAME", System.Data.DbType.String, 100));
                ((IDataParameter)command.Parameters["@COUNTRY_NAME"]).Value = dr["country_name"].ToString();

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@COUNTRY_CODE", System.Data.DbType.String, 100));
                ((IDataParameter)command.Parameters["@COUNTRY_CODE"]).Value = dr["country_code"].ToString();

                // mobile_type is not taken from the reply; every inserted row gets a single space.
                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@MOBILE_TYPE", System.Data.DbType.String, 100));
                ((IDataParameter)command.Parameters["@MOBILE_TYPE"]).Value = " ";

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@HELP_TEXT", System.Data.DbType.String, 255));
                ((IDataParameter)command.Parameters["@HELP_TEXT"]).Value = dr["help_text"].ToString();

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@LOCALCHECKEXPR", System.Data.DbType.String, 255));
                ((IDataParameter)command.Parameters["@LOCALCHECKEXPR"]).Value = dr["localcheckexpr"].ToString();

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ICHECKEXPR", System.Data.DbType.String, 255));
                ((IDataParameter)command.Parameters["@ICHECKEXPR"]).Value = dr["icheckexpr"].ToString();

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@REPLACEEXPR", System.Data.DbType.String, 255));
                ((IDataParameter)command.Parameters["@REPLACEEXPR"]).Value = dr["replaceexpr"].ToString();

                command.ExecuteNonQuery();
            }
            transaction.Commit();
            }
            catch
            {
                // transaction is still null if BeginTransaction itself threw, so there is nothing
                // to roll back; rethrowing passes the original error on to the caller.
                if (transaction != null)
                    transaction.Rollback();
                throw;
            }
            finally
            {
                command.Dispose();
                DatabaseManager.Instance.CloseDbConnection(connection);
            }
        }
    }
}
