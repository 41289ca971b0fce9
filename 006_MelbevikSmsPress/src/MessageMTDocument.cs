/*
 * Holds one message row of t_message_mt together with its recipient rows, and moves it between the
 * database, the list view and the reading pane. An instance comes from the default constructor for
 * a new message, or from either row-reading constructor, which map columns onto fields and turn
 * the stored single space back into empty content. Save inserts or updates the row and can rewrite
 * t_message_mt_recipient. In App.nw mode it wraps all of this in one serializable transaction,
 * with a guard against overwriting a message already picked up or sent. OnSendSuccess and
 * OnSendFailure set status, folder and times and then call Save, while SaveMessageGUID and
 * SaveTransactionId each write a single column.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Melbevik.Core.Model;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Extends Document, whose members (ID, Folder, Status, Originator, Content, sender_option and
	/// the display-text field sNew_RecipientsDisplayText) are used here but not declared in this
	/// class; this class adds the remaining t_message_mt columns and their persistence.
	/// </summary>
	public class MessageMTDocument : Document
	{
		#region fields

		/// <summary>
		/// <c>MessageMTDocument</c> collection of recipients
		/// </summary>
		private ArrayList recipients = new ArrayList();

		/// <summary>
		/// <c>DeliverAfterSmsDateTime</c> deliverAfter
		/// </summary>
		private DeliverAfterSmsDateTime deliverAfter = null;

		/// <summary>
		/// <c>SmsDateTime</c> sent
		/// </summary>
		private SmsDateTime sent = null;

		/// <summary>
		/// <c>String</c> sendFailureDescription
		/// </summary>
		private string sendFailureDescription = null;

		/// <summary>
		/// <c>SmsDateTime</c> modified
		/// </summary>
		private SmsDateTime modified = null;

		/// <summary>
		/// <c>string</c> guid
		/// </summary>
		private string guid = "-1";

		/// <summary>
		/// <c>bool</c> argument controlling save behaviour
		/// </summary>
		private bool blnSaveRecipients = false;

		/// <summary>
		/// scontact_ids and sgroup_ids back New_contact_ids and New_group_ids; neither row-reading
		/// constructor loads them and Save does not write them, so they exist only in memory.
		/// </summary>
		private string scontact_ids = "";
		private string sgroup_ids = "";

		/// <summary>
		/// Loaded from validity_period and bound as Int32 by both insert and update; the
		/// IDataReader constructor parses it with Byte.Parse, so there a stored value above 255
		/// throws.
		/// </summary>
		private int validity_period = 0;
		/// <summary>
		/// transaction_id is written by the update branch of Save and by SaveTransactionId but not
		/// by the insert, so a new message only gets it stored on a later save or through
		/// SaveTransactionId.
		/// </summary>
		private int transaction_id = 0;
		/// <summary>
		/// Kept as a byte and bound as DbType.Byte in both the insert and the update.
		/// </summary>
		private byte sendemail = 0;

		/// <summary>
		/// Ids of the Sent Items and Deleted Items fixed folders, with -1 meaning not yet looked
		/// up. The default constructor fills them and the row-reading constructors do not, so Save
		/// resolves them lazily before its App.nw guard compares folder ids against them.
		/// </summary>
		private int sentitemsid = -1;
		private int deletedfolderid = -1;
		#endregion

		#region properties
		/// <summary>
		/// When true, Save deletes every recipient row of this message and reinserts the current
		/// Recipients list; when false the recipient table is left untouched.
		/// </summary>
		public bool SaveRecipients
		{
			get { return blnSaveRecipients ; }
			set { blnSaveRecipients = value;  }
		}

		/// <summary>
		/// Get or set the associated recipients collection.
		/// </summary>
		public ArrayList Recipients 
		{
			get { return recipients; }
			set { recipients = value; }
		}

		/// <summary>
		/// Get or set the deliver after date time.
		/// </summary>
		public DeliverAfterSmsDateTime DeliverAfter
		{
			get { return deliverAfter; }
			set { deliverAfter = value; }
		}

		/// <summary>
		/// Get or sett the sent date time.
		/// </summary>
		public SmsDateTime Sent
		{
			get { return sent; }
			set { sent = value; }
		}

		/// <summary>
		/// Get or set the failure description of the sent message.
		/// </summary>
		public string SendFailureDescription
		{
			get { return sendFailureDescription; }
			// Each run of line feeds becomes one space, so "a" + two line feeds + "b" is stored as
			// "a b"; carriage returns are not matched and stay in the text. Null passes through
			// unchanged.
			set
			{
				if (value != null)
				{
					// Replace all multi-lines with spaces because the underlying datatype of Access is text is that it cannot contain unicode multi-line characters
					value = Regex.Replace(value, @"(\n)+", " ");
				}
				sendFailureDescription = value;
			}
		}

		/// <summary>
		/// Get or set the modified date time. If get is accessed while modified is not set, it is lazy
		/// loaded.
		/// </summary>
		public SmsDateTime Modified
		{
			// Only the default constructor leaves modified null, so for a new message the first
			// read (Save reads it) fixes it to the current time; later reads return that same
			// value, and Save never refreshes it.
			get
			{
				if (modified == null) modified = new SmsDateTime(DateTime.Now);
				return modified;
			}
			set { modified = value; }
		}

		/// <summary>
		/// RecipientsDisplayText and New_RecipientsDisplayText read and write the same inherited
		/// field, so setting either changes both; Preview shows it in the To label and Save stores
		/// it in recepients_name.
		/// </summary>
		public string RecipientsDisplayText
		{
			get
			{
				return sNew_RecipientsDisplayText;
			}
			set
			{
				sNew_RecipientsDisplayText = value;
			}
		}

		public string New_RecipientsDisplayText
		{
			get
			{
				return sNew_RecipientsDisplayText;
			}
			set
			{
				sNew_RecipientsDisplayText = value;
			}
		}

		public string New_group_ids
		{
			get
			{
				return sgroup_ids;
			}
			set
			{
				sgroup_ids = value;
			}
		}

		public string New_contact_ids
		{
			get
			{
				return scontact_ids;
			}
			set
			{
				scontact_ids = value;
			}
		}
		/// <summary>
		/// Defaults to "-1". The update in Save always writes "-1" to the row whatever this
		/// property holds, and the App.nw guard treats any other stored value as a message being
		/// processed. SaveMessageGUID is the method here that stores a different value.
		/// </summary>
		public string MessageGUID
		{
			get
			{
				return guid;
			}
			set
			{
				guid=value;
			}
		}

		public int ValidityPeriod
		{
			get
			{
				return validity_period;
			}
			set
			{
				validity_period = value;
			}
		}

		public int TransactionId
		{
			get
			{
				return transaction_id;
			}
			set
			{
				transaction_id = value;
			}
		}
		#endregion
	
		public byte SendEmail
		{
			get
			{
				return sendemail;
			}
			set
			{
				sendemail = value;
			}
		}
		#region constructor
		/// <summary>
		/// Builds an unsaved message: ID is not assigned here, and Save inserts whenever ID is 0.
		/// Status starts as New, the deliver-after and sent times start unset, and both fixed
		/// folder ids are looked up once through FolderManager.
		/// </summary>
		public MessageMTDocument()
		{
			/// Default to a status of new.
			Status = MessageMTStatus.StatusType.New;

			/// Default deliver after to an unset deliver after date time.
			DeliverAfter = new DeliverAfterSmsDateTime();

			/// Default sent to an unset date time.
			Sent = new SmsDateTime();

			sentitemsid = FolderManager.Instance.GetFixedFolder(Folder.FolderType.SentItems).ID;
			deletedfolderid = FolderManager.Instance.GetFixedFolder(Folder.FolderType.DeletedItems).ID;
		}
		#endregion

		#region constructor that takes in a data reader
		/// <summary>
		/// Reads columns by ordinal: id 0, status 2, type 3, class 4, originator 5, content 6,
		/// deliver after 7, sent 8, failure text 9, modified 10, sender option 15, GUID 16 and
		/// display text 17. The rest are read by name, so the query feeding this reader must keep
		/// that column order; columns 1 and 11 to 14 are never read.
		/// </summary>
		public MessageMTDocument(Folder folder, IDataReader dataReader)
		{
			ID = Convert.ToInt32(dataReader[0]);
			this.Folder = folder;
			Status = (MessageMTStatus.StatusType) Convert.ToInt32(dataReader[2]);
			smsType = new SmsType(Convert.ToInt32(dataReader[3]));
			smsClass = new SmsClass(Convert.ToByte(dataReader[4]));
			originator = new Originator(dataReader.GetString(5));
			content = new Content(dataReader.GetString(6));
			// Save stores empty content as a single space, so a lone space read back is turned
			// into empty text again; content that really was one space also comes back empty.
			if(content.Text==" ")
				content.Text="";
			// Null date columns give unset date objects rather than null, so later code such as
			// Save can test DateTimeSet without null checks.
			if (!dataReader.IsDBNull(7)) deliverAfter = new DeliverAfterSmsDateTime(Convert.ToDateTime(dataReader[7]));	
			else deliverAfter = new DeliverAfterSmsDateTime();
			if (!dataReader.IsDBNull(8)) sent = new SmsDateTime(Convert.ToDateTime(dataReader[8]));
			else sent = new SmsDateTime();
			// Goes through the property setter, so line feeds in the stored text are replaced here
			// too.
			SendFailureDescription = !dataReader.IsDBNull(9) ? dataReader.GetString(9) : null;
			if (!dataReader.IsDBNull(10)) modified = new SmsDateTime(Convert.ToDateTime(dataReader[10])); 
			else modified = new SmsDateTime();

			if (Convert.IsDBNull(dataReader[15]))
				this.SenderOption ="";
			else
				this.SenderOption = dataReader[15].ToString();
			if(!Convert.IsDBNull(dataReader[16]))
				this.MessageGUID = dataReader[16].ToString();
			if(!Convert.IsDBNull(dataReader[17]))
				sNew_RecipientsDisplayText = dataReader[17].ToString();
			if(!Convert.IsDBNull(dataReader["validity_period"]))
				this.validity_period = Byte.Parse(dataReader["validity_period"].ToString());

			if(!Convert.IsDBNull(dataReader["transaction_id"]))
				this.transaction_id = Int32.Parse(dataReader["transaction_id"].ToString());

			if(!Convert.IsDBNull(dataReader["sendemail"]))
				this.sendemail = Byte.Parse(dataReader["sendemail"].ToString());

			// f_user_id and username are only read when App.nw is set; otherwise they keep
			// whatever the base class gave them.
			if (App.nw)
			{
				if(!Convert.IsDBNull(dataReader["f_user_id"]))
					this.f_user_id = Int32.Parse(dataReader["f_user_id"].ToString());
			
				if(!Convert.IsDBNull(dataReader["user_name"]))
					this.username = dataReader["user_name"].ToString();
			}
		}
		#endregion
		
		#region constructor that takes in a DataRow
		/// <summary>
		/// Same mapping as the reader constructor, but by column name, with most values parsed from
		/// their string forms. Here modified comes from the created column, and validity_period
		/// goes through Int32.Parse rather than Byte.Parse.
		/// </summary>
		public MessageMTDocument(Folder folder, DataRow dr)
		{

			ID = Convert.ToInt32(dr["id"]);
			this.Folder = folder;
			Status = (MessageMTStatus.StatusType) Convert.ToInt32(dr["f_message_mt_status_id"].ToString());
			smsType = new SmsType(Convert.ToInt32(dr["sms_type_id"].ToString()));
			smsClass = new SmsClass(Convert.ToByte(dr["sms_class"].ToString()));
			originator = new Originator(dr["originator"].ToString());
			content = new Content(dr["content"].ToString());

			if(content.Text==" ")
				content.Text="";

			if (!Convert.IsDBNull(dr["deliver_after"])) 
				deliverAfter = 
					new DeliverAfterSmsDateTime(Convert.ToDateTime(dr["deliver_after"].ToString()));	
			else 
				deliverAfter = new DeliverAfterSmsDateTime();
			
			if (!Convert.IsDBNull(dr["sent"])) 
				sent = new SmsDateTime(Convert.ToDateTime(dr["sent"].ToString()));
			else 
				sent = new SmsDateTime();
			
			SendFailureDescription = !Convert.IsDBNull(dr["send_failure_description"]) ? dr["send_failure_description"].ToString() : null;
			
			if (!Convert.IsDBNull(dr["created"])) 
				modified = new SmsDateTime(Convert.ToDateTime(dr["created"].ToString())); 
			else 
				modified = new SmsDateTime();

			if (Convert.IsDBNull(dr["sender_option"]))
				this.SenderOption ="";
			else
				this.SenderOption = dr["sender_option"].ToString();

			if(!Convert.IsDBNull(dr["messageguid"]))
				this.MessageGUID = dr["messageguid"].ToString();
			
			if(!Convert.IsDBNull(dr["recepients_name"]))
				sNew_RecipientsDisplayText = dr["recepients_name"].ToString();

			if(dr["validity_period"] != null && !Convert.IsDBNull(dr["validity_period"]))
				this.validity_period = Int32.Parse(dr["validity_period"].ToString());

			if(dr["transaction_id"] != null && !Convert.IsDBNull(dr["transaction_id"]))
				this.transaction_id = (int) dr["transaction_id"];

			if(dr["sendemail"] != null && !Convert.IsDBNull(dr["sendemail"]))
				this.sendemail = Byte.Parse(dr["sendemail"].ToString());

			if(App.nw)
			{
				if(dr["f_user_id"] != null && !Convert.IsDBNull(dr["f_user_id"]))
					this.f_user_id = Int32.Parse(dr["f_user_id"].ToString());
			
				if(dr["user_name"] != null && !Convert.IsDBNull(dr["user_name"]))
					this.username = dr["user_name"].ToString();
			}
		}
		#endregion

		#region CreateListViewItem
		/// <summary>
		///Create a view for list items
		/// </summary>
		/// <returns>
		///MessageMTListView
		/// </returns>
		public override void CreateListViewItem()
		{
			// Replaces any earlier list item with a new MessageMTListViewItem wrapping this
			// document.
			ListViewItem = new MessageMTListViewItem(this);
		}

		#endregion

		#region Preview Method
		/// <summary>
		/// This is used to display the the Message in the Reading Pane
		/// </summary>
		/// <param name="smsPressForm">
		/// <c>SmsPressForm</c> form to perform the document preview on
		/// </param>
		/// <param name="fromLabel"></param>
		/// <param name="toLabel"></param>
		/// <param name="lblTime"></param>
		/// <param name="textBox"></param>
		/// <returns>
		/// Nothing
		/// </returns>
		public override void Preview(SmsPressForm smsPressForm, Label fromLabel, Label toLabel, Label lblTime, RichTextBox textBox)
		{
			// A failed message shows the error panel with its failure text and blanks the time;
			// any other status hides the panel and shows the sent time. The To label gets the
			// stored display text, not a list rebuilt from Recipients.
			if (Status == MessageMTStatus.StatusType.SendFailed)
			{
				smsPressForm.OnShowErrorPanel(true, SendFailureDescription);
				lblTime.Text = "";

			}
			else
			{
				smsPressForm.OnShowErrorPanel(false, null);

				if (Sent != null)
					lblTime.Text = "Sent: " + Sent.ToString();

			}
			fromLabel.Text = this.Originator.Text;
			toLabel.Text = sNew_RecipientsDisplayText;
			SetMsgContent(textBox, Content.Text);
		}


		#endregion
		#region SetMsgContent

		/// <summary>
		///Display the contents of the message to the reading panel
		/// </summary>
		/// <param name="textBox">
		///RichTextBox
		/// </param>
		/// <param name="content"> 	
		/// The content of the message
		///</param>
		/// <returns>
		/// Nothing
		/// </returns>
		private delegate void SetMsgContentDelegate(RichTextBox textBox, string content);

		private void SetMsgContent(RichTextBox textBox, string content)
		{
			// Off the UI thread, the call is re-run through Invoke on the control's own thread,
			// where InvokeRequired is false and the else branch does the work; Invoke blocks until
			// that finishes.
			if (textBox.InvokeRequired)
			{
				
				textBox.Invoke(new SetMsgContentDelegate(SetMsgContent), textBox, content);
				
			}
			else
			{
				using (Mutex mux = new Mutex())
				{
					mux.WaitOne();
					try
					{
						textBox.Text = "";
						textBox.Text = content;
						// The merge-field conversion is applied to the box only after the plain
						// content is in place, so it works on this message's text rather than on
						// the previous one.
						MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(textBox);
					}
					finally
					{
						mux.ReleaseMutex();
					}
				}
			}
		}
	
		#endregion

		#region SaveMessageGUID
		/// <summary>
		///Save the GUID related to the message
		/// </summary>
		/// <param name="mguid">
		///The unique message generated id (MessageGUID)
		/// </param>
		/// <param name="messageCommand">
		///<c>IDbCommand</c>
		/// </param>
		/// <returns>
		/// Nothing
		/// </returns>
		public void SaveMessageGUID(string mguid, IDbCommand messageCommand)
		{
			// Runs on the caller's command, so it uses whatever connection and transaction the
			// caller attached and neither opens nor closes anything. Existing parameters are
			// cleared first, and a null GUID is stored as an empty string. Only the column
			// changes; the in-memory guid field is left as it was.
			string saveGUID = "update t_message_mt set MessageGUID=@guid where id=@ID";
			messageCommand.CommandType = CommandType.Text;
			messageCommand.CommandText = saveGUID;
			messageCommand.Parameters.Clear();
			messageCommand.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@guid", DbType.String, 100));
			((IDataParameter) messageCommand.Parameters["@guid"]).Value = mguid != null ? mguid : "";
			messageCommand.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID", DbType.Int32));
			((IDataParameter) messageCommand.Parameters["@ID"]).Value = this.ID;
			messageCommand.ExecuteNonQuery();
		}
		#endregion

		#region Save
		/// <summary>
		///Save the message to the database table depending on whether it is a new message or not.
		/// </summary>
		/// <returns>
		/// Nothing
		/// </returns>
		
		public override void Save()
		{

			// The command and connection live for the whole call and are released in the finally
			// block, including on the early return from the App.nw guard.
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();

			IDbCommand command = DatabaseManager.Instance.CreateCommand();
			
			IDbTransaction trans = null;
			
			command.Connection = connection;

			// Documents built from database rows arrive with both folder ids at -1, so they are
			// resolved here before the guard needs them.
			if(sentitemsid<0)
				sentitemsid = FolderManager.Instance.GetFixedFolder(Folder.FolderType.SentItems).ID;
			if(deletedfolderid<0)
				deletedfolderid = FolderManager.Instance.GetFixedFolder(Folder.FolderType.DeletedItems).ID;
			
			try
			{
				string sqlMessageInsert;
				// In App.nw mode every statement below, from the status read to the last recipient
				// insert, runs in one serializable transaction that is committed at the end.
				// Outside that mode no transaction is opened, and each statement takes effect as
				// it runs.
				if(App.nw)
				{
					trans = connection.BeginTransaction(IsolationLevel.Serializable);
					command.Transaction = trans;
				}
				

				// A nonzero ID means the row already exists and is updated; ID 0 takes the insert
				// branch, which then sets ID from the new identity.
				if (this.ID != 0)
				{

					if(App.nw)
					{
						// Re-reads the stored row inside the transaction, so the checks below see
						// its current folder and GUID rather than the in-memory copy.
						command.CommandText = "Select * from t_message_mt where id=" + ID.ToString();
						DbDataAdapter StatusAdapter = DatabaseManager.Instance.CreateDataAdapter(command);
						DataTable StatusTable = new DataTable();
						StatusAdapter.Fill(StatusTable);
					
						if(StatusTable.Rows.Count>0)
						{
							// The guard is skipped for failed messages and for a delete that moves
							// a message stored in Sent Items to Deleted Items. Otherwise, if the
							// stored GUID is not "-1" or the stored folder is Sent Items, the save
							// is rolled back and abandoned unless the target folder is Sent Items,
							// as it is for OnSendSuccess. The reason is left in
							// App.Instance.MessageSaveSuccess.
							if(this.Status != MessageMTStatus.StatusType.SendFailed)
							{
								//If the message is being placed in the deleted items folder, it should be allowed even if it has already been sent
								//From the deleted items folder, the user should be allowed to move it back to the sent items folder
								if(!this.todelete || (((int)StatusTable.Rows[0]["f_folder_id"]) != sentitemsid || this.Folder.ID != deletedfolderid))
								{//If SmsPress window has already picked up this message, it is being processed by SmsPressListener, so abort
									if(StatusTable.Rows[0]["MessageGUID"].ToString() != "-1" ||   (((int)StatusTable.Rows[0]["f_folder_id"]) == sentitemsid))
									{//If the message has been sent/is being sent,then dont save it
										if(this.Folder.ID != sentitemsid)
										{
											trans.Rollback();
											if(StatusTable.Rows[0]["MessageGUID"].ToString() != "-1")
												App.Instance.MessageSaveSuccess = "Could not save message as it is being processed by the system.";
											else if(((int)StatusTable.Rows[0]["f_folder_id"]) == (FolderManager.Instance.GetFixedFolder(Folder.FolderType.SentItems).ID))
												App.Instance.MessageSaveSuccess = "Could not save message as this message has been sent by another user.";
											// Returning here skips the update and the recipient
											// writes; the finally block still disposes the command
											// and closes the connection, and no exception reaches
											// the caller.
											return;
										}
									}
								}
							}
						}
					}
					// Every column is overwritten from the in-memory values, and MessageGUID is
					// always reset to "-1", so after any update the guard above no longer sees a
					// GUID on this row.
					sqlMessageInsert = "";
					sqlMessageInsert += "update t_message_mt set ";
					sqlMessageInsert += "f_folder_id = @FolderID, ";
					sqlMessageInsert += "f_message_mt_status_id = @StatusID, ";
					sqlMessageInsert += "sms_type_id = @SmsTypeID, ";
					sqlMessageInsert += "sms_class = @SmsClass, ";
					sqlMessageInsert += "originator = @Originator, ";
					sqlMessageInsert += "content = @Content, ";
					sqlMessageInsert += "deliver_after = @DeliverAfter, ";
					sqlMessageInsert += "sent = @Sent, ";
					sqlMessageInsert += "send_failure_description = @SendFailureDescription, ";
					sqlMessageInsert += "modified = @Modified, ";
					sqlMessageInsert += "sender_option = @senderoption, ";
					sqlMessageInsert += "MessageGUID = @guid, ";
					sqlMessageInsert += "recepients_name=@recepients_name, ";
					sqlMessageInsert += "validity_period=@validity_period, ";
					sqlMessageInsert += "transaction_id=@transaction_id, ";
					sqlMessageInsert += "sendemail=@sendemail ";
					sqlMessageInsert += "where id = @ID";

					command.CommandText = sqlMessageInsert;
					command.CommandType = CommandType.Text;
					
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@FolderID", DbType.Int32));
					((IDataParameter) command.Parameters["@FolderID"]).Value = this.Folder.ID;
					
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@StatusID", DbType.Int32));
					((IDataParameter) command.Parameters["@StatusID"]).Value = (int) this.Status;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SmsTypeID", DbType.Int32));
					((IDataParameter) command.Parameters["@SmsTypeID"]).Value = this.SmsType.ID;
					
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SmsClass", (object) OleDbType.TinyInt));
					((IDataParameter) command.Parameters["@SmsClass"]).Value = this.SmsClass.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Originator", DbType.String, 16));
					((IDataParameter) command.Parameters["@Originator"]).Value = this.Originator.Text;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Content", DbType.String, 2000));
					// Empty content is stored as a single space, which both constructors turn back
					// into empty text; the insert does the same.
					if(Content.Text.Length>0)
						((IDataParameter) command.Parameters["@Content"]).Value = this.Content.Text;
					else
						((IDataParameter) command.Parameters["@Content"]).Value = " ";

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@DeliverAfter", DbType.DateTime));
					// Unset dates are stored as NULL rather than as a default date, which matches
					// the null checks in the constructors.
					if (DeliverAfter.DateTimeSet)
						((IDataParameter) command.Parameters["@DeliverAfter"]).Value = this.DeliverAfter.DateTime;
					else
						((IDataParameter) command.Parameters["@DeliverAfter"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Sent", DbType.DateTime));
					if (Sent.DateTimeSet)
						((IDataParameter) command.Parameters["@Sent"]).Value = this.Sent.DateTime;
					else
						((IDataParameter) command.Parameters["@Sent"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SendFailureDescription", DbType.String, 255));
					// Null and empty failure text are both stored as NULL.
					if (SendFailureDescription != null && SendFailureDescription != "")
						((IDataParameter) command.Parameters["@SendFailureDescription"]).Value = this.SendFailureDescription;
					else
						((IDataParameter) command.Parameters["@SendFailureDescription"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Modified", DbType.DateTime));
					if (Modified.DateTimeSet)
						((IDataParameter) command.Parameters["@Modified"]).Value = this.Modified.DateTime;
					else
						((IDataParameter) command.Parameters["@Modified"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@senderoption", DbType.String, 2000));
					((IDataParameter) command.Parameters["@senderoption"]).Value = this.sender_option;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@guid", DbType.String, 100));
					((IDataParameter) command.Parameters["@guid"]).Value = "-1";

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@recepients_name",  DbType.String,200));
					((IDataParameter) command.Parameters["@recepients_name"]).Value = this.New_RecipientsDisplayText;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@validity_period", DbType.Int32));
					((IDataParameter) command.Parameters["@validity_period"]).Value = this.validity_period;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@transaction_id", DbType.Int32));
					((IDataParameter) command.Parameters["@transaction_id"]).Value = this.transaction_id;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@sendemail", DbType.Byte));
					((IDataParameter) command.Parameters["@sendemail"]).Value = this.sendemail;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID", DbType.Int32));
					((IDataParameter) command.Parameters["@ID"]).Value = this.ID;
					command.ExecuteNonQuery();
				}
				else
				{

					// The insert does not set MessageGUID or transaction_id. f_user_id and @userid
					// are appended together, only in App.nw mode, so the column list and the value
					// list stay aligned.
					sqlMessageInsert = "";
					sqlMessageInsert += "insert into t_message_mt ";
					sqlMessageInsert += "(f_folder_id, f_message_mt_status_id, sms_type_id, sms_class,";
					sqlMessageInsert += "originator, content, deliver_after, sent, send_failure_description, modified, f_sms_direction_id, sender_option,recepients_name,validity_period,sendemail";
					if(App.nw)
						sqlMessageInsert += ",f_user_id";
					sqlMessageInsert +="	) ";
					sqlMessageInsert += "values ";
					sqlMessageInsert += "(@FolderID, @StatusID, @SmsTypeID, @SmsClass, @Originator, @Content, @DeliverAfter, @Sent, @SendFailureDescription, @Modified, @Direction, @senderoption, @recepients_name, @validity_period, @sendemail";
					if(App.nw)
						sqlMessageInsert += ",@userid";
					sqlMessageInsert +=" )";

					command.CommandText = sqlMessageInsert;
					command.CommandType = CommandType.Text;
					command.Parameters.Clear();

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@FolderID", DbType.Int32));
					((IDataParameter) command.Parameters["@FolderID"]).Value = this.Folder.ID;
					
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@StatusID", DbType.Int32));
					((IDataParameter) command.Parameters["@StatusID"]).Value = (int) this.Status;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SmsTypeID", DbType.Int32));
					((IDataParameter) command.Parameters["@SmsTypeID"]).Value = this.SmsType.ID;
					
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SmsClass", DbType.Int32));
					((IDataParameter) command.Parameters["@SmsClass"]).Value = this.SmsClass.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Originator", DbType.String, 16));
					((IDataParameter) command.Parameters["@Originator"]).Value = this.Originator.Text;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Content", DbType.String, 2000));
					if(Content.Text.Length>0)
						((IDataParameter) command.Parameters["@Content"]).Value = this.Content.Text;
					else
						((IDataParameter) command.Parameters["@Content"]).Value = " ";

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@DeliverAfter", DbType.DateTime));
					if (DeliverAfter.DateTimeSet)
						((IDataParameter) command.Parameters["@DeliverAfter"]).Value = this.DeliverAfter.DateTime;
					else
						((IDataParameter) command.Parameters["@DeliverAfter"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Sent", DbType.DateTime));
					if (Sent.DateTimeSet)
						((IDataParameter) command.Parameters["@Sent"]).Value = this.Sent.DateTime;
					else
						((IDataParameter) command.Parameters["@Sent"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@SendFailureDescription", DbType.String));
					if (SendFailureDescription != null && SendFailureDescription != "")
						((IDataParameter) command.Parameters["@SendFailureDescription"]).Value = this.SendFailureDescription;
					else
						((IDataParameter) command.Parameters["@SendFailureDescription"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Modified", DbType.DateTime));
					if (Modified.DateTimeSet)
						((IDataParameter) command.Parameters["@Modified"]).Value = this.Modified.DateTime;
					else
						((IDataParameter) command.Parameters["@Modified"]).Value = DBNull.Value;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Direction", DbType.Int32));
					((IDataParameter) command.Parameters["@Direction"]).Value = Document.SMSDirectionType.MT;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@senderoption", DbType.String, 2000));
					((IDataParameter) command.Parameters["@senderoption"]).Value = this.sender_option;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@recepients_name",  DbType.String,200));
					((IDataParameter) command.Parameters["@recepients_name"]).Value = this.New_RecipientsDisplayText;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@validity_period", DbType.Int32));
					((IDataParameter) command.Parameters["@validity_period"]).Value = this.validity_period;

					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@sendemail", DbType.Byte));
					((IDataParameter) command.Parameters["@sendemail"]).Value = this.sendemail;

					if(App.nw)
					{
						command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@userid", DbType.Int32));
						((IDataParameter) command.Parameters["@userid"]).Value = App.Instance.NetworkUser.Id;
					}
					command.ExecuteNonQuery();
					
					// This must run on the same command and connection straight after the insert,
					// because @@IDENTITY returns the identity last generated on that connection;
					// the recipient rows below depend on the new ID.
					sqlMessageInsert = "SELECT @@IDENTITY";
					command.CommandText = sqlMessageInsert;
					command.Parameters.Clear();
					
					//--------------------------------------------------------
					//Now we need to set the document ID to be the newly 
					//inserted id so that any saves are done as updates 
					//in the future.
					//-------------------------------------------------------
					ID = Convert.ToInt32(command.ExecuteScalar());
				}

				// Recipient rows are replaced wholesale: every existing row for this ID is
				// deleted, then one row is inserted per list entry. Duplicates in the list
				// therefore become duplicate rows, and an empty list leaves none.
				if(blnSaveRecipients)
				{
					sqlMessageInsert = "";
					sqlMessageInsert += "delete from t_message_mt_recipient ";
					sqlMessageInsert += "where f_message_mt_id = @ID";

					command.CommandText = sqlMessageInsert;

					command.Parameters.Clear();
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID", DbType.Int32));
					((IDataParameter) command.Parameters["@ID"]).Value = this.ID;
					command.ExecuteNonQuery();

					ShowProgress progress = null;
					int intay = 5;

					// The progress window appears only for more than 150 recipients and is updated
					// every fifth one. With 200 recipients it shows 0 at i=0, 50 at i=100 and 97
					// at i=195, because the percentage uses integer division.
					if(recipients.Count > 150)
					{
						progress = new ShowProgress();

						progress.Cursor = System.Windows.Forms.Cursors.WaitCursor;
						
						progress.Visible = true;
						progress.Focus();
						progress.BringToFront();
						progress.UpdateProgressState(0,"","Processing... Please Wait...");
						progress.Refresh();
					}

					try
					{
					for (int i=0; i<recipients.Count; i++)
					{ 
						if (progress != null)
							if(i%intay == 0)
							{
								progress.UpdateProgressState((i*100/recipients.Count),"","Processing... Please Wait...");
							}

						// Each recipient's type is stored beside its id, so contacts and the other
						// recipient kinds share one table.
						Recipient recipient = (Recipient) recipients[i];
						sqlMessageInsert = "";
						sqlMessageInsert += "insert into t_message_mt_recipient ";
						sqlMessageInsert += "(f_message_mt_id, f_recipient_id, f_recipient_type_id) ";
						sqlMessageInsert += "values ";
						sqlMessageInsert += "(@MessageMTID, @RecipientID, @RecipientTypeID)";

						command.CommandText = sqlMessageInsert;
						command.Parameters.Clear();
						command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@MessageMTID", DbType.Int32));
						((IDataParameter) command.Parameters["@MessageMTID"]).Value = ID;
						command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@RecipientID", DbType.Int32));
						((IDataParameter) command.Parameters["@RecipientID"]).Value = recipient.ID;
						command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@RecipientTypeID", DbType.Int32));
						((IDataParameter) command.Parameters["@RecipientTypeID"]).Value = (int) recipient.GetRecipientType();
						command.ExecuteNonQuery();
					}
					}
					finally
					{
						// The window is closed in finally, so a failing insert does not leave it
						// open; the exception then continues to the outer catch.
						if (progress != null)
						{
							progress.Cursor = Cursors.Default;
							progress.DoClose();
						}
					}

					
						progress = null; 
				}
				// The commit comes only after the message row and every recipient row are written,
				// so in App.nw mode a failure anywhere rolls all of them back.
				if(App.nw)
					trans.Commit();
			}
			catch(Exception e)
			{
				// Failures are not rethrown. They are rolled back in App.nw mode and reported
				// through App.Instance.UserError, so callers such as OnSendSuccess carry on after
				// Save returns either way.
				string strMsg = "Message save error.";
				if (e.Message.Length > 0)
				{
					strMsg += "Details: ";
					strMsg += e.Message;
				}
				if(App.nw)
					trans.Rollback();
				App.Instance.UserError(null,strMsg);
			}
			finally
			{
				command.Dispose();
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
			
		}

		#endregion

		#region PermanentlyDelete
		public override void PermanentlyDelete()
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = null;
			try
			{

			string sql = "delete from t_message_mt_recipient where f_message_mt_id = @ID";

			command = DatabaseManager.Instance.CreateCommand(sql, connection);
			command.CommandType = CommandType.Text;
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID", DbType.Int32));
			((IDataParameter) command.Parameters["@ID"]).Value = this.ID;
			command.ExecuteNonQuery();

			sql = "delete from t_message_mt where id = @ID";

			command.CommandText = sql;
			command.Parameters.Clear();
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID", DbType.Int32));
			((IDataParameter) command.Parameters["@ID"]).Value = this.ID;
			command.ExecuteNonQuery();
			
			}
			finally
			{
				if (command != null)
					command.Dispose();
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
		}
		#endregion

		#region OnSendSuccess
		public void OnSendSuccess()
		{
			// Moves the message to Sent Items with status Done, clears the failure text and stamps
			// Sent with the current time before saving. Because the target folder is Sent Items,
			// the App.nw guard in Save lets this update through even when a GUID is stored. The
			// Outbox fixed folder is then passed to AppendUnreadItems.
			Folder fixedFolder = FolderManager.Instance.GetFixedFolder(Folder.FolderType.SentItems);
			this.Folder = fixedFolder;
			Status = MessageMTStatus.StatusType.Done;
			SendFailureDescription = null;
			Sent = new SmsDateTime(DateTime.Now);
			Save();
			FolderManager.Instance.AppendUnreadItems(FolderManager.Instance.GetFixedFolder(Folder.FolderType.Outbox));
		}

		public void OnSendFailure(string sendFailureDescription)
		{
			// Keeps the existing Sent object but marks it unset, so Save writes NULL. The failure
			// text goes through the setter, which replaces line feeds. Status SendFailed makes
			// Save skip the App.nw guard, and the folder is left as it is.
			this.Status = MessageMTStatus.StatusType.SendFailed;
			this.Sent.DateTimeSet=false;
			this.SendFailureDescription = sendFailureDescription;
			Save();
		}
		#endregion
		
		#region BuildRecipientsDisplayText
		/// <summary>
		/// Joins display texts with "; ", collecting contacts whose trimmed, lower-cased
		/// CustomField5 is "manual" separately and appending them after the others with a bare ";".
		/// A trailing ";" is added only when there are no manual entries. For example, [A, G] gives
		/// "A; G;", [A, M1, G, M2] gives "A; G;M1; M2", manual entries alone give "M1; M2", and an
		/// empty list gives "".
		/// </summary>
		public static string BuildRecipientsDisplayText(ArrayList recipientsList)
		{
			StringBuilder recipientsDisplayTextBuilder = new StringBuilder();
			StringBuilder manualnumList = new StringBuilder();
			foreach (Recipient recipient in recipientsList)
			{
				if(recipient.GetRecipientType()==Recipient.RecipientType.Contact)
				{
					ContactRecipient crd = (ContactRecipient)recipient;
					if(crd.CustomField5.Trim().ToLower()=="manual")
					{
						if(manualnumList.Length>0)
							manualnumList.Append(("; "));
						
						manualnumList.Append(recipient.GetDisplayText());
					}
					else
					{
						if (recipientsDisplayTextBuilder.Length > 0)
							recipientsDisplayTextBuilder.Append("; ");
						recipientsDisplayTextBuilder.Append(recipient.GetDisplayText());
					}
				}
				else
				{
					if (recipientsDisplayTextBuilder.Length > 0)
						recipientsDisplayTextBuilder.Append("; ");
					recipientsDisplayTextBuilder.Append(recipient.GetDisplayText());
				}
			}
			if(manualnumList.Length>0)
			{
				if(recipientsDisplayTextBuilder.ToString().Length>0)
					return recipientsDisplayTextBuilder.ToString()+";"+manualnumList.ToString();
				else
					return manualnumList.ToString();
			}
			else
			{
				if(recipientsDisplayTextBuilder.ToString().Length>0)
					return recipientsDisplayTextBuilder.ToString()+";";
				else
					return recipientsDisplayTextBuilder.ToString();
			}
		}
		#endregion

		#region SaveTransactionId
		/// <summary>
		/// Saves the transaction id to the MT A2P
		/// </summary>
		/// <returns></returns>
		public void SaveTransactionId()
		{
			// Writes only transaction_id for the current ID through DatabaseManager.ExecSQLNoRec,
			// outside any Save transaction. Besides an update through Save, this is how the value
			// reaches a row that was created by an insert.
			string sql = "update t_message_mt set transaction_id=" + transaction_id.ToString() + " where id=" + ID;
			DatabaseManager.Instance.ExecSQLNoRec(sql);
		}
		#endregion
	}
}
