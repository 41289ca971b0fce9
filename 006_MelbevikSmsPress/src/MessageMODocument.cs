/*
 * Represents a message with MO direction stored in t_message_mt: it is built from explicit values
 * or from a database row read mostly by column position, shown in a preview, and saved or deleted.
 * Saving an existing row only changes its folder and status. A new message is first checked
 * against server_msg_id, so a server message already stored is not inserted again; otherwise it is
 * inserted and given its generated id. After a save the sender's number is looked up as a contact,
 * created when missing, and added to a group taken from the MO account details or to ReceivedSms.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using Melbevik.Core.Model;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Adds to Document the time of receipt and the two ids that UpdateContacts uses when filing
	/// the sender as a contact.
	/// </summary>
	public class MessageMODocument : Document
	{
        /// <summary>
        /// Null until a constructor or the setter fills it; Save reads received.DateTimeSet on
        /// insert, so a message built with the parameterless constructor needs Received set first,
        /// otherwise Save fails and reports the error.
        /// </summary>
        private SmsDateTime received = null;
        
        /// <summary>
        /// 0 means no carrier: an existing contact keeps its carrier unless this is non-zero, while
        /// a newly created contact always takes this value.
        /// </summary>
        private int m_rb_carrier_id = 0;
        /// <summary>
        /// 0 means no MO account, which sends the sender's contact to the ReceivedSms group.
        /// </summary>
        private int m_rb_moaccount_id = 0;

        public SmsDateTime Received
        {
            get { return received; }
            set { received = value; }
        }

        public int RBCarrierID
        {
            get { return m_rb_carrier_id; }
            set { this.m_rb_carrier_id = value; }
        }

        public int RBMOAccountID
        {
            get { return m_rb_moaccount_id; }
            set { this.m_rb_moaccount_id = value; }
        }

        public MessageMODocument()
        {
        }

        /// <summary>
        /// Sets the direction to MO and leaves ID alone, so Save inserts a new row while ID is 0.
        /// </summary>
        public MessageMODocument(Folder folder,
                                   MessageMTStatus.StatusType status, 
                                   SmsType smsType, 
                                   SmsClass smsClass, 
                                   Originator originator,
                                   Content content,
                                   SmsDateTime received)
        {
            this.Folder = folder;
            this.status = status;
            this.smsType = smsType;
            this.smsClass = smsClass;
            this.originator = originator;
            this.content = content;
            this.received = received;
            base.SMSDirection = SMSDirectionType.MO;
        }

        /// <summary>
        /// Reads columns by position: 0 id, 2 status, 3 SMS type, 4 class, 5 originator, 6 content,
        /// 8 received time, 15 sender option, 17 recipients display text; the query that feeds this
        /// reader has to keep that column order.
        /// </summary>
        public MessageMODocument(Folder folder,
                                 IDataReader dataReader)           
        {            
            // load from database                    
            this.ID = Convert.ToInt32(dataReader[0]);                                
            this.Folder = folder;                                    
            Status = (MessageMTStatus.StatusType)Convert.ToInt32(dataReader[2]);
            smsType = new SmsType(Convert.ToInt32(dataReader[3]));
            smsClass = new SmsClass(Convert.ToByte(dataReader[4]));
            originator = new Originator(dataReader.GetString(5));            
            content = new Content(dataReader.GetString(6));
            // Save stores empty content as a single space, so mapping it back here keeps an empty
            // message empty across a save and reload.
            if (content.Text == " ")
                content.Text = "";
            // A NULL time becomes an empty SmsDateTime rather than null, so Received is never null
            // after loading from a row.
            if (!dataReader.IsDBNull(8))
                received = new SmsDateTime(Convert.ToDateTime(dataReader[8]));
            else
                received = new SmsDateTime();                    

            if (Convert.IsDBNull(dataReader.GetValue(15)))
                SenderOption = "";
            else
                SenderOption = dataReader.GetValue(15).ToString();

            if (!Convert.IsDBNull(dataReader.GetValue(17)))
                RecipientsDisplayText = dataReader.GetValue(17).ToString();
            else
                RecipientsDisplayText = "";

            // The same App.nw flag decides whether Save writes f_user_id, so the user columns are
            // read only when that mode is on; a NULL leaves the field as it was.
            if (App.nw)
            {
                if (!Convert.IsDBNull(dataReader["f_user_id"]))
                {
                    f_user_id = int.Parse(dataReader["f_user_id"].ToString());
                 }
               
                if (!Convert.IsDBNull(dataReader["user_name"]))
                {
                    username = dataReader["user_name"].ToString();
                }
            }
        }

        public override void CreateListViewItem()
        {
            ListViewItem = new MessageMOListViewItem(this);
        }

        /// <summary>
        /// Fills the preview: From shows the sender's contact name, falling back to the raw
        /// originator when the name is blank; To shows the stored recipients text, or the current
        /// user's name when there is none.
        /// </summary>
        public override void Preview(SmsPressForm smsPressForm,
                                     Label fromLabel,
                                     Label toLabel,
                                     Label lblTime,                                      
                                     RichTextBox textBox)
        {
            smsPressForm.OnShowErrorPanel(false, null);
            fromLabel.Text = GetContactName(this.Originator.Text);

            if (fromLabel.Text.Trim() == "")
                fromLabel.Text = this.Originator.Text.Trim();

            if ((RecipientsDisplayText != null) && (RecipientsDisplayText.Trim().Length > 0 ))
                toLabel.Text = RecipientsDisplayText;
            else
                toLabel.Text = App.Instance.User.UserName;

            
            
            
            SetMsgContent(textBox,this.Content.Text);
            
            

            lblTime.Text = "Received: " + Received.ToString();
                
        }

        private delegate void SetMsgContentDelegate(RichTextBox textBox, string content);

        /// <summary>
        /// Marshals itself onto the box's UI thread through Invoke when called from another thread;
        /// on that thread it sets the plain content and then turns storage tokens into styled
        /// display tokens, which needs MergeFieldManager to be initialized.
        /// </summary>
        private void SetMsgContent(RichTextBox textBox, string content)
        {
            if (textBox.InvokeRequired)
                textBox.Invoke(new SetMsgContentDelegate(SetMsgContent), new object[] { textBox, content });
            else
            {
                textBox.Text = "";
                textBox.Text = content;
                MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(textBox);
            }
        }

        public override void Save()
        {
            IDbConnection connection = null;
            try
            {
                // save to database
                connection = DatabaseManager.Instance.CreateDbConnection();                
                string sql;
                IDbCommand command = DatabaseManager.Instance.CreateCommand();
                command.Connection = connection;
                // An existing row only gets its folder and status updated; every other column
                // keeps what was stored when the message was first inserted.
                if (ID != 0)
                {
                    sql = "";
                    sql += "update t_message_mt set ";
                    sql += "f_folder_id = @FolderID, ";
                    sql += "f_message_mt_status_id= @StatusId ";            
                    sql += "where id = @ID";
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;                                        
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@FolderID",DbType.Int32));
                    ((IDataParameter)command.Parameters["@FolderID"]).Value = this.Folder.ID;                    
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@StatusId", DbType.Int32));
                    ((IDataParameter)command.Parameters["@StatusId"]).Value = this.Status;

                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID",DbType.Int32));
                    ((IDataParameter)command.Parameters["@ID"]).Value = ID;                    
                    command.ExecuteNonQuery();
                   
                }
                else
                {                   
                    //check if a message with same server id already exists
                    sql = "";
                    // Before inserting, looks for a row with the same server_msg_id; finding one
                    // returns at once, so no second copy is stored and UpdateContacts is skipped,
                    // while the finally block still closes the connection.
                    sql = "select id from t_message_mt where server_msg_id =" + this.ServerMsgId;
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;

                    object o = command.ExecuteScalar();

                    if (o != null && o != Convert.DBNull) return;

                    sql="";
                    sql += "insert into t_message_mt ";
                    sql += "(f_folder_id, f_message_mt_status_id, sms_type_id, sms_class,";
                    sql += "originator, content, sent, f_sms_direction_id,server_msg_id, sender_option, recepients_name";
                    // The column list, the values list and the order in which parameters are added
                    // all follow one sequence, with the App.nw user column last in each; keep them
                    // aligned when adding a column.
                    if (App.nw)
                        sql += " , f_user_id) ";
                    else
                        sql += " ) ";
                    sql += "values ";
                    sql += "(@FolderID, @StatusID, @SmsTypeID, @SmsClass, @Originator, @Content, @Received, @Direction,@servermsgid,@senderoption,@recipientdisplaytext";
                    if (App.nw)
                        sql += ", @UserId";
                    sql+=")";
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@FolderID",DbType.Int32));
                    ((IDataParameter)command.Parameters["@FolderID"]).Value = this.Folder.ID;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@StatusID",DbType.Int32));
                    ((IDataParameter)command.Parameters["@StatusID"]).Value = (int)this.Status;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SmsTypeID",DbType.Int32));
                    ((IDataParameter)command.Parameters["@SmsTypeID"]).Value = this.SmsType.ID;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SmsClass",(object)OleDbType.TinyInt));
                    ((IDataParameter)command.Parameters["@SmsClass"]).Value = this.SmsClass.Value;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Originator",DbType.String,16));
                    ((IDataParameter)command.Parameters["@Originator"]).Value = this.Originator.Text;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Content",DbType.String,2000));
                    if (this.Content.Text.Length > 0)
                        ((IDataParameter)command.Parameters["@Content"]).Value = this.Content.Text;
                    else
                        ((IDataParameter)command.Parameters["@Content"]).Value = " ";
                    // The receipt time goes into the sent column; an unset time is written as
                    // DBNull.
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Received",DbType.DateTime));
                    if (received.DateTimeSet)
                        ((IDataParameter)command.Parameters["@Received"]).Value = received.DateTime;
                    else
                        ((IDataParameter)command.Parameters["@Received"]).Value = DBNull.Value;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Direction",DbType.Int32));
                    ((IDataParameter)command.Parameters["@Direction"]).Value = SMSDirectionType.MO;

                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@servermsgid", DbType.Int32));
                    ((IDataParameter)command.Parameters["@servermsgid"]).Value = this.ServerMsgId;

                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@senderoption", DbType.String, 2000));
                    ((IDataParameter)command.Parameters["@senderoption"]).Value = this.sender_option;

                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@recipientdisplaytext", DbType.String, 200));
                    ((IDataParameter)command.Parameters["@recipientdisplaytext"]).Value = this.RecipientsDisplayText;

                    if (App.nw)
                    {
                        command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@UserId", DbType.Int32));
                        ((IDataParameter)command.Parameters["@UserId"]).Value = this.MsgUserId;
                    }

                    command.ExecuteNonQuery();

                    // Read on the same command and connection right after the insert, @@IDENTITY
                    // gives the id just generated; the parameters are cleared because this query
                    // takes none.
                    sql = "SELECT @@IDENTITY";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    this.ID = Convert.ToInt32(command.ExecuteScalar());
                    
                }
                // Runs after both an update and a successful insert.
                UpdateContacts();
            }
            catch (Exception ex)
            {
                string msg = "Message save error.";
                if (ex.Message.Length > 0)
                {
                    msg += "Details: ";
                    msg += ex.Message;
                }
                App.Instance.UserError(null, msg);
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(connection);
            }
        }

        /// <summary>
        /// Deletes the row by ID; exceptions are not caught here, but the finally block closes the
        /// connection either way.
        /// </summary>
        public override void PermanentlyDelete()
        {
            // set up db connection            
            IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();            
            string sql = "delete from t_message_mt where id = @ID";            
            IDbCommand command = DatabaseManager.Instance.CreateCommand(sql, connection);            
            try
            {
                command.CommandType = CommandType.Text;
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID",DbType.Int32));            
                ((IDataParameter)command.Parameters["@ID"]).Value = ID;
                command.ExecuteNonQuery();
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(connection);
            }
        }

        /// <summary>
        /// With an empty originator nothing happens; a failed contact creation leaves contact null
        /// and skips the group step, and a failure while adding the group is ignored.
        /// </summary>
        private void UpdateContacts()
        {
            //check if the contact is in the system
            //if not save it as a new contact
            //move it into the groupname based on the receiving number
            string msisdn = this.Originator.Text;
            if (msisdn != "")
            {
                ContactRecipient contact = ContactRecipient.GetContactRecipientByMSISDN(msisdn);
                
                if (contact == null)
                {
                    try
                    {
                        contact = new ContactRecipient();
                        contact.Msisdn = new Msisdn(msisdn);
                        contact.RBCarrierID = this.RBCarrierID;
                        contact.Save();
                    }
                    catch (Exception)
                    {
                        contact = null;

                    }                    
                }
                else if (this.RBCarrierID!=0)
                {
                    contact.RBCarrierID = this.RBCarrierID;
                    contact.Save();
                }

                if (contact!=null)
                {

                    // Falls back to ReceivedSms when there is no MO account id or its details give
                    // an empty group name; for example RBMOAccountID 0 always yields ReceivedSms.
                    string GroupName = "";
                    if (RBMOAccountID != 0)
                    {

                        GroupName = GetGroupNameFromMODetails(RBMOAccountID);
                        if (GroupName == "")
                        {
                            GroupName = "ReceivedSms";
                        }
                    }
                    else
                    {
                        GroupName = "ReceivedSms";
                    }
                    try
                    {
                        DistributionRecipient.AddGroup(GroupName, contact.ID);

                    }
                    catch (Exception)
                    {                       

                    }


                }
            }
        }

        /// <summary>
        /// Looks up a t_modetails description starting with moid= followed by the id and lets
        /// RBDetails read the group name from it; no value gives an empty string, which
        /// UpdateContacts replaces with ReceivedSms.
        /// </summary>
        private string GetGroupNameFromMODetails(int moid)
        {
            
            string sql = "select etxtDescription from t_modetails where etxtdescription like 'moid=" + moid.ToString() + "%'";
            object o = DatabaseManager.Instance.ExecuteScalar(sql);

            if (Convert.IsDBNull(o) || o == null) return "";
            
            RBDetails mo = new RBDetails(o.ToString());
            return mo.GetGroupName();
        }

	} // end of class MessageMODocument
}
