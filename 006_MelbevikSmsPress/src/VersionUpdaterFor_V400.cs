/*
 * Upgrades an Access database to version 4.0.0 unless t_message_mt already has recepients_name.
 * SQL adds memo columns, then ADOX allows zero-length values on them and adds rbcarrierid to
 * t_contact. After that, each outbound message's recepients_name is filled from its contact and
 * group recipients, and t_preference gets a memo value column and a proxy_internet row. When no
 * upgrade is needed the version is recorded at once; after an upgrade it is recorded only if the
 * recipient fill succeeded.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Data;
	using System.Collections;
using System.Data.OleDb;
using ADOX;
using ADODB;
	/// <summary>
	/// Specific code for upgrading to version 4.0.0.
	/// </summary>
	public class VersionUpdaterFor_V400: VersionUpdater
	{
		public VersionUpdaterFor_V400()
		{
		}

		public override CurrentVersion RunUpdates()
		{
			if(App.nw)
				RunMSDEUpdates();
			else
				RunAccessUpdates();

			return this.ver;
		}
		
		private CurrentVersion RunAccessUpdates()
		{
			Hashtable prop = new Hashtable();
			this.SetCurrentVersion(4, 0, 0);

			bool bUpdateRequired = true;
			string sql ;

			bool bMemoUpdateRequired = false;
			
			// The check must come before the ALTER statements, which add columns that an upgraded
			// database already has.
			bUpdateRequired = this.CheckIfUpgradeRequired();

			if(!bUpdateRequired)
			{
				this.UpdateVersionTable(this.ver);
				return this.ver;
			}

			//run update statements


			sql = "ALTER TABLE t_message_mt ADD COLUMN recepients_name MEMO;";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "ALTER TABLE t_modetails ADD COLUMN etxtdescription MEMO;";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			ADOX.Catalog catalog = new ADOX.CatalogClass();
			ADOX.Catalog catSave = new ADOX.CatalogClass();
			ADOX.Table tbl = new ADOX.TableClass();
			ADOX.Table tblSave = new ADOX.TableClass();
			ADOX.Column col = new ADOX.ColumnClass();
			ADODB.Connection cn = new ADODB.ConnectionClass();

			cn.Open(DatabaseManager.Instance.ConnectionString,null,null,0);
			catalog.ActiveConnection = cn;

			foreach(ADOX.Table t in catalog.Tables)
			{
				string tblName = t.Name;
				// tblSave is the same table looked up by name. SetColumnProperty receives it,
				// while AddNewColumn receives the enumerated table.
				tblSave = catalog.Tables[tblName];
				if(tblName == "t_message_mt")
				{
					prop = new Hashtable();
					prop.Add("Jet OLEDB:Allow Zero Length",true);
					// Zero-length text must be allowed, because ConcatenateAndAddMessageRecipients
					// starts by setting every row's recepients_name to ''.
					this.SetColumnProperty(tblSave, "recepients_name", prop);
				}
				if(tblName == "t_contact")
				{
					prop = new Hashtable();
					prop.Add("Default",0);
					AddNewColumn(t, "rbcarrierid", ADOX.DataTypeEnum.adInteger, 0, prop);	
				}
				if(tblName == "t_modetails")
				{
					prop = new Hashtable();
					prop.Add("Jet OLEDB:Allow Zero Length",true);
					this.SetColumnProperty(tblSave, "etxtdescription", prop);
				}
			}
			cn.Close();

			//run the update statements, if any
			bMemoUpdateRequired=this.ConcatenateAndAddMessageRecipients();
			
			//preferences table updates
			this.UpdatePreferenceTable();

			// If either recipient pass threw, the version table is not updated here.
			if(bMemoUpdateRequired)
				UpdateVersionTable(this.ver);

			return this.ver;
		}
		private CurrentVersion RunMSDEUpdates()
		{
			this.SetCurrentVersion(4, 0, 0);
			return this.ver;
		}
		/// <summary>
		/// Makes two passes over outbound recipients (f_sms_direction_id=1), each ordered by
		/// message id so that one message's rows are adjacent. The first pass builds contact
		/// display names and overwrites recepients_name. The second collects group names and
		/// appends them to any stored text. An exception in a pass is shown to the user, and the
		/// other pass still runs. Returns false if either pass failed. Updates go through aCommand
		/// on conn2, because conn1 holds the open reader.
		/// </summary>
		private bool ConcatenateAndAddMessageRecipients()
		{
			string recipientName= "";
			string patchStr="";
			int i= 0;
			int intMsgId = -1;
			bool byPass = false;
			bool IsFirstRec = true;
			bool bSuccess = true;
			// Clears every message's text so both passes start from an empty string.
			string sql="UPDATE t_message_mt SET recepients_name=''";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			//Split Update process into 2 main sections. First section deals fully with contact
			// then second section deals with group/ imported list

			sql = "SELECT t_message_mt_recipient.*, t_contact.*, t_message_mt.f_sms_direction_id ";
			sql+= "FROM (t_message_mt_recipient INNER JOIN t_contact ON " ;
			sql+= "t_message_mt_recipient.f_recipient_id = t_contact.id) INNER JOIN " ;
			sql+= "t_message_mt ON t_message_mt_recipient.f_message_mt_id = t_message_mt.id " ;
			sql+= "where f_recipient_type_id=1 and f_sms_direction_id=1 order by f_message_mt_id";
		
			IDbConnection conn1 = DatabaseManager.Instance.CreateDbConnection();
			IDbConnection conn2 = DatabaseManager.Instance.CreateDbConnection();
			
			IDataReader msgDataReader = DatabaseManager.Instance.ExecSQL(sql, conn1);
			IDbCommand aCommand = DatabaseManager.Instance.CreateCommand();
			aCommand = DatabaseManager.Instance.CreateCommand();
			aCommand.Connection = conn2;

			try
			{
				while(msgDataReader.Read())
				{
					i = Convert.ToInt32(msgDataReader["f_message_mt_id"].ToString());
					// A new message id flushes the names gathered for the previous message and
					// resets byPass. The first row is skipped through IsFirstRec, since intMsgId
					// is still -1.
					if(i!=intMsgId && (IsFirstRec==false))
					{
						byPass=false;
						if(recipientName.Length>0)
						{
							if(recipientName.Length>200)
								this.SetRecipientsName(aCommand, false, recipientName.Substring(0,200), intMsgId);
							else
								this.SetRecipientsName(aCommand, false, recipientName, intMsgId);
							recipientName="";
							patchStr="";
						}
					}
					if(!byPass)
					{
						patchStr="";
						patchStr=this.GetRecipientName(msgDataReader);
						// A name is added only if the total stays within 200 characters. Otherwise
						// byPass drops the rest of that message's contacts. For example, with 190
						// characters gathered, a 15-character name is dropped.
						if (recipientName.Length<200 && (recipientName+patchStr).Length<=200)
							recipientName= recipientName + patchStr;
						else
							byPass=true;
					}

					IsFirstRec=false;
					intMsgId=i;
				}
				// The last message has no following id change to trigger its flush, so it is
				// written here with its text trimmed.
				if(recipientName.Length>0)
				{
					if(recipientName.Length>200)
						this.SetRecipientsName(aCommand, false, recipientName.Substring(0,200).Trim(), intMsgId);
					else
						this.SetRecipientsName(aCommand, false, recipientName.Trim(), intMsgId);
					recipientName="";
				}
			}
			catch(Exception exec)
			{
				bSuccess=false;
				App.Instance.UserInfo(null,exec.Message);
			}
			finally
			{
				msgDataReader.Close();
			}

			DatabaseManager.Instance.CloseDbConnection( conn1);
			conn1.Close();

			//start process update for second part.

			//for second part, we get the list of groups and / or imported lists for each sms
			// then append them to one another and for each DISTINCT mesage id, insert the list of
			//user, groups and import list belonging to it.

			sql = "SELECT t_message_mt_recipient.*, t_group.*, t_message_mt.recepients_name ";
			sql+= "FROM (t_message_mt_recipient INNER JOIN t_group ON " ;
			sql+= "t_message_mt_recipient.f_recipient_id = t_group.group_id) INNER JOIN " ;
			sql+= "t_message_mt ON t_message_mt_recipient.f_message_mt_id = t_message_mt.id " ;
			sql+= "where f_recipient_type_id=2 and f_sms_direction_id=1 order by f_message_mt_id";
			string recsFromDBBefore="";
			bool dbRecsAreBeingAppended=false;
			IsFirstRec=true;
			intMsgId = -1;
			
			conn1 = DatabaseManager.Instance.CreateDbConnection();
			msgDataReader = DatabaseManager.Instance.ExecSQL(sql, conn1);
			try
			{
				while(msgDataReader.Read())
				{
					i = Convert.ToInt32(msgDataReader["f_message_mt_id"].ToString());
					if(i!=intMsgId && (IsFirstRec==false))
					{
						byPass=false;
						if(recipientName.Length>0)
						{
							if(dbRecsAreBeingAppended)
								this.SetRecipientsName(aCommand, true, recipientName.Trim(), intMsgId);
							else
								this.SetRecipientsName(aCommand, false, recipientName.Trim(), intMsgId);
							recipientName="";
							dbRecsAreBeingAppended=false;
						}
					}
					// we will only append if recipients has already
					// been inserted in the first script
					if(!byPass)
					{
						// This query runs after the first pass, so recepients_name holds the
						// contact names written there. Non-empty text switches this message's
						// flush to append mode.
						if(!System.Convert.IsDBNull(msgDataReader["recepients_name"]))
						{
							recsFromDBBefore=msgDataReader["recepients_name"].ToString();
							if(recsFromDBBefore.Length>0)
								dbRecsAreBeingAppended=true;
							else
								dbRecsAreBeingAppended=false;
						}
						else 
						{
							dbRecsAreBeingAppended=false;
							recsFromDBBefore="";
						}
							
						// A group is added as "name; " only while the stored text plus the
						// gathered names is under 200 characters and adding the group name keeps
						// it within 200. Otherwise byPass skips that message's remaining groups.
						if (recsFromDBBefore .Length <200 && (recsFromDBBefore + recipientName).Length <200)
						{
							if (recipientName.Trim().Length <200 && (recsFromDBBefore + recipientName + msgDataReader["groupname"].ToString()).Length <=200 )
								recipientName= recipientName + GetTextFieldFromDataReader(msgDataReader,"groupname") + "; ";
							else
								byPass=true;
						}
						else
						{
							byPass=true;
						}
					}
					IsFirstRec=false;
					intMsgId=i;
				}
				if(recipientName.Trim().Length>0)
				{
					// The final message is flushed in whatever append mode its last row set.
					this.SetRecipientsName(aCommand, dbRecsAreBeingAppended, recipientName.Trim(), intMsgId);
					recipientName="";
				}
			}
			catch(Exception exec)
			{
				bSuccess=false;
				App.Instance.UserInfo(null,exec.Message);
			}
			finally
			{
				msgDataReader.Close();
			}
			DatabaseManager.Instance.CloseDbConnection( conn1);
			DatabaseManager.Instance.CloseDbConnection( conn2);
			return bSuccess;
		}

		/// <summary>
		/// Append mode adds ';' plus the names to the existing value. For example, stored X plus
		/// "Staff;" becomes "X;Staff;". The ? placeholders are positional, so the name parameter
		/// must be added before the id.
		/// </summary>
		private void SetRecipientsName(IDbCommand aCommand, bool append, string names, int msgId)
		{
			if(append)
				aCommand.CommandText = "UPDATE t_message_mt SET recepients_name=recepients_name + ? where id=?";
			else
				aCommand.CommandText = "UPDATE t_message_mt SET recepients_name=? where id=?";
			aCommand.Parameters.Clear();
			IDbDataParameter nameParam = aCommand.CreateParameter();
			nameParam.Value = append ? ";" + names : names;
			aCommand.Parameters.Add(nameParam);
			IDbDataParameter idParam = aCommand.CreateParameter();
			idParam.Value = msgId;
			aCommand.Parameters.Add(idParam);
			aCommand.ExecuteNonQuery();
		}

		private string GetTextFieldFromDataReader(IDataReader dataReader,string fieldname)
		{
			if(! System.Convert.IsDBNull(dataReader.GetValue(dataReader.GetOrdinal(fieldname)).ToString() ) )
				return dataReader.GetValue(dataReader.GetOrdinal(fieldname)).ToString();
			else
				return null;
		}
		/// <summary>
		/// The display text comes from Common.PrepareRecipientDisplayText, so its length decides
		/// how many contacts fit under the 200-character limit.
		/// </summary>
		private string  GetRecipientName(IDataReader msgDataReader)
		{
			string patchStr="";
			string firstname=msgDataReader["first_name"].ToString();
			string lastname=msgDataReader["last_name"].ToString();
			string msisdn=msgDataReader["msisdn"].ToString();
			patchStr= Common.PrepareRecipientDisplayText( firstname,  lastname,  msisdn);
			
			return patchStr;
		}
		/// <summary>
		/// Reads the schema of t_message_mt through a TOP 1 query. An upgrade is reported as
		/// required unless some schema value equals recepients_name, ignoring case.
		/// </summary>
		private bool CheckIfUpgradeRequired()
		{
			IDataReader dreader;
			DataTable dtable;
			bool bupdateRequired=true;
			int iCol=0;
			
			
			string sql = "SELECT TOP 1 * FROM t_message_mt";
			IDbConnection conn1= DatabaseManager.Instance.CreateDbConnection();
			dreader = DatabaseManager.Instance.ExecSQL(sql,conn1);
			dtable = dreader.GetSchemaTable();

			foreach (DataRow drow in dtable.Rows)
			{
				iCol=0;
				foreach (DataColumn dcol in dtable.Columns)
				{
					switch (iCol)
					{
						case 0:
							if(drow[dcol].ToString().ToLower()=="recepients_name")
							{
								bupdateRequired=false;
							}
							break;
					}

				}
			}
			dreader.Close();
			DatabaseManager.Instance.CloseDbConnection( conn1);
			conn1.Close();

			return bupdateRequired;
		}

		private void UpdatePreferenceTable()
		{
			string sql = "SELECT count(*) from t_preference where preference_name='proxy_internet'";
			object  objRecordCount = DatabaseManager.Instance.ExecuteScalar(sql);
			// The column change and the insert run only when no proxy_internet preference exists,
			// so a repeated run adds no duplicate row.
			if((int)objRecordCount==0)
			{
				IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
				// preference_value is changed to MEMO before the new row is inserted.
				sql = "ALTER TABLE t_preference ALTER COLUMN preference_value MEMO";
				IDbCommand aCommand = DatabaseManager.Instance.CreateCommand(sql, conn);
				aCommand.CommandType = CommandType.Text;
				aCommand.CommandText = sql;
				aCommand.ExecuteNonQuery();
	
				// Not sure why but must add a blank space, otherwise we get the System.OutOfMemoryException when 
				// accessing the preferences at a later point.
				sql = "INSERT INTO t_preference (preference_name,preference_value,datatype) values ('proxy_internet', ' ','text')";
				aCommand.CommandText = sql;
				aCommand.ExecuteNonQuery();
				DatabaseManager.Instance.CloseDbConnection(conn);
			}
		}
	}
}
