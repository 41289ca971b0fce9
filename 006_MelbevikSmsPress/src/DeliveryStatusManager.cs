/*
 * Pulls delivery-status updates from a remote service endpoint, copies them into the local message
 * and delivery-status tables, and then refreshes the per-status counts shown in the folder tree.
 * StoreDeliveryStatus sends the latest stored status time with the user's credentials and expects
 * a DataSet of three tables back: transactions, per-status phone-number lists linked to each
 * transaction by its row index, and one new status time. UpdateStatusDetails applies the first two
 * tables, UpdateStatusTime stores the third, and RefreshStatusCount relabels the tree nodes.
 * App.nw switches every query between per-user filtering and one SQL dialect, and the plain form
 * and another dialect. Tree changes are passed to the UI thread through BeginInvoke.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Text.RegularExpressions;
using System.Globalization;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
	public class DeliveryStatusManager
	{

		public DeliveryStatusManager()
		{
		}

		/// <summary>
		/// Makes one fetch-and-apply round; an empty response, a non-empty message from
		/// ProcessResult or a DataSet without exactly three tables changes nothing.
		/// </summary>
		public void StoreDeliveryStatus()
		{
			ArrayList mylist = new ArrayList();
            mylist.Add(Helper.GetExeVersionString());
            mylist.Add(App.nw);
			mylist.Add(App.Instance.User.UserName);
			mylist.Add(App.Instance.User.Password);
			// The last status time stored locally goes into the request as the fifth value, after
			// version, App.nw, user name and password.
			mylist.Add(getMaxStatusTime());
			// The endpoint is the registry value baseURL (or the default given here) with the
			// service page path appended.
			string res = NetworkUtil.CallServiceEndPoint(mylist, "GetDeliveryStatus", RegistryManager.Instance.GetStringValue("baseURL","https://service.example/","") + "services/ServiceEndPoint.aspx");
			string msg = "";
			if(res != "")
			{
				DataSet ds = (DataSet)NetworkUtil.ProcessResult(res, out msg);
				if(msg == "" && ds.Tables.Count == 3)
				{
					DataTable dtStatusTime = ds.Tables[2];
					// Details are applied before the status time is written, so if applying them
					// throws, the stored time is not moved forward.
					UpdateStatusDetails(ds);
					UpdateStatusTime(dtStatusTime);
					// Any id other than 10 makes RefreshStatusCount recompute the counts for every
					// status node.
					RefreshStatusCount(0);
				}
			}
		}

		/// <summary>
		/// Reads the newest status_date in t_modetails, limited to the current user when App.nw is
		/// set; a NULL or empty result gives a fixed early date instead.
		/// </summary>
		private string getMaxStatusTime()
		{
			string sql = "Select max(status_date) from t_modetails";
            if (App.nw)
            {
                sql += " where f_user_id = " + App.Instance.User.UserId;
            }
			object val = DatabaseManager.Instance.ExecuteScalar(sql);
			if(val == null || Convert.IsDBNull(val))
			{
				return Helper.DateToString(new DateTime(1753,1,1,0,0,0));
			}
			else
			{
				return Helper.DateToString((DateTime)val);
			}
		}

		/// <summary>
		/// Keeps t_modetails at one status-time row (one per user when App.nw is set): it inserts
		/// when no row exists and updates otherwise. Without App.nw the update has no where clause
		/// and so rewrites every row.
		/// </summary>
		private void UpdateStatusTime(DataTable StatTimeTable)
		{
			if(StatTimeTable.Rows.Count > 0)
			{
				// Only the first cell of the first row is read; text that does not match the
				// expected pattern becomes DateTime's default value and is still stored.
				DateTime statTime = GetDateTimeFromXmlFormat(StatTimeTable.Rows[0][0].ToString());
				string sql = "select count(id) from t_modetails";
                if (App.nw)
                {
                    sql += " where f_user_id = " + App.Instance.User.UserId;
                }
				object val = DatabaseManager.Instance.ExecuteScalar(sql);
                if (val == null || Convert.IsDBNull(val) || val.ToString() == "0")
                {
                    if (App.nw)
                    {
                        sql = "Insert into t_modetails(status_date, f_user_id) values('{0}', {1})";
                    }
                    else
                    {
                        sql = "Insert into t_modetails(status_date) values('{0}')";
                    }
                }
                else
                {
                    sql = "Update t_modetails set status_date='{0}'";
                    if (App.nw)
                    {
                        sql += " where f_user_id = {1}";
                    }
                }
                // The templates without {1} ignore the user id argument, so one Format call serves
                // all four forms.
                sql = string.Format(sql, Helper.DateToString(statTime), App.Instance.User.UserId);
				// This write runs through its own command on a connection from CreateDbConnection,
				// which is then returned through CloseDbConnection.
				IDbConnection connect = DatabaseManager.Instance.CreateDbConnection();
				IDbCommand command = DatabaseManager.Instance.CreateCommand();
				command.Connection = connect;
				command.CommandText = sql;
				command.CommandType = CommandType.Text;
				command.ExecuteNonQuery();
				command.Dispose();
				DatabaseManager.Instance.CloseDbConnection(connect);
			}
		}

		/// <summary>
		/// Builds the list for an SQL IN clause by quoting each item and doubling its single
		/// quotes: ["4712", "47'3"] gives '4712','47''3'. With no items it returns '', so the IN
		/// clause never ends up empty.
		/// </summary>
		private string GetCommoSeparatedString(string[] strarr)
		{
			string retstr = "";
			foreach(string str in strarr)
			{
				retstr += "'" + str.Replace("'", "''") + "',";
			}
            if (retstr != "")
            {
                retstr = retstr.TrimEnd(',');
            }
            else
            {
                retstr = "''";
            }
			return retstr;
		}

		/// <summary>
		/// Table 0 holds one row per transaction (columns value and complete). Table 1 rows belong
		/// to table 0 row i through tranid_Id equal to i as text, so the link depends on row
		/// position and not on the transaction id.
		/// </summary>
		private void UpdateStatusDetails(DataSet ds)
		{
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				string transId = ds.Tables[0].Rows[i]["value"].ToString();
				long transactionId;
				// A transaction id that is not an integer skips the whole row, including its table
				// 1 entries.
				if (!long.TryParse(transId.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out transactionId))
				{
					continue;
				}
				// Rewrites the id in invariant digits, so " 0042 " becomes 42 before it goes into
				// the SQL text.
				transId = transactionId.ToString(CultureInfo.InvariantCulture);
				int status = 0;
				status = Helper.ConvertToInt(ds.Tables[0].Rows[i]["complete"].ToString());
				// A completed transaction sets status_updated_from_server to 1 on its messages
				// unless it is already 1; NULL counts as not 1. The two branches write this
				// condition in the two SQL dialects.
				if(status == 1)
				{
                    if (App.nw)
                    {
                        DatabaseManager.Instance.ExecSQLNoRec(
                           String.Format("Update t_message_mt set status_updated_from_server=1 where isnull(status_updated_from_server,0) <> 1 and transaction_id= {0}",
                           transId));
                    }
                    else
                    {
                        DatabaseManager.Instance.ExecSQLNoRec(
                           String.Format("Update t_message_mt set status_updated_from_server=1 where (isnull(status_updated_from_server) or (status_updated_from_server <> 1)) and transaction_id= {0}",
                           transId));
                    }
				}
				DataRow[] rows = ds.Tables[1].Select("tranid_Id = '" + i.ToString() + "'");
				foreach(DataRow row in rows)
				{
					// int.Parse throws on a non-numeric value; the exception leaves
					// StoreDeliveryStatus before the status time is saved.
					int msgstatus = int.Parse(row["value"].ToString());
					string cellnum = row["msisdn"].ToString() ;
                    // Status 0 means no change for these numbers; negative values also fall
                    // through without any write, because only 1 and values above 1 are handled.
                    if (msgstatus == 0)
                    {
                        continue;
                    }
					// msisdn may hold several comma-separated numbers, so it is split and rebuilt
					// as a quoted IN list.
					cellnum = GetCommoSeparatedString(cellnum.Split(','));
					string sqlgetmsg = "Select t_message_mt.id from t_message_mt where transaction_id={0}";
					sqlgetmsg = string.Format(sqlgetmsg, transId);
					object msgID = DatabaseManager.Instance.ExecuteScalar(sqlgetmsg);
					// The lookup depends only on the transaction, so when no message exists every
					// later row for this transaction would fail the same way; break skips them. A
					// non-null id is cast to int.
					if(msgID == null || (int)msgID == 0)
					{
						break;
					}
                    // Status 1 removes the delivery-status rows of the listed numbers for this
                    // message instead of storing a status.
                    if (msgstatus == 1)
                    {
                        sqlgetmsg = "";
                        if(App.nw)
                        {
                            sqlgetmsg = " delete t_message_mt_delivery_status from t_message_mt_delivery_status mmds, t_contact c "
                                      + " where mmds.f_contact_id = c.id "
                                      + " and c.msisdn in (" + cellnum + ") "
                                      + " and f_message_mt_id = " + msgID.ToString();
                        }
                        else
                        {
                            sqlgetmsg = "DELETE from t_message_mt_delivery_status "
                                      + " where f_message_mt_id = {1} and f_contact_id in " 
                                      + " (select id from t_contact where msisdn in ({0}) ) ";
                            sqlgetmsg = string.Format(sqlgetmsg, cellnum, msgID);
                        }
                        DatabaseManager.Instance.ExecSQLNoRec(sqlgetmsg);
                    }
                    else
                    {
                        sqlgetmsg = "";
                        // Other positive statuses run three steps in order: update the existing
                        // rows, then insert the missing rows for contacts that are type-1
                        // recipients of the message, then insert rows for any other non-deleted
                        // contact with a listed number whose custom_field_5 is not Manual (NULL
                        // counts as not Manual).
                        if (msgstatus > 0)
                        {
                        
                            if (App.nw)
                            {
                                sqlgetmsg += "UPDATE t_message_mt_delivery_status ";
                                sqlgetmsg += " SET ";
                                sqlgetmsg += " t_message_mt_delivery_status.f_status_id={0} ";
                                sqlgetmsg += " from t_message_mt_delivery_status ";
                                sqlgetmsg += " INNER JOIN t_contact c ";
                                sqlgetmsg += " on c.id = t_message_mt_delivery_status.f_contact_id ";
                                sqlgetmsg += " and c.msisdn in ({1})";
                                sqlgetmsg += " where f_message_mt_id = " + msgID.ToString();
                                sqlgetmsg = string.Format(sqlgetmsg, msgstatus, cellnum);
                            }
                            else
                            {
                                sqlgetmsg = "UPDATE t_message_mt_delivery_status "
                                    + " INNER JOIN t_contact c "
                                    + " on c.id = t_message_mt_delivery_status.f_contact_id "
                                    + " SET t_message_mt_delivery_status.f_status_id={0} "
                                    + " where c.msisdn in ({1}) "
                                    + " and f_message_mt_id = " + msgID.ToString();
                                sqlgetmsg = string.Format(sqlgetmsg, msgstatus, cellnum);
                            }
                            // Running the update first touches only rows that existed before, and
                            // each later insert skips contacts that already have a row for this
                            // message, including rows just added by the first insert, so a contact
                            // gets at most one new row per pass.
                            DatabaseManager.Instance.ExecSQLNoRec(sqlgetmsg);


                            if (App.nw)
                            {
                                sqlgetmsg = "INSERT into t_message_mt_delivery_status (f_message_mt_id , f_contact_id , f_status_id) "
                                    + "SELECT  " + msgID + " as f_message_mt_id, c.id, " + msgstatus + " as f_status_id"
                                    	+ " FROM t_contact c "
                                        + " INNER JOIN t_message_mt_recipient mr on mr.f_recipient_type_id=1 and mr.f_recipient_id = c.id "
                                        + " AND mr.f_message_mt_id = " + msgID
                                        + " left outer join t_message_mt_delivery_status mmds on mr.f_message_mt_id = mmds.f_message_mt_id and mmds.f_contact_id = c.id "
                                        + " WHERE c.msisdn IN (" + cellnum + ") " + " AND mmds.id is NULL ";
                                DatabaseManager.Instance.ExecSQLNoRec(sqlgetmsg);
                                sqlgetmsg = "INSERT into t_message_mt_delivery_status "
                                    + " (f_message_mt_id , f_contact_id , f_status_id) "
                                    + " SELECT " + msgID + " as f_message_mt_id, c.id, " + msgstatus + " as f_status_id "
                                    + " FROM t_contact c "
                                    + " LEFT OUTER JOIN t_message_mt_delivery_status mmds "
                                    + " on mmds.f_contact_id = c.id "
                                    + "   AND mmds.f_message_mt_id = " + msgID
                                    + " WHERE c.msisdn IN (" + cellnum + ") " + " AND mmds.id is NULL "
                                    + " AND c.deleted = 0 "
                                    + " AND isnull(c.custom_field_5,'') != 'Manual' ";
                                DatabaseManager.Instance.ExecSQLNoRec(sqlgetmsg);
                            }
                            else
                            {
                                sqlgetmsg = "INSERT into t_message_mt_delivery_status "
                                    + " (f_message_mt_id , f_contact_id , f_status_id) "
                                    + "SELECT  " + msgID + " as f_message_mt_id,  c.id, " + msgstatus + " as f_status_id "
                                    + " FROM t_contact c "
                                    + " INNER JOIN t_message_mt_recipient mr on mr.f_recipient_id = c.id "
                                    + " where mr.f_recipient_type_id = 1 and mr.f_message_mt_id = " + msgID
                                    + " and c.msisdn IN (" + cellnum + ") "
                                    + " and c.id not in (select f_contact_id from t_message_mt_delivery_status mmds "
                                    + " where f_message_mt_id = " + msgID + ")";
                                DatabaseManager.Instance.ExecSQLNoRec(sqlgetmsg);
                                sqlgetmsg = "insert into t_message_mt_delivery_status "
                                    + " (f_message_mt_id , f_contact_id , f_status_id) "
                                    + " SELECT {0} as f_message_mt_id, c.id as f_contact_id, "
                                    + " {1} as f_status_id "
                                    + " FROM t_contact c "
                                    + " WHERE c.msisdn IN ({2})"
                                    + " AND c.deleted = 0"
                                    + " AND ((c.custom_field_5 <> 'Manual') or isnull(c.custom_field_5))"
                                    + " and c.id not in (select f_contact_id from t_message_mt_delivery_status mmds "
                                    + " where f_message_mt_id = {0})";
                                sqlgetmsg = string.Format(sqlgetmsg, msgID, msgstatus, cellnum);
                                DatabaseManager.Instance.ExecSQLNoRec(sqlgetmsg);
                            }                          
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Reads year, month, day, hour, minute and second from the first yyyy-MM-ddTHH:mm:ss
		/// sequence in the text. Fractions and time-zone offsets after it are ignored and not
		/// converted. Without a match the default DateTime is returned; numbers outside valid
		/// ranges make the DateTime constructor throw.
		/// </summary>
		private DateTime GetDateTimeFromXmlFormat(string strDateTime)
		{
			DateTime dt = new DateTime();
			
			string strRegex = @"(?<yr>\d+)-(?<mon>\d+)-(?<day>\d+)T(?<hr>\d+):(?<min>\d+):(?<sec>\d+)";
			Regex re = new Regex(strRegex);
			Match regMatch = re.Match(strDateTime);
			if(regMatch.Success)
			{
				dt = new DateTime(int.Parse(regMatch.Groups["yr"].Value), 
					int.Parse(regMatch.Groups["mon"].Value),
					int.Parse(regMatch.Groups["day"].Value),
					int.Parse(regMatch.Groups["hr"].Value),
					int.Parse(regMatch.Groups["min"].Value),
					int.Parse(regMatch.Groups["sec"].Value)
					);
			}
			return dt;
		}

		/// <summary>
		/// Updates the status child nodes under the first node's first child, where each node's Tag
		/// holds an f_status_id. Id 10 skips the grouped count and only relabels the node tagged
		/// 10.
		/// </summary>
		public void RefreshStatusCount(int statusid)
		{
			DataTable statusCountDT = null;
			if (statusid != 10)
			{
				string sql = "SELECT count(t_message_mt_delivery_status.id), f_status_id "
					+ " from t_message_mt_delivery_status, t_message_mt where 1=1 "
					+ " and t_message_mt_delivery_status.f_message_mt_id = t_message_mt.id "
					+ CommonMultiUserUtil.GetUserClause()
					+ " group by f_status_id";
				statusCountDT = DatabaseManager.Instance.ExecTable(sql);
			}
			TreeNode node = App.Instance.SmsPressForm.foldersTreeView.Nodes[0].Nodes[0];

			for (int i = 0; i < node.Nodes.Count; i++)
			{
                string message = node.Nodes[i].Text;
                // Removes an earlier count suffix before adding the new one: "Sent (12)" becomes
                // "Sent".
                if (message.EndsWith(")"))
                {
                    message = message.Substring(0, message.IndexOf("("));
                }
                message = message.Trim();
				if (statusid != 10)
				{
					for (int j = 0; j < statusCountDT.Rows.Count; j++)
					{
						string finalCount = "";
						// A status with no matching row or a zero count keeps the bare label.
						if (node.Nodes[i].Tag.ToString() == statusCountDT.Rows[j][1].ToString())
						{
							if (int.Parse(statusCountDT.Rows[j][0].ToString()) > 0)
							{
								finalCount = statusCountDT.Rows[j][0].ToString();
							}
							if (finalCount == "")
							{
								break;
							}
							message += " (" + finalCount + ")";
							break;
						}
					} 
					SetNodeText(message, node.Nodes[i]);
				}
				// The node tagged 10 counts outgoing messages with status 4, a transaction id, no
				// server message id and no server status update yet.
				if (node.Nodes[i].Tag.ToString() == "10")
				{
					object count = DatabaseManager.Instance.ExecuteScalar("select count(id) from t_message_mt "
						+ "where t_message_mt.server_msg_id = 0 and t_message_mt.transaction_id <> 0 and t_message_mt.f_sms_direction_id=1 "
						+ " and t_message_mt.f_message_mt_status_id=4 and t_message_mt.status_updated_from_server = 0 " + CommonMultiUserUtil.GetUserClause());
					if (count != null && (int)count > 0)
					{
						message += " (" + count.ToString() + ")";
					}
					SetNodeText(message, node.Nodes[i]);
				}
				// The selected node is selected again so its view can reload with the new data.
				if (node.Nodes[i].IsSelected)
				{
					SelectStatusNode(node.Nodes[i]);
				}
			}
		}

		/// <summary>
		/// A call from a worker thread is queued to the UI thread with BeginInvoke, so the new text
		/// may appear after this method has returned.
		/// </summary>
		private void SetNodeText(string text, TreeNode node)
		{
			if (node.TreeView.InvokeRequired)
			{
				SetNodeTextDelegate TextDele = new SetNodeTextDelegate(SetNodeText);
				node.TreeView.BeginInvoke(TextDele, new object[] { text, node });
			}
			else
			{
				node.Text = text;
			}
		}

		private void SelectStatusNode(TreeNode node)
		{
			if (node.TreeView.InvokeRequired)
			{
				SelectStatusNodeDelegate selDele = new SelectStatusNodeDelegate(SelectStatusNode);
				node.TreeView.BeginInvoke(selDele, new object[] { node });
			}
			else
			{
				// Clearing the selection first makes assigning the same node a real change, so the
				// TreeView treats it as a new selection.
				node.TreeView.SelectedNode = null;
				node.TreeView.SelectedNode = node;
			}
		}
		/// <summary>
		/// Returns the id of a non-deleted contact with this number, else the id of a deleted one,
		/// else 0. When several rows match, top 1 picks one of them.
		/// </summary>
		private int GetContactId(string msisdn)
		{
			string safeMsisdn = msisdn == null ? msisdn : msisdn.Replace("'", "''");
			string sql = "select top 1 id from t_contact where msisdn='" + safeMsisdn
				+ "' and deleted=" + DatabaseManager.Instance.GetTrueFalseValue(false);
			object val = DatabaseManager.Instance.ExecuteScalar(sql);
			if (val == null)
			{
				sql = "select top 1 id from t_contact where msisdn='" + safeMsisdn
					+ "' and deleted=" + DatabaseManager.Instance.GetTrueFalseValue(true);
				val = DatabaseManager.Instance.ExecuteScalar(sql);
				if (val != null)
				{
					return (int)val;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return (int)val;
			}
		}

		/// <summary>
		/// These delegates let the two node helpers queue themselves on the TreeView's thread.
		/// </summary>
		private delegate void SelectStatusNodeDelegate(TreeNode node);
		private delegate void SetNodeTextDelegate(string text, TreeNode node);
	}
}
