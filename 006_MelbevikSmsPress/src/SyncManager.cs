/*
 * Keeps local message rules (t_rule with child t_rule_action and t_rule_criteria rows) in step
 * with a server through a local queue table, t_transit. AddData and InsertModifiedRules turn
 * pending DataSet changes into XML payloads stored as 'tosend' rows. StartUpload sends those rows
 * to the UploadData call, and UpdateTransitTable records each per-row reply, marking the rule
 * uploaded on success. StartDownload fetches the server's rules, and UpdateRules deletes, inserts
 * or overwrites local rules to match. AddData must run while the DataSet still holds its pending
 * changes, and before InsertModifiedRules, which reads the list AddData fills.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Melbevik.SmsPress.Rules;
using Melbevik.SmsPress.DataSynch;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Collections;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
    public class SyncManager
    {
        /// <summary>
        /// Matches NetworkUtil.CallServiceEndPoint, so that call can be run through
        /// BeginInvoke/EndInvoke and awaited with a timeout.
        /// </summary>
        private delegate string AsyncWebRequest(ArrayList arrInputData, string functionName, string url);

        private DoSynch wsync = new DoSynch();
        private RetreiveRules getrule = new RetreiveRules();
        /// <summary>
        /// Opened on first use by the three-argument InsertData and kept across calls; AddData
        /// closes it at its end, and DataSyncCallback closes it in its finally.
        /// </summary>
        private IDbConnection connection = null;
        private StringBuilder data = new StringBuilder();
        /// <summary>
        /// Ids, as strings, of rules whose own row or child rows changed; filled by AddData and
        /// read by InsertModifiedRules. Each add is guarded by a Contains check, so an id appears
        /// at most once.
        /// </summary>
        public ArrayList ModifiedRulesList = new ArrayList();
        /// <summary>
        /// Ids of rules queued as new in this pass, so that their added child rows are not also
        /// counted as modifications.
        /// </summary>
        private ArrayList AddedRulesList = new ArrayList();
        /// <summary>
        /// When true, a finished upload is followed by StartDownload.
        /// </summary>
        private bool downloadRules = false;

        public SyncManager()
        {

        }
        
        public SyncManager(bool download)
        {
            downloadRules = download;
        }
        /// <summary>
        /// Walks the deleted, then modified, then added changes of the rule DataSet. Deleted rules
        /// are queued at once with only their unique id, and added rules with their full serialized
        /// row and children. Every other change just records the owning rule id in
        /// ModifiedRulesList, for InsertModifiedRules to queue later.
        /// </summary>
        public void AddData(DataSet OriginalDS)
        {
            ArrayList ruleids = new ArrayList();
            // GetChanges returns null when no row is in the requested state, hence the null
            // checks; a table may also be absent from the returned copy.
            DataSet ds = OriginalDS.GetChanges(DataRowState.Deleted);
            data = new StringBuilder();
            if (ds != null)
            {
                if (ds.Tables["t_rule"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule"].Rows.Count; i++)
                    {
                        DataRow drule = ds.Tables["t_rule"].Rows[i];
                        // Deleted rows have no Current version, so every read in this block asks
                        // for the Original one.
                        ruleids.Add(drule["id",DataRowVersion.Original].ToString());
                        data = new StringBuilder();
                        data.Append("<row>");
                        // A delete payload holds only the rule's unique id, inside a uniqueid
                        // element.
                        data.Append(string.Format("<uniqueid><![CDATA[{0}]]></uniqueid>", drule["UNIQUE_ID",DataRowVersion.Original].ToString()));
                        data.Append("</row>");
                        InsertData("t_rule", data.ToString(), "deleted", "tosend");
                    }
                }
                if (ds.Tables["t_rule_criteria"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule_criteria"].Rows.Count; i++)
                    {
                        DataRow drule = ds.Tables["t_rule_criteria"].Rows[i];
                        string sval = drule["f_rule_id",DataRowVersion.Original].ToString();
                        // A removed criterion or action counts as a change to its rule, unless the
                        // rule itself was removed in this pass. For example, deleting rule 4 with
                        // its two criteria queues one delete and leaves 4 out of the list.
                        if (!ruleids.Contains(sval) && !ModifiedRulesList.Contains(sval))
                            ModifiedRulesList.Add(sval);
                    }
                }
                if (ds.Tables["t_rule_action"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule_action"].Rows.Count; i++)
                    {
                        DataRow drule = ds.Tables["t_rule_action"].Rows[i];
                        string sval = drule["f_rule_id", DataRowVersion.Original].ToString();
                        if (!ruleids.Contains(sval) && !ModifiedRulesList.Contains(sval))
                            ModifiedRulesList.Add(sval);
                    }
                }
            }
            // Modified rule rows list their own id and modified child rows list their parent's, so
            // each rule appears once however many of its parts changed.
            ds = OriginalDS.GetChanges(DataRowState.Modified);
            if (ds != null)
            {
                if (ds.Tables["t_rule"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule"].Rows.Count; i++)
                        if (!ModifiedRulesList.Contains(ds.Tables["t_rule"].Rows[i]["id"].ToString()))
                            ModifiedRulesList.Add(ds.Tables["t_rule"].Rows[i]["id"].ToString());
                }
                if (ds.Tables["t_rule_criteria"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule_criteria"].Rows.Count; i++)
                        if (!ModifiedRulesList.Contains(ds.Tables["t_rule_criteria"].Rows[i]["f_rule_id"].ToString()))
                            ModifiedRulesList.Add(ds.Tables["t_rule_criteria"].Rows[i]["f_rule_id"].ToString());
                }
                if (ds.Tables["t_rule_action"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule_action"].Rows.Count; i++)
                        if (!ModifiedRulesList.Contains(ds.Tables["t_rule_action"].Rows[i]["f_rule_id"].ToString()))
                            ModifiedRulesList.Add(ds.Tables["t_rule_action"].Rows[i]["f_rule_id"].ToString());
                }
            }
            ds = OriginalDS.GetChanges(DataRowState.Added);
            if (ds != null)
            {
                if (ds.Tables["t_rule"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule"].Rows.Count; i++)
                    {
                        DataRow row = ds.Tables["t_rule"].Rows[i];
                        // Only rows with no Original version, meaning rows never accepted into the
                        // set, are queued as new.
                        if (!row.HasVersion(DataRowVersion.Original))
                        {
                            AddedRulesList.Add(row["id"].ToString());
                            data = new StringBuilder();
                            data.Append("<row>");
                            data.Append(SerializeRow(row));
                            // The payload nests each action row in actionrow and each criteria row
                            // in critrow, after the rule's own columns. The Rule_RuleAction and
                            // Rule_RuleCriteria relations must exist in the DataSet.
                            DataRow[] actions = row.GetChildRows(ds.Relations["Rule_RuleAction"]);
                            for (int c = 0; c < actions.Length; c++)
                            {
                                data.Append("<actionrow>");
                                data.Append(SerializeRow(actions[c]));
                                data.Append("</actionrow>");
                            }
                            DataRow[] criterias = row.GetChildRows(ds.Relations["Rule_RuleCriteria"]);
                            for (int c = 0; c < criterias.Length; c++)
                            {
                                data.Append("<critrow>");
                                data.Append(SerializeRow(criterias[c]));
                                data.Append("</critrow>");
                            }
                            data.Append("</row>");
                            InsertData("t_rule", data.ToString(), "inserted", "tosend");                         
                        }
                    }
                }
                if (ds.Tables["t_rule_criteria"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule_criteria"].Rows.Count; i++)
                    {
                        DataRow drule = ds.Tables["t_rule_criteria"].Rows[i];
                        // New child rows of an existing rule make that rule a modified one; new
                        // children of a rule added above already travel in its insert payload.
                        if ((!AddedRulesList.Contains(drule["f_rule_id"].ToString()))&&(!ModifiedRulesList.Contains(drule["f_rule_id"].ToString())))
                            ModifiedRulesList.Add(drule["f_rule_id"].ToString());
                    }
                }
                if (ds.Tables["t_rule_action"] != null)
                {
                    for (int i = 0; i < ds.Tables["t_rule_action"].Rows.Count; i++)
                    {
                        DataRow drule = ds.Tables["t_rule_action"].Rows[i];
                        if ((!AddedRulesList.Contains(drule["f_rule_id"].ToString())) && (!ModifiedRulesList.Contains(drule["f_rule_id"].ToString())))
                            ModifiedRulesList.Add(drule["f_rule_id"].ToString());
                    }
                }
            }

            // Closes the shared connection that the InsertData calls above may have opened. The
            // field is not reset, so a later InsertData reuses the same connection object.
            if (connection != null && connection.State == ConnectionState.Open)
                DatabaseManager.Instance.CloseDbConnection(connection);
        }
        /// <summary>
        /// Queues one rule, with its actions and criteria, as an 'inserted' transit row, using the
        /// same payload layout as AddData's added rules. Any shared connection it opens is not
        /// closed here.
        /// </summary>
        public void InsertRuleCopyInTransitTable(DataRow dr, DataSet RulesDS)
        {
            data = new StringBuilder();
            data.Append("<row>");
            data.Append(SerializeRow(dr));
            DataRow[] actions = dr.GetChildRows(RulesDS.Relations["Rule_RuleAction"]);
            for (int c = 0; c < actions.Length; c++)
            {
                data.Append("<actionrow>");
                data.Append(SerializeRow(actions[c]));
                data.Append("</actionrow>");
            }
            DataRow[] criterias = dr.GetChildRows(RulesDS.Relations["Rule_RuleCriteria"]);
            for (int c = 0; c < criterias.Length; c++)
            {
                data.Append("<critrow>");
                data.Append(SerializeRow(criterias[c]));
                data.Append("</critrow>");
            }
            data.Append("</row>");
            InsertData("t_rule", data.ToString(), "inserted", "tosend");   
        }
        /// <summary>
        /// Writes one t_transit row on the shared connection field, creating it on the first call.
        /// The payload goes in as a string parameter sized 2000, while the other three fields use
        /// 25-character parameters that store NULL when blank.
        /// </summary>
        private void InsertData(string tbl_name, string data,string action,string status)
        {
            if (connection == null)
                connection = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand command = DatabaseManager.Instance.CreateCommand();
            command.Connection = connection;
            string sqltext = "insert into t_transit(table_name, data_value, action_value, status_value) values(@tblname,@data,@action,@status)";
            command.CommandText = sqltext;
            command.CommandType = CommandType.Text;
            AddTextFieldParamToCommand(command, "@tblname", tbl_name);
            command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@data", DbType.String, 2000));
            ((IDataParameter)command.Parameters["@data"]).Value = data;
            AddTextFieldParamToCommand(command, "@action", action);
            AddTextFieldParamToCommand(command, "@status", status);
            command.ExecuteNonQuery();
        }
        /// <summary>
        /// Adds a string parameter sized 25. A null, empty or all-whitespace value is stored as
        /// DBNull, so '  ' becomes NULL while 'tosend' is kept as given.
        /// </summary>
        private void AddTextFieldParamToCommand(IDbCommand command, string paramName, string textField)
        {
            command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName, DbType.String, 25));
            if (textField != null && textField.Trim().Length > 0)
                ((IDataParameter)command.Parameters[paramName]).Value = textField;
            else
                ((IDataParameter)command.Parameters[paramName]).Value = DBNull.Value;
        }
        /// <summary>
        /// Writes one element per column, in column order, named after the column and holding the
        /// value's ToString() inside CDATA. A rule_name column holding Spam gives
        /// &lt;rule_name&gt;&lt;![CDATA[Spam]]&gt;&lt;/rule_name&gt;, and a DBNull value gives an
        /// empty CDATA section.
        /// </summary>
        private string SerializeRow(DataRow dr)
        {
            StringBuilder strRow = new StringBuilder();
            for (int i = 0; i < dr.Table.Columns.Count; i++)
                strRow.Append("<" + dr.Table.Columns[i].ColumnName + "><![CDATA[" + dr[i].ToString() + "]]></" + dr.Table.Columns[i].ColumnName + ">");
            return strRow.ToString();
        }

        /// <summary>
        /// Sends every queued 'tosend' transit row, lowest transit_id first, in one UploadData call
        /// along with the current user's name and password, then applies the per-row results.
        /// Errors are shown in a message box rather than thrown. When downloadRules is set, the
        /// download still runs after a failed upload or when nothing is queued.
        /// </summary>
        public void StartUpload()
        {
            IDbConnection DataDB=null;
            try
            {
                // The pattern has no wildcard, so it acts as an equality test on the status.
                string sqltext = "select * from t_transit where status_value like 'tosend' order by transit_id";
                DataDB=DatabaseManager.Instance.CreateDbConnection();
                DbDataAdapter da=DatabaseManager.Instance.CreateDataAdapter(sqltext,DataDB);
                DataSet ds = new DataSet();
                da.Fill(ds);
                da.Dispose();
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    try
                    {
                        string msg = "";
                        ArrayList arrInputData = new ArrayList();                        
                        // The argument list order is the transit DataSet, then the user name, then
                        // the password.
                        arrInputData.Add(ds);
                        arrInputData.Add(App.Instance.User.UserName);
                        arrInputData.Add(App.Instance.User.Password);
                        AsyncWebRequest webrequest = new AsyncWebRequest(NetworkUtil.CallServiceEndPoint);
                        IAsyncResult asyncres = webrequest.BeginInvoke(arrInputData, "UploadData", RegistryManager.Instance.GetStringValue("baseURL", "https://sync.example/", "") + @"services/ServiceEndPoint.aspx", null, null);
                        // Blocks the calling thread for up to 180000 ms, three minutes. If the
                        // call has not completed by then, it is treated as a timeout and EndInvoke
                        // is not called.
                        asyncres.AsyncWaitHandle.WaitOne(180000, false);
                        if (asyncres.IsCompleted)
                        {
                            string result = webrequest.EndInvoke(asyncres);
                            // An empty reply means nothing is applied: the transit rows keep
                            // status 'tosend' and are sent again on the next upload.
                            if (result != "")
                            {                
                                DataSet ResultSet = (DataSet)NetworkUtil.ProcessResult(result, out msg);

                                // ProcessResult reports a server-side error through msg, and any
                                // non-empty text aborts before the transit table is touched.
                                if (msg != "")
                                    throw new Exception(msg);

                                UpdateTransitTable(ResultSet);
                            }                            

                            webrequest = null;
                        }
                        else
                        {
                            webrequest=null;
                            throw new Exception("Timeout occured while uploading rules");
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error while synching rules:\n" + ex.ToString());
                    }
                }
                if (downloadRules)
                    StartDownload();
                
            }
            catch (Exception ex1)
            {
                MessageBox.Show("Error while synching rules:\n" + ex1.ToString());
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(DataDB);
            }
        }
        /// <summary>
        /// Completion handler for an asynchronous UploadData on the DoSynch proxy. It applies
        /// results the same way StartUpload does, optionally downloads, and shows any error. It
        /// always closes the shared connection field, including when the result is null.
        /// </summary>
        public void DataSyncCallback(IAsyncResult ar)
        {
            try
            {
                DataSet ResultSet = wsync.EndUploadData(ar);
                if (ResultSet == null)                
                    return;
                
                
                UpdateTransitTable(ResultSet);

                if (downloadRules)
                    StartDownload();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while synching rules:\n" + ex.ToString());
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(connection);
            }
        }
        /// <summary>
        /// Applies the server's per-row replies: each result row carries the transit_id in IDCOL
        /// and a status text in message. Text containing 'System.' skips the update, so that
        /// transit row stays 'tosend' and is retried on the next upload. Any other text becomes the
        /// row's status, and 'Success' also marks the rule uploaded.
        /// </summary>
        private void UpdateTransitTable(DataSet ResultSet)
        {
            IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
            try
            {
            DataTable result = ResultSet.Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                IDbCommand command = DatabaseManager.Instance.CreateCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                if (result.Rows[i]["message"].ToString().IndexOf("System.") == -1)
                {
                    // IDCOL is parsed as an int before it is placed in the SQL, so a non-numeric
                    // value throws here instead of reaching the database.
                    string sqltext = "update t_transit set status_value=@status where transit_id=" + Convert.ToInt32(result.Rows[i]["IDCOL"].ToString());
                    command.CommandText = sqltext;
                    AddParameter(command, "@status", DbType.String, result.Rows[i]["message"].ToString());
                    command.ExecuteNonQuery();
                }
                command.Dispose();
                // Only the exact text Success triggers the rule update; other non-exception
                // messages are just stored as the status.
                if (result.Rows[i]["message"].ToString() == "Success")
                    UpdateRuleStatus(result.Rows[i]["IDCOL"].ToString());
            }
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(connection);
            }
        }
        /// <summary>
        /// Reads the queued XML payload of one transit row and finds the first unique_id element
        /// anywhere in it. It then sets uploaded_to_server='Uploaded' on the local rule with that
        /// id. UpdateRules later treats Uploaded rules missing from the server as deleted there.
        /// </summary>
        private void UpdateRuleStatus(string idcol)
        {
            IDbConnection connection = null;
            
            try
            {
                connection = DatabaseManager.Instance.CreateDbConnection();
                IDbCommand command = DatabaseManager.Instance.CreateCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                command.CommandText = "select data_value from t_transit where transit_id=" + Convert.ToInt32(idcol);
                string data = command.ExecuteScalar().ToString();
                command.Dispose();
                XmlDocument doc = new XmlDocument();
                // With no resolver, external references in the payload are not fetched while
                // loading.
                doc.XmlResolver = null;
                doc.LoadXml(data);
                XmlNode node = doc.SelectSingleNode("//unique_id");
                // Delete payloads use uniqueid, not unique_id, so they end here without changing
                // t_rule.
                if (node == null)
                {
                    DatabaseManager.Instance.CloseDbConnection(connection);
                    return;
                }
                string uniqueid = node.InnerText;

                command = DatabaseManager.Instance.CreateCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                command.CommandText = "update t_rule set uploaded_to_server='Uploaded' where unique_id=@unique_id";
                AddParameter(command, "@unique_id", DbType.String, uniqueid);
                command.ExecuteNonQuery();
                command.Dispose();
                
            
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(connection);
            }
        }
        /// <summary>
        /// Queues one 'modified' transit row per rule listed in ModifiedRulesList, serialized with
        /// its actions and criteria from RuleSet. It writes on the caller's connection rather than
        /// the shared field.
        /// </summary>
        public void InsertModifiedRules(DataSet RuleSet, IDbConnection connection)
        {
            string selectval = "";
            for (int i = 0; i < ModifiedRulesList.Count; i++)
            {
                if (selectval != "")
                    selectval += ",";
                // Ids are joined with commas to build a DataTable.Select IN filter: a list holding
                // 3 and 12 gives "id in (3,12)".
                selectval+= ModifiedRulesList[i].ToString();
                
            }
            // Nothing is queued when no rule id was recorded.
            if (selectval == "")
                return;
            // Listed ids that no longer exist in RuleSet match no row and are skipped.
            DataRow[] drs = RuleSet.Tables["t_rule"].Select("id in (" + selectval + ")");
            foreach (DataRow dr in drs)
            {
                data = new StringBuilder();
                data.Append("<row>");
                data.Append(SerializeRow(dr));
                DataRow[] actions=dr.GetChildRows(RuleSet.Relations["Rule_RuleAction"]);
                for (int c = 0; c < actions.Length; c++)
                {
                    data.Append("<actionrow>");
                    data.Append(SerializeRow(actions[c]));
                    data.Append("</actionrow>");
                }
                DataRow[] criterias = dr.GetChildRows(RuleSet.Relations["Rule_RuleCriteria"]);
                for (int c = 0; c < criterias.Length; c++)
                {
                    data.Append("<critrow>");
                    data.Append(SerializeRow(criterias[c]));
                    data.Append("</critrow>");
                }
                data.Append("</row>");
                InsertData("t_rule", data.ToString(), "modified", "tosend",connection);
            }            
        }
        /// <summary>
        /// Same insert as the three-argument overload, but on a connection the caller owns. The
        /// command is disposed here, and the connection is neither opened nor closed.
        /// </summary>
        private void InsertData(string tbl_name, string data, string action, string status,IDbConnection connection)
        {            
            IDbCommand command = DatabaseManager.Instance.CreateCommand();
            command.Connection = connection;
            string sqltext = "insert into t_transit(table_name, data_value, action_value, status_value) values(@tblname,@data,@action,@status)";
            command.CommandText = sqltext;
            command.CommandType = CommandType.Text;
            AddTextFieldParamToCommand(command, "@tblname", tbl_name);
            command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@data", DbType.String, 2000));
            ((IDataParameter)command.Parameters["@data"]).Value = data;
            AddTextFieldParamToCommand(command, "@action", action);
            AddTextFieldParamToCommand(command, "@status", status);
            command.ExecuteNonQuery();
            command.Dispose();

        }
        
        /// <summary>
        /// Asks the service's GetRuleDataSet for the current user's rules and waits up to the same
        /// three minutes as StartUpload. The reply goes to UpdateRuleTable, and errors and timeouts
        /// are shown in a message box rather than thrown.
        /// </summary>
        public void StartDownload()
        {
            try
            {
                string msg = "";

                ArrayList arrInputData = new ArrayList();               
                arrInputData.Add(App.Instance.User.UserName);
                arrInputData.Add(App.Instance.User.Password);
                AsyncWebRequest webrequest = new AsyncWebRequest(NetworkUtil.CallServiceEndPoint);
                IAsyncResult asyncres = webrequest.BeginInvoke(arrInputData, "GetRuleDataSet", RegistryManager.Instance.GetStringValue("baseURL", "https://sync.example/", "") + @"services/ServiceEndPoint.aspx", null, null);
                asyncres.AsyncWaitHandle.WaitOne(180000, false);
                if (asyncres.IsCompleted)
                {
                    string result = webrequest.EndInvoke(asyncres);
                    if (result != "")
                    {                        
                        DataSet ResultSet = (DataSet)NetworkUtil.ProcessResult(result, out msg);
                        if (msg != "")
                            throw new Exception(msg);
                        UpdateRuleTable(ResultSet);                        
                    }                    
                    webrequest=null;
                }
                else
                {
                    webrequest=null;
                    throw new Exception("Timeout occured while uploading rules");
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while synching rules:\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted literal of a DataTable.Select
        /// filter: it's becomes it''s.
        /// </summary>
        private string Normalize(string s)
        {
            return s.Replace("'","''");
        }

        /// <summary>
        /// The parameter is created by the command itself, so it is of that provider's type; no
        /// size is set.
        /// </summary>
        private void AddParameter(IDbCommand command, string paramName, DbType type, object value)
        {
            IDbDataParameter param = command.CreateParameter();
            param.ParameterName = paramName;
            param.DbType = type;
            param.Value = value;
            command.Parameters.Add(param);
        }

        /// <summary>
        /// Completion handler for an asynchronous rule download on the RetreiveRules proxy, passing
        /// the result to UpdateRuleTable.
        /// </summary>
        private void RuleDataSyncCallback(IAsyncResult ar)
        {
            try
            {
                DataSet ResultSet = getrule.EndGetRuleDataSet(ar);
                UpdateRuleTable(ResultSet);
            }
            catch (Exception ex)
            {
                ;
            }
        }
        /// <summary>
        /// Ignores a null or table-less reply. Otherwise it merges the reply into the local rules
        /// and notifies the user only when at least one rule was deleted, inserted or overwritten.
        /// </summary>
        private void UpdateRuleTable(DataSet ResultSet)
        {
            if (ResultSet == null)            
                return;            
            if (ResultSet.Tables.Count <= 0)           
                return;            

            bool rulechanged=false;
            UpdateRules(ResultSet, ref rulechanged);


            if (rulechanged)
            {
                string msg = "Your message rules have been synchronized with what we have on the server.\nTo see the new rules open the Message Rules dialog.";
                App.Instance.UserInfo(App.Instance.SmsPressForm, msg);
            }

        }
        /// <summary>
        /// Makes three passes: delete local rules the server no longer has, insert remote rules
        /// unknown locally, then overwrite the rest from the server. A local rule counts as deleted
        /// on the server only if it is marked Uploaded, so rules never confirmed by an upload are
        /// kept. Rules are matched by unique_id, not by the local integer id.
        /// </summary>
        private void UpdateRules(DataSet ResultSet,ref bool rulechanged)
        {
            string sqltext = "";

            DataTable remoterules = ResultSet.Tables["t_rule"];

            IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
            try
            {
            IDbCommand command = DatabaseManager.Instance.CreateCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;
            command.CommandText = "select * from t_rule";
            DbDataAdapter adapter = DatabaseManager.Instance.CreateDataAdapter(command.CommandText, connection);
            DataTable dtLocalRules = new DataTable();
            // The local snapshot is taken once. Rows deleted in the first pass stay in it, so they
            // still count toward Max(id) below.
            adapter.Fill(dtLocalRules);
            adapter.Dispose();

            for (int i = 0; i < dtLocalRules.Rows.Count; i++)
            {
                // With App.nw set, a rule is also kept unless the server returns more than one
                // rule for its f_user_id, with a null or empty f_user_id counting as 0. For
                // example, an Uploaded rule of user 5 is kept when the reply holds only one user-5
                // rule.
                if (App.nw==true)
                {
                    int temp=0;
                    if (dtLocalRules.Rows[i]["f_user_id"] != System.DBNull.Value)
                    {
                        string temp2=dtLocalRules.Rows[i]["f_user_id"].ToString();
                        if (temp2!=null&&temp2!=string.Empty)
                            temp = Helper.ConvertToInt(dtLocalRules.Rows[i]["f_user_id"]);
                    }
                    if (remoterules.Select("f_user_id="+temp).GetLength(0) > 1 && 
                            remoterules.Select("unique_id='" + Normalize(dtLocalRules.Rows[i]["unique_id"].ToString()) + "'").GetLength(0) == 0 &&
                            dtLocalRules.Rows[i]["uploaded_to_server"].ToString()=="Uploaded")
                            {
                                //remove the rule as it has already been deleted from the server table
                                command.CommandText = "delete from t_rule where id=" + dtLocalRules.Rows[i]["id"].ToString();
                                // Children are removed by f_rule_id, so no actions or criteria
                                // remain for the deleted id.
                                command.ExecuteNonQuery();
                                command.CommandText = "delete from t_rule_action where f_rule_id=" + dtLocalRules.Rows[i]["id"].ToString();
                                command.ExecuteNonQuery();
                                command.CommandText = "delete from t_rule_criteria where f_rule_id=" + dtLocalRules.Rows[i]["id"].ToString();
                                command.ExecuteNonQuery();

                                rulechanged = true;
                            }
                }
                else
                {
                    if ((remoterules.Select("unique_id='" + Normalize(dtLocalRules.Rows[i]["unique_id"].ToString()) + "'").GetLength(0) == 0) &&
                        (dtLocalRules.Rows[i]["uploaded_to_server"].ToString() == "Uploaded"))
                    {
                        //remove the rule as it has already been deleted from the server table
                        command.CommandText = "delete from t_rule where id=" + dtLocalRules.Rows[i]["id"].ToString();
                        // The same three deletes as the App.nw branch, here applied to any
                        // Uploaded rule whose unique_id the server did not return.
                        command.ExecuteNonQuery();
                        command.CommandText = "delete from t_rule_action where f_rule_id=" + dtLocalRules.Rows[i]["id"].ToString();
                        command.ExecuteNonQuery();
                        command.CommandText = "delete from t_rule_criteria where f_rule_id=" + dtLocalRules.Rows[i]["id"].ToString();
                        command.ExecuteNonQuery();

                        rulechanged = true;
                    }
                }
            }
            
            ArrayList rowindex = new ArrayList();

            // New rules get ids above the current local maximum. With an empty table, Compute
            // yields DBNull and numbering starts at 1; with a maximum of 7, two new remote rules
            // become 8 and 9.
            object oMax = dtLocalRules.Compute("Max(id)", "");
            if (oMax == null || oMax == System.Convert.DBNull)
                oMax = 0;

            for (int i = 0; i < remoterules.Rows.Count; i++)
            {
                // A remote rule with no local row of the same unique_id is inserted as enabled and
                // Uploaded, and is assigned to the signed-in user whatever user the server row
                // names.
                if (dtLocalRules.Select("unique_id='" + Normalize(remoterules.Rows[i]["unique_id"].ToString()) + "'").GetLength(0) == 0)
                {
                    oMax=((int)oMax)+1;
                    sqltext = "insert into t_rule(id,rule_name,global_condition,enabled,uploaded_to_server,unique_id, f_user_id) values(";
                    sqltext = sqltext + oMax.ToString() + ",";
                    sqltext = sqltext + "@rule_name,";
                    sqltext = sqltext + "@global_condition,";
                    sqltext = sqltext + DatabaseManager.Instance.GetTrueFalseValue(true) + ",";
                    sqltext += "'Uploaded',";
                    sqltext = sqltext + "@unique_id,";
                    sqltext = sqltext + "@f_user_id)";
                    command.CommandText = sqltext;
                    command.Parameters.Clear();
                    AddParameter(command, "@rule_name", DbType.String, remoterules.Rows[i]["rule_name"].ToString());
                    AddParameter(command, "@global_condition", DbType.String, remoterules.Rows[i]["global_condition"].ToString());
                    AddParameter(command, "@unique_id", DbType.String, remoterules.Rows[i]["unique_id"].ToString());
                    AddParameter(command, "@f_user_id", DbType.String, App.Instance.User.UserId.ToString());
                    command.ExecuteNonQuery();
                    command.Parameters.Clear();
                    InsertRuleCriteria(command, (int)oMax, remoterules.Rows[i].GetChildRows(ResultSet.Relations["Rule_RuleCriteria"]));
                    InsertRuleActions(command, (int)oMax, remoterules.Rows[i].GetChildRows(ResultSet.Relations["Rule_RuleAction"]));
                    // Inserted rows are collected and removed after the loop, since removing them
                    // inside it would shift the indexes. This leaves only already-known rules for
                    // the update pass.
                    rowindex.Add(remoterules.Rows[i]);
                    rulechanged = true;
                }
            }
            for (int i = 0; i < rowindex.Count; i++)
            {
                remoterules.Rows.Remove((DataRow)rowindex[i]);
            }
            // Each remaining remote rule overwrites the local one with the same unique_id, forcing
            // enabled to true and taking f_user_id from the server row. Its criteria and actions
            // are then replaced wholesale by the server's.
            for (int i = 0; i < remoterules.Rows.Count; i++)
            {
                sqltext = "update t_rule set ";
                sqltext = sqltext + "rule_name=@rule_name,";
                sqltext = sqltext + "global_condition=@global_condition,";
                sqltext = sqltext + "enabled=" + DatabaseManager.Instance.GetTrueFalseValue(true)+ ",";
                sqltext += "uploaded_to_server='Uploaded', ";
                sqltext = sqltext + "f_user_id=@f_user_id";
                sqltext = sqltext + " where unique_id=@unique_id";
                command.CommandText = sqltext;
                command.Parameters.Clear();
                AddParameter(command, "@rule_name", DbType.String, remoterules.Rows[i]["rule_name"].ToString());
                AddParameter(command, "@global_condition", DbType.String, remoterules.Rows[i]["global_condition"].ToString());
                AddParameter(command, "@f_user_id", DbType.String, remoterules.Rows[i]["F_USER_ID"].ToString());
                AddParameter(command, "@unique_id", DbType.String, remoterules.Rows[i]["unique_id"].ToString());
                command.ExecuteNonQuery();

                sqltext = "select id from t_rule where unique_id=@unique_id";
                command.CommandText = sqltext;
                command.Parameters.Clear();
                AddParameter(command, "@unique_id", DbType.String, remoterules.Rows[i]["unique_id"].ToString());
                // The local id is read back because child rows reference the rule by id, not by
                // unique_id.
                Object ob=command.ExecuteScalar();
                command.Parameters.Clear();

                command.CommandText = "delete from t_rule_criteria where f_rule_id=" + ob.ToString();
                command.ExecuteNonQuery();
                command.CommandText = "delete from t_rule_action where f_rule_id=" + ob.ToString();
                command.ExecuteNonQuery();

                // The unboxing cast (int)ob requires the id to come back as a 32-bit integer.
                InsertRuleCriteria(command, (int)ob, remoterules.Rows[i].GetChildRows(ResultSet.Relations["Rule_RuleCriteria"]));
                InsertRuleActions(command, (int)ob, remoterules.Rows[i].GetChildRows(ResultSet.Relations["Rule_RuleAction"]));

            }
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(connection);
            }

        }
        /// <summary>
        /// Inserts one t_rule_criteria row per remote criteria row under the given local rule id.
        /// f_criteria_id is parsed as an int and negate_criteria goes through Convert.ToInt16 (true
        /// becomes 1, false 0) before both are written into the SQL. The shared command's
        /// parameters are cleared before and after each row.
        /// </summary>
        private void InsertRuleCriteria(IDbCommand cmd, int ruleid, DataRow[] RuleCrit)
        {
            string sqltext = "";
            for (int j = 0; j < RuleCrit.Length; j++)
            {
                sqltext = "insert into t_rule_criteria(f_rule_id,f_criteria_id,text_to_match,logic,negate_criteria) values(";
                sqltext = sqltext + ruleid + ",";
                sqltext = sqltext + Convert.ToInt32(RuleCrit[j]["f_criteria_id"].ToString()) + ",";
                sqltext = sqltext + "@text_to_match,";
                sqltext = sqltext + "@logic,";
                sqltext = sqltext + Convert.ToInt16(RuleCrit[j]["negate_criteria"]) + ")";
                cmd.CommandText = sqltext;
                cmd.Parameters.Clear();
                AddParameter(cmd, "@text_to_match", DbType.String, RuleCrit[j]["text_to_match"].ToString());
                AddParameter(cmd, "@logic", DbType.String, RuleCrit[j]["logic"].ToString());
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
            }
        }
        /// <summary>
        /// Follows the same pattern for actions: f_action_id is parsed as an int and written into
        /// the SQL, while action_text is passed as a parameter, with one insert per remote action
        /// row.
        /// </summary>
        private void InsertRuleActions(IDbCommand cmd, int ruleid, DataRow[] RuleAction)
        {
            string sqltext = "";
            for (int j = 0; j < RuleAction.Length; j++)
            {
                sqltext = "insert into t_rule_action(f_rule_id,f_action_id,action_text) values(";
                sqltext = sqltext + ruleid + ",";
                sqltext = sqltext + Convert.ToInt32(RuleAction[j]["f_action_id"].ToString()) + ",";
                sqltext = sqltext + "@action_text)";
                cmd.CommandText = sqltext;
                cmd.Parameters.Clear();
                AddParameter(cmd, "@action_text", DbType.String, RuleAction[j]["action_text"].ToString());
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
            }
        }
    }

    
        

}
