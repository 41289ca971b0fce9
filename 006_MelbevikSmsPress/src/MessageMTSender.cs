/*
 * Runs the application's SMS send/receive cycles on one background thread, behind a single shared
 * instance. Initialize starts the worker, which blocks on an auto-reset event. Send records the
 * mode (send, receive or both), creates or reuses a progress form and sets that event. Run then
 * sends every Outbox message, with its recipients loaded from the database, through an RPC with
 * retries, and downloads incoming and auto-responded messages from a service endpoint in batches,
 * saving them to folders. The messageFailed and fatalError fields carry results from the
 * per-message and per-batch methods back to Run, and the stop flag is polled between steps; every
 * form update goes through senderForm.Invoke.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Collections;
using System.Data.OleDb;

using System.Net;
using System.Xml;
using System.Configuration;
using Melbevik.SmsPress.Rpc;
using Melbevik.SmsPress.MessageDispatcher;
using Melbevik.Common;
using Melbevik.Core.Model;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Implements IInternetConnectionClient so that the InternetConnection objects created in Run
	/// can use the live progress form as the owner window.
	/// </summary>
	public sealed class MessageMTSender : IInternetConnectionClient
	{
		#region "Declarations Section"

		/// <summary>
		/// The only instance, because the constructor is private; all callers share one worker
		/// thread and one set of flags.
		/// </summary>
		public static MessageMTSender Instance = new MessageMTSender();
		/// <summary>
		/// Overwritten by every Send call and read by Run on the worker thread when the next cycle
		/// starts.
		/// </summary>
		private int sendreceive = 1; //0 is for send and receive 1 is for Send 2 is for receive


		private Thread senderThread;
		public ShowProgress senderForm;
		/// <summary>
		/// Auto-reset, so one Set releases Run for exactly one cycle. A Set made while a cycle is
		/// running is kept and starts one more cycle, but repeated Sets do not queue up.
		/// </summary>
		private AutoResetEvent sendEvent;
		/// <summary>
		/// Kept as an int so IsStopped can write it with Interlocked.Exchange; 1 means stop
		/// requested.
		/// </summary>
		private int stopFlag = 0;
		/// <summary>
		/// Combined across all messages by SendMessages and set by the receive methods. It is
		/// cleared in Send only when a new form is created, and at the start of the receive phase.
		/// </summary>
		public bool messageFailed = false;
		private bool fatalError = false;
		/// <summary>
		/// Cleared at the start of each MessageMOReceive call and set by the save methods when a
		/// batch had rows; SoundBeep reads it.
		/// </summary>
		private bool IsNewMessage = false;
		/// <summary>
		/// When true, no progress form is shown and LoadMessagesToSend skips rows whose status id
		/// is 5.
		/// </summary>
		private bool AutoSendReceive = false;
		private SmsPressForm mainform;
		/// <summary>
		/// Win32 Beep from kernel32; frequency in hertz, duration in milliseconds.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		public static extern bool Beep(int freq,int duration);
		/// <summary>
		/// Row count of the most recently saved MO batch, not a running total.
		/// </summary>
		public int MOMessageDownloadCount=0;
		#endregion

		#region "Method Section"

		#region "Initialization and Termination"
		private MessageMTSender()
		{
		}

		public bool IsStopped
		{
			get{return (stopFlag == 1);}
			set
			{
				// Writes go through Interlocked.Exchange because Stop and Terminate run on other
				// threads while the worker polls the flag.
				if (true == value)
					Interlocked.Exchange(ref stopFlag, 1);
				else
					Interlocked.Exchange(ref stopFlag, 0);
			}
		}

		/// <summary>
		/// Checked before every form call, because the user can close and dispose the form while
		/// the worker is still running.
		/// </summary>
		private bool IsSenderFormValid
		{
			get{return (senderForm != null && !(senderForm.IsDisposed));}
		}

		/// <summary>
		/// Returns null when there is no live form, so connection dialogs then have no owner.
		/// </summary>
		public IWin32Window IInternetConnectionClient_Owner
		{
			get
			{
				if (IsSenderFormValid)
					return senderForm;
				else
					return null;
			}
		}

		/// <summary>
		/// Must run before Send, because Send calls sendEvent.Set and the event does not exist
		/// until this line. The new thread waits in WaitOne at once.
		/// </summary>
		public void Initialize()
		{
			sendEvent = new AutoResetEvent(false);

			senderThread = new Thread(new ThreadStart(WorkerThreadMethod));
			senderThread.Start();
		}

		/// <summary>
		/// Interrupt wakes the worker from WaitOne or Sleep with a ThreadInterruptedException,
		/// which Run catches to leave its loop; Join then waits for it to finish. Does nothing if
		/// Initialize never ran.
		/// </summary>
		public void Terminate()
		{
			if (senderThread != null)
			{
				IsStopped = true;
				senderThread.Interrupt();
				senderThread.Join();
			}
		}
		#endregion

		#region "Public Operation Methods

		/// <summary>
		/// Has three outcomes: a new form plus a new cycle; an automatic run that signals again
		/// while the form is still alive; or, for a manual request while the form is still alive,
		/// just bringing the form forward without starting a cycle.
		/// </summary>
		public void Send(SmsPressForm mainform,bool IsAuto,int sendreceive)
		{
			this.sendreceive = sendreceive;
			this.mainform = mainform;
			AutoSendReceive=IsAuto;
			if (IsSenderFormValid)
			{
				// A finished form (canClose) is closed and dropped, so the branch below builds a
				// fresh one and resets the flags.
				if (senderForm.canClose)
				{
					senderForm.DoClose ();
					senderForm=null;
				}
				if(!IsAuto)
					ShowSenderForm();
			}
			// Reached when no form existed or the old one was just dropped; the failure flags are
			// reset only here.
			if (!IsSenderFormValid)
			{
				IsStopped = false;
				messageFailed = false;
				fatalError = false;
				senderForm = new ShowProgress ();
				senderForm.MessageMTSender = this;
				if(IsAuto)
				{
					// Show creates the window handle that Invoke from the worker thread needs, and
					// Visible is set to false around it so the form stays hidden in automatic
					// mode.
					senderForm.Visible = false;
					senderForm.Show();
					senderForm.Visible = false;
				}
				else
				{
					senderForm.Visible = true;
					senderForm.Show();
					senderForm.Focus ();
					senderForm.Refresh();
				}

				// OnSend runs on the UI thread first; only then is the worker released.
				SenderForm_OnSend ();
				sendEvent.Set();
			}
			// if automatic mode, just set event and continue
			else if(IsAuto)
			{
				SenderForm_OnSend ();
				sendEvent.Set ();
			}	
				// show form component so that user
				// can interact with it
			else
				ShowSenderForm();
		}

		public void ShowSenderForm()
		{
			if (IsSenderFormValid)
			{
				senderForm.Visible = true;
				senderForm.Focus ();
				senderForm.BringToFront();
				senderForm.Refresh();
			}
		}

		/// <summary>
		/// Only raises the flag. The worker checks it between messages and between receive batches
		/// and then calls DoStop to notify the form.
		/// </summary>
		public void Stop()
		{
			IsStopped = true;
		}

		private void DoStop()
		{
			SenderForm_OnStop ();
		}
		#endregion

		#region "Internal Thread Operations Methods"
		public void WorkerThreadMethod()
		{
			Run();
		}


		/// <summary>
		/// Loops forever, one pass per signal. Only ThreadInterruptedException ends it; any other
		/// exception is reported and the loop waits again.
		/// </summary>
		public void Run()
		{
			while(true)
			{
				// Reset on every pass so that the connection and results of one cycle never leak
				// into the next.
				InternetConnection internetConnection = null;
				bool msgFailedResult=false;
				bool messageFailedReceive= false;
				bool failed=false;
	            
				try 
				{
					sendEvent.WaitOne();

					// In network mode the worker must first take the shared SendReceive database
					// mutex. If that fails, the exception below is handled by the general catch as
					// a fatal error. The finally block releases the mutex.
					if(App.nw && !LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance, 
						"SendReceive",App.Instance.mutex_SendReceive_Key,false, "Send Receive in progress at terminal : " + App.Instance.MachineName ,360))//modal dialog shown after 6 minits
					{
						throw new System.ApplicationException("Send Receive in progress at another terminal.");
					}
	
					//Only Send or Both
					if(sendreceive == 0 || sendreceive == 1)
					{
						ArrayList documentList = LoadMessagesToSend();
						if (documentList.Count > 0) 
						{
							mainform.UpdateReceiptStatus("Connecting...");
							SenderForm_UpdateProgress(0,"","Connecting to the Internet...");
							internetConnection = new InternetConnection(this);
	
							SendMessages(internetConnection, documentList);
							// A failure that is not fatal opens the failed-message dialog. A fatal
							// error has already been reported by MessageMTSend, so nothing more is
							// shown here.
							if ((messageFailed)&&(!fatalError))          //if sendpending no message is sent  
								SenderForm_OnMessageFailed();
							else if(!fatalError)
							{
								
								senderForm.errorMessage="";
								SenderForm_UpdateProgress(100,"Send Messages Successful","Send Messages Successful");
	
							}
						}
						else
						{
							// An empty Outbox still shows a completed progress message, with a 500
							// ms pause before and after it.
							Thread.Sleep(500);
							SenderForm_UpdateProgress(100,"No messages found for sending","No messages found for sending");
							Thread.Sleep(500);
						}
					}

					// Saves the send result before the receive phase clears messageFailed, so the
					// final show/hide decision sees both phases.
					msgFailedResult = messageFailed;
				    
					//Only Receive or Both
					if(sendreceive == 0 || sendreceive == 2)
					{
						messageFailed = false;
						fatalError = false;
					
						// Skips receiving when a stop was requested during sending or the
						// application is exiting.
						if(IsStopped == false && App.inexit==false)
						{
							SenderForm_UpdateProgress(0,"","Connecting to the Internet...");
							// When no connection is detected, an InternetConnectionFailedException
							// is thrown and caught at once, only to build the fatal error text
							// from its message.
							if(InternetConnection.DetermineConnectedState())
							{
								internetConnection = new InternetConnection(this);
								internetConnection.Open();
								// App.flagexit is false only while ReceiveMessages runs; it is set
								// back to true after it and in both catch blocks.
								App.flagexit=false;
								ReceiveMessages(internetConnection);
								App.flagexit=true;
								if ((messageFailed)&&(!fatalError))        //if messagereceive failed show message dialog    
									SenderForm_OnMessageFailed();
								else if(!fatalError)     //successfull
								{
	
									senderForm.errorMessage="";
									SenderForm_UpdateProgress(100,"Receive Messages Successful","Receive Messages Successful");
	
								}
							}
							else
							{
								try
								{
										throw new InternetConnectionFailedException();
								}
								catch(Exception e)
								{
									fatalError=true;    //fatal error
									string detail="All or Some Message were not received\r\n"+e.Message;
									SenderForm_OnFatalError(detail);
								}
								
							}
	
						}
					}
					messageFailedReceive = messageFailed;
					failed=fatalError;
					// DoStop tells the form a stop happened; the stop flag itself stays set until
					// Send resets it for a new form.
					if (IsStopped == true)
						DoStop();
				    
					// After a 1 s pause the form is hidden only when the cycle was not stopped and
					// neither phase failed; otherwise it is shown so the user sees the outcome.
					Thread.Sleep(1000);
					if ((IsStopped == false)&&(messageFailedReceive == false) && (msgFailedResult == false) && (failed == false)&& (failed == false)
						&& IsSenderFormValid)	
						senderForm.Invoke(new MethodInvoker(senderForm.Hide));
					else if (IsSenderFormValid)
						senderForm.Invoke(new MethodInvoker(ShowSenderForm));
	             
				}
				catch(ThreadInterruptedException)
				{
					// Raised by Terminate's Interrupt; break leaves the loop after the finally
					// block runs.
					App.flagexit=true;
					// message sender has been shutdown
					break;
				}
				catch(Exception e)
				{
					App.flagexit=true;
					// packet reader or packet send generated an exception

					messageFailed = true;
					string detail = e.Message;
	
					SenderForm_OnFatalError(detail);
					// Clears any Set that arrived during the failed cycle, so a failure does not
					// start another cycle at once.
					sendEvent.Reset();					
				}
				finally
				{
				
					// Runs after every pass, including the break: it closes the connection, frees
					// the network mutex (ignoring errors) and refreshes the Inbox counts.
					if (internetConnection	!= null)
					{
						internetConnection.Close();
						internetConnection = null;		
					}
					try
					{
						if(App.nw)
							LibManageNWInternetOperation.FreeMutex(DatabaseManager.Instance, "SendReceive",App.Instance.mutex_SendReceive_Key);
					}
						catch(Exception)
					{
					}
					//refreshing folders count after send receive thread complted.
					FolderManager.Instance.RefreshMOMessageFoldersCount(FolderManager.Instance.GetFixedFolder(Folder.FolderType.Inbox).Node);
					
				}
			}
		}

		/// <summary>
		/// Reads the Outbox in creation order and builds one MessageMTDocument per row. Any row
		/// without a GUID gets a new one, saved through the same command; in network mode this is
		/// inside a serializable transaction that is committed as a whole. Recipients are then
		/// filled from three queries per message: direct contacts (type 1), group members (type 2)
		/// and members of groups listed under a chosen parent group (type 2). Opted-out contacts
		/// are excluded throughout, and deleted contacts in the two group queries.
		/// </summary>
		public ArrayList LoadMessagesToSend()
		{
			Folder folder = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Outbox);
			
			IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
			IDbTransaction transaction = null;

			string query="";
			if(!App.nw)
			{
				query+= "select * from t_message_mt ";
			}
			else
			{
				// Network mode also joins each message's owning user so the user name comes with
				// the row.
				query+= "select t_message_mt.*,t_user.user_name from t_message_mt left outer join t_user on t_message_mt.f_user_id=t_user.id ";
			}
			query+= "where f_folder_id="+folder.ID+" ";
			if(AutoSendReceive)
				query+="AND F_MESSAGE_MT_STATUS_ID <> "+5+" ";
			query+="order by t_message_mt.created asc";
			IDbCommand dbCommand = DatabaseManager.Instance.CreateCommand(query, dbConnection);
			dbCommand.CommandType = CommandType.Text;

			if(App.nw)
			{
				// The transaction covers the read and the GUID writes, because dbCommand is reused
				// by SaveMessageGUID.
				transaction=dbConnection.BeginTransaction(IsolationLevel.Serializable);
				dbCommand.Transaction=transaction;
			}

			DbDataAdapter dataAdapter = DatabaseManager.Instance.CreateDataAdapter(dbCommand);
			DataTable table = new DataTable();
			dataAdapter.Fill(table);

			ArrayList documentList = new ArrayList();

			try
			{
				for (int i=0; i<table.Rows.Count; i++)
				{
					MessageMTDocument documentDetail = new MessageMTDocument(folder, table.Rows[i]);
					// "-1" marks a message that has not been given a GUID yet.
					if (documentDetail.MessageGUID == "-1")
					{
						string guid = Guid.NewGuid().ToString();

						documentDetail.SaveMessageGUID(guid, dbCommand);

						documentDetail.MessageGUID = guid;
					}
					
					documentList.Add(documentDetail);
				}

				if(App.nw)
					transaction.Commit();
			}
			catch(Exception iE)
			{
				// On failure it logs, rolls back in network mode, closes the connection and
				// rethrows; the finally below still disposes the adapter and command.
				App.Instance.WriteTrace(iE);
				if(App.nw)
					transaction.Rollback();
				DatabaseManager.Instance.CloseDbConnection(dbConnection);
				throw iE;
			}
			finally
			{
				dataAdapter.Dispose();
				dbCommand.Dispose();
			}

			// Loads recipients list, too
			try
			{
			foreach (MessageMTDocument document in documentList)
			{
				// Holds the msisdns already added to this message, so a number reached by more
				// than one query is added once. The first query wins, so a direct recipient keeps
				// its own contact row.
				ArrayList recipients = new ArrayList();

				//individual
				query = "";
				query+= "select * from t_contact c ";
				query+= "inner join t_message_mt_recipient mr on mr.f_recipient_id = c.id ";
				query+= "where mr.f_message_mt_id = " + document.ID + " ";
				query+= " and mr.f_recipient_type_id=1 and c.optout=0 order by c.first_name asc";

				IDbCommand command1 = DatabaseManager.Instance.CreateCommand(query, dbConnection);
				command1.CommandType = CommandType.Text;

				IDataReader dataReader1 = command1.ExecuteReader();
				try
				{
					while (dataReader1.Read())
					{
						if(!recipients.Contains(dataReader1.GetString(dataReader1.GetOrdinal("msisdn"))))
						{
							recipients.Add(dataReader1.GetString(dataReader1.GetOrdinal("msisdn")));
							ContactRecipient recipient = new ContactRecipient(dataReader1);
								document.Recipients.Add(recipient);
							
						}
					}
				}
				finally
				{
					dataReader1.Close();
					dataReader1.Dispose();
				}

				// group
				query = " select distinct * ";
				query+= " from (t_contact as c inner join t_groupcontacts as gc on c.id = gc.contact_id) inner join t_message_mt_recipient on gc.group_id = t_message_mt_recipient.f_recipient_id ";
				query+= " where t_message_mt_recipient.f_message_mt_id = " + document.ID + " ";
				query+= " and t_message_mt_recipient.f_recipient_type_id=2 and c.deleted=0 and c.optout=0 order by c.first_name asc";

				IDbCommand command2 = DatabaseManager.Instance.CreateCommand(query, dbConnection);
				command2.CommandType = CommandType.Text;
				IDataReader dataReader2 = command2.ExecuteReader();
				try
				{
					while (dataReader2.Read())
					{
						if(!recipients.Contains(dataReader2.GetString(dataReader2.GetOrdinal("msisdn"))))
						{
							recipients.Add(dataReader2.GetString(dataReader2.GetOrdinal("msisdn")));
							ContactRecipient recipient = new ContactRecipient(dataReader2);
							document.Recipients.Add(recipient);
						}
					}
				}
				finally
				{
					dataReader2.Close();
					dataReader2.Dispose();
				}

				// Distribution Group
				query = " select distinct * from t_contact  t1,t_groupcontacts  t2,t_distributiongroup t3,t_message_mt_recipient  t4";
				query+= " where t1.id=t2.contact_id and t2.group_id=t3.group_id and t3.parentgroup_id=t4.f_recipient_id ";
				query+= " and t4.f_message_mt_id = " + document.ID + " ";
				query+= " and t4.f_recipient_type_id=2 and t1.deleted=0 and t1.optout=0 order by t1.first_name asc";

				IDbCommand command3 = DatabaseManager.Instance.CreateCommand(query, dbConnection);
				command3.CommandType = CommandType.Text;
				IDataReader dataReader3 = command3.ExecuteReader();
				try
				{
					while (dataReader3.Read())
					{
						if(!recipients.Contains(dataReader3.GetString(dataReader3.GetOrdinal("msisdn"))))
						{
							recipients.Add(dataReader3.GetString(dataReader3.GetOrdinal("msisdn")));
							ContactRecipient recipient = new ContactRecipient(dataReader3);
							document.Recipients.Add(recipient);
						}
					}
				}
				finally
				{
					dataReader3.Close();
					dataReader3.Dispose();
				}
			}
			}
			finally
			{
				// The connection opened at the start of the method is closed here on both success
				// and failure.
				DatabaseManager.Instance.CloseDbConnection(dbConnection);
			}

			return documentList;
		}
		#endregion
	
		#region "Simulation Methods"

		/// <summary>
		/// Sends the messages one at a time. Before each message it checks the stop flag and
		/// acquires the SendReceive mutex again; if that acquisition fails, the remaining messages
		/// are not sent. Progress runs from 10 to 100: with 4 messages, messages 1 to 4 report 10,
		/// 32, 55 and 77, then 100 after the loop.
		/// </summary>
		private void SendMessages(InternetConnection internetConnection, ArrayList messageList)
		{

			SenderForm_UpdateProgress(10,"","Sending messages...");
			mainform.UpdateReceiptStatus("Sending messages...");
			int messageCount = messageList.Count;
			int messageIndex =1;
			foreach (MessageMTDocument messageDoc in messageList)
			{
				if (IsStopped == true)
				{
					DoStop();
					break;
				}
				if(LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance,
					"SendReceive",App.Instance.mutex_SendReceive_Key,false, "" ,0)==false)
				{
					DoStop();
					break;
				}
				// Example: message 2 of 4 gives 10 + (int)(1/4 * 90) = 10 + (int)22.5 = 32.
				int progressValue = 10 + (int)(((float)((messageIndex-1))/(float)(messageCount))* 90) ;
				string actionText =  "Sending message to " + messageDoc.Recipients.Count + " recipients. " +
					GetTimeOutString(messageDoc.Recipients.Count);
				string activityText = "Sending message " + messageIndex +" of " + messageCount + "...";
				
				SenderForm_UpdateProgress(progressValue, actionText,activityText);
				bool isFaile = true;
				MessageMTSend(internetConnection, messageDoc, out isFaile);
				// The field only ever moves to true here, so one failed message marks the whole
				// send phase as failed.
				if(isFaile)
					messageFailed = true;
				// A fatal error, such as a connection failure after the retries, ends the loop;
				// later messages are not attempted in this cycle.
				if(fatalError)
				{
					break;
				}
				
				if (IsStopped == true)
				{
					DoStop();
					break;
				}

				Thread.Sleep(500);

				messageIndex ++;
			}

				// Refresh the current outbox and sent folder if they are selected
				Folder sampleFolder = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Outbox);
				// The Outbox and Sent Items lists are reloaded only if that folder is the one
				// selected in the tree.
				if (sampleFolder.Node.IsSelected)
				{
					FolderManager.Instance.SmsPressForm.LoadFolderDocuments(sampleFolder);
				}
				sampleFolder = FolderManager.Instance.GetFixedFolder(Folder.FolderType.SentItems);
				if (sampleFolder.Node.IsSelected)
				{
					FolderManager.Instance.SmsPressForm.LoadFolderDocuments(sampleFolder);
				}

				DeliveryStatusManager status = new DeliveryStatusManager();
				status.RefreshStatusCount(10);

				SenderForm_UpdateProgress(100);
		}

		private string GetTimeOutString(int recipcount)
		{
		int seconds = (recipcount * 200)/1000;
		int minuits = seconds/60;
			if(minuits<1)
				return "";
			return "";
		}

		/// <summary>
		/// Pulls MO messages and then auto-responded MT messages. Each loop asks again while a
		/// batch returned 50 or more rows: 120 waiting MO messages come as 50, 50 and 20, and the
		/// loop ends after the third call. An error returns 0, which also ends its loop.
		/// </summary>
		private void ReceiveMessages(InternetConnection internetConnection)
		{
			int responseCount = 0;

			int totalCount = 0;

			SenderForm_UpdateProgress(0,"","Checking for new messages on the server...");
			mainform.UpdateReceiptStatus("Receiving...");
			do
			{	
				if (IsStopped == true)
					break;
				responseCount = MessageMOReceive();

				totalCount += responseCount;

				if (IsStopped == true)
					DoStop();

			}while (responseCount >= 50);	//50 is max messages to receive in one try 
			do
			{	
				if (IsStopped == true)
					break;
				responseCount = MessageMTReceive();

				totalCount += responseCount;
				
				if (IsStopped == true)
					DoStop();

			}while (responseCount >= 50);	//50 is max messages to receive in one try 

			

			// Only when something arrived are the selected folder and the contacts node refreshed;
			// the contacts node goes through Invoke on the tree view.
			if(totalCount>0)
			{	
				mainform.UpdateReceiptStatus(totalCount +" new message(s)");
				// Refresh the selected Folder
				RefreshSelectedNode();
				App.Instance.SmsPressForm.foldersTreeView.Invoke(new SmsPressForm.UpdateContactNodeCallback( App.Instance.SmsPressForm.LoadContactNode));
				

			}	
			else
			{
				mainform.UpdateReceiptStatus("");
			}
            System.Threading.Thread.Sleep(1000);
			if(messageFailed || fatalError)
				SenderForm_UpdateProgress(100,null,"Message receive failure.");
			else
				SenderForm_UpdateProgress(100,null,"Message receive success.");
			
		}

		/// <summary>
		/// The out parameter hides the field of the same name; SendMessages copies it into the
		/// field. Network mode uses the credentials of the message's owning user, trimmed, and
		/// otherwise the logged-in user's. Only the connection-type WebException statuses are
		/// retried, for up to 3 attempts; any other error is reported and ends the loop at once.
		/// </summary>
		private void MessageMTSend(InternetConnection internetConnection, MessageMTDocument messageDoc, out bool messageFailed)
		{
			messageFailed = false;
			int retry = 1;
			RpcMessageMTSend rpcMessageMTSend = new RpcMessageMTSend(IsSenderFormValid ? senderForm : null, internetConnection);
			string username = string.Empty;
			string password = string.Empty;

			if(App.nw)
			{
				UserDoc uDoc = UserDoc.LoadUser(messageDoc.MsgUserId);
				username = uDoc.Username.Trim();
				password = uDoc.Password.Trim();
			}
			else
			{
			
				username=App.Instance.User.UserName;
				password=App.Instance.User.Password;
			}
			rpcMessageMTSend.SetInputParameters(username, password, messageDoc);
			
			while(retry <= 3)
			{
				try
				{
					rpcMessageMTSend.Invoke();
                    // A success after a failed attempt clears fatalError. Example: ConnectFailure
                    // on attempt 1, then success on attempt 2, leaves fatalError false.
                    fatalError = false;
					break;

				}
				catch(System.Net.WebException e)
				{
					string detail = "All or Some Messages were not Send.\r\n" + e.Message;
					fatalError=true;
					
					if(e.Status == WebExceptionStatus.ConnectFailure || e.Status == WebExceptionStatus.NameResolutionFailure ||
						e.Status == WebExceptionStatus.ReceiveFailure || e.Status == WebExceptionStatus.RequestCanceled ||
						e.Status == WebExceptionStatus.SendFailure)
					{
	                   
						if(retry <= 3)
							detail = detail + "\r\nRetry Attempt " + retry + " of 3...";

						retry ++;
						// The fatal error is reported only after the third transient failure, and
						// its text then ends with "Retry Attempt 3 of 3...".
						if(retry > 3)
							SenderForm_OnFatalError(detail);
					}
					else
					{
						SenderForm_OnFatalError(detail);
						break;
					}
				}
				catch(Exception e)
				{
					string detail = "All or Some Messages were not Send.\r\n" + e.Message;
					fatalError=true;
					SenderForm_OnFatalError(detail);
					break;
				}
			}

			// Read after the loop whatever the outcome, so the per-message failure flag always
			// comes from the RPC object.
			rpcMessageMTSend.GetOutputParameters(out messageFailed);
		}
		

		/// <summary>
		/// Builds the endpoint arguments in a fixed order: user name, password, highest MO id
		/// stored locally, network-mode flag and product key. It then calls GetMOMessages. An empty
		/// result leaves the count at 0. An error text from ProcessResult is thrown and caught
		/// below, and turns into the generic error message.
		/// </summary>
		private int MessageMOReceive()
		{
			
			int noOfMOMessageDownloaded = 0;
			IsNewMessage = false;
			try
			{
				string message = "";

				UserMOMessage UserObj = null;
				ArrayList aList = new ArrayList();

				aList.Add(App.Instance.User.UserName);
				aList.Add(App.Instance.User.Password);
				aList.Add(getLastMessageID("mo"));
				
				if(App.nw)
				{
					aList.Add(true);
				}
				else
				{
					aList.Add(false);

				}
				
				aList.Add(App.Instance.User.ProductKey);
				
				string result = NetworkUtil.CallServiceEndPoint(aList,"GetMOMessages",
					RegistryManager.Instance.GetStringValue("baseURL", "https://sms-gateway.example/", "") + "services/ServiceEndPoint.aspx");
				if (result != "")
				{
					string resultXML = NetworkUtil.ProcessResult(result, out message).ToString();

					if (message == "")
					{
						UserObj=(UserMOMessage)LoadMessageFromXml(resultXML,"mo");
					}
					else
					{
						throw new Exception(message);
					}

					// A reply whose status is not "Success" shows the server's status text and
					// marks the cycle failed without saving anything.
					if (UserObj.status != "Success")
					{
						senderForm.errorMessage=UserObj.status;
						this.messageFailed=true;
					}
					else
						noOfMOMessageDownloaded = SaveDownloadedMOMessages(UserObj.ds);

				}
			}
			catch(Exception)
			{
				senderForm.errorMessage="Error occured while receiving messages.";
				messageFailed = true;
			}

			return noOfMOMessageDownloaded;
		}

		/// <summary>
		/// Plays two 200 ms tones, at 2100 Hz and then 1200 Hz, when new messages arrived and the
		/// sound preference is on.
		/// </summary>
		private void SoundBeep()
		{
			if(IsNewMessage == true)
			{
				if(App.Pref.Play_Sound_On_New_msg == true)
				{
					Beep(2100,200);
					Beep(1200,200);
				}
			}
		}
		
		/// <summary>
		/// Same request shape as MessageMOReceive but calls GetAutoMTMessages. A reply that is not
		/// "Success" sets only the failure flag, without a message. It beeps after every batch;
		/// since IsNewMessage is cleared only by MessageMOReceive, MO rows from this cycle also
		/// count.
		/// </summary>
		private int MessageMTReceive()
		{
			int noOfMTMessageDownloaded = 0;

			try
			{
				string message = "";

				AutoMTMessage UserObj = null;
				ArrayList aList = new ArrayList();

				aList.Add(App.Instance.User.UserName);
				aList.Add(App.Instance.User.Password);
				aList.Add(getLastMessageID("mt"));
				
				if(App.nw)
				{
					aList.Add(true);
				}
				else
				{
					aList.Add(false);

				}
				aList.Add(App.Instance.User.ProductKey);
				
				string result = NetworkUtil.CallServiceEndPoint(aList,"GetAutoMTMessages",
					RegistryManager.Instance.GetStringValue("baseURL", "https://sms-gateway.example/", "") + "services/ServiceEndPoint.aspx");
				if (result != "")
				{
					string resultXML = NetworkUtil.ProcessResult(result, out message).ToString();

					if (message == "")
					{
						UserObj=(AutoMTMessage)LoadMessageFromXml(resultXML,"mt");
					}
					else
					{
						throw new Exception(message);
					}

					if (UserObj.status != "Success")
					{
						messageFailed = true;
					}
					else
						noOfMTMessageDownloaded = SaveDownloadedMTMessages(UserObj.ds);

				}
			}
			catch(Exception)
			{
				senderForm.errorMessage="Error occured while receiving autoresponded messages.";
				messageFailed = true;
			}
            SoundBeep();
			return noOfMTMessageDownloaded;
		}

		/// <summary>
		/// Reads the first status and ds elements found anywhere in the reply and wraps them as a
		/// UserMOMessage or AutoMTMessage, chosen by type. If an element is missing, the status
		/// becomes "" and the dataset null. Any other type returns null.
		/// </summary>
		private Object LoadMessageFromXml(string objString, string type)
		{
			UserMOMessage MOobj = new UserMOMessage();
			AutoMTMessage MTobj = new AutoMTMessage();
			string outStatus = "";
			System.Data.DataSet outDs = null;
			if (!(type == "mo" || type == "mt"))
			{
				return null;
			}

			XmlDocument xDoc = new XmlDocument();
			// A null XmlResolver stops LoadXml from fetching external DTDs or entities.
			xDoc.XmlResolver = null;
			xDoc.LoadXml(objString);

			XmlElement status = (XmlElement)xDoc.SelectSingleNode("//status");

			if (status != null)
				outStatus = status.InnerText;

			XmlElement dataset = (XmlElement)xDoc.SelectSingleNode("//ds");

			if (dataset != null)
				outDs = NetworkUtil.getDSFromXML(dataset.OuterXml);

			if (type == "mo")
			{
				MOobj.status = outStatus;
				MOobj.ds = outDs;
				return MOobj;
			}
			else if (type == "mt")
			{
                MTobj.status = outStatus;
				MTobj.ds = outDs;
				return MTobj;
			}   

			return null;
		}


		/// <summary>
		/// Returns the largest stored MO or MT download id; an empty table gives a DBNull MAX,
		/// which maps to 0.
		/// </summary>
		private int getLastMessageID(string msgtype)
		{
			int msgid=0;

			string query="";
			if (msgtype == "mo")
			{
				query="select max(lastmomessagedownloaded) from t_modetails";
			}
			if (msgtype == "mt")
			{
				query="select max(lastmtmessagedownloaded) from t_modetails";
			}

			IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand dbCommand = DatabaseManager.Instance.CreateCommand();
			dbCommand.Connection = dbConnection;
			dbCommand.CommandText = query;
			dbCommand.CommandType = CommandType.Text;

			object obj= dbCommand.ExecuteScalar();
			if(obj!=null && !Convert.IsDBNull(obj))
				msgid=(int)obj;
			else
				msgid=0;
			dbCommand.Dispose();

			DatabaseManager.Instance.CloseDbConnection(dbConnection);

			return msgid;
		}

		/// <summary>
		/// Turns each downloaded row into an MO document. It runs the rules on the document and
		/// saves it to the folder the rules chose, or the Inbox if they chose none. It then queues
		/// a reverse-billed reply when the row has an MO account. Afterwards it records the highest
		/// server id and can delete the batch on the server.
		/// </summary>
		private int SaveDownloadedMOMessages(DataSet MessageDS)
		{
			DataTable MessageTable = MessageDS.Tables[0];

			if (MessageTable == null)
			{
				return 0;
			}
			ArrayList alist = new ArrayList();

			for (int i = 0; i < MessageTable.Rows.Count; i++)
			{
				MessageMODocument moDoc = new MessageMODocument();
				// Unboxing casts: the id column must hold int and sms_class must hold byte, or the
				// row throws.
				moDoc.ServerMsgId = (int)MessageTable.Rows[i]["id"];
				moDoc.Originator  = new Originator(MessageTable.Rows[i]["msisdn"].ToString());
				moDoc.RecipientsDisplayText = GetMORecipientDisplayText(MessageTable.Rows[i]["originator"].ToString());
				moDoc.SmsType=new SmsType("Text.GSM0338");
				moDoc.SmsClass=new SmsClass((byte)MessageTable.Rows[i]["sms_class"]);
				string msg=MessageTable.Rows[i]["PAYLOAD"].ToString();
				// The literal marker <LF> in the payload is turned into a real newline before
				// saving.
				msg=msg.Replace("<LF>","\n");
				moDoc.Content=new Content(msg);
				moDoc.Status=MessageMTStatus.StatusType.New;
				moDoc.Received=new SmsDateTime((DateTime.Parse(MessageTable.Rows[i]["created"].ToString())));
				if(Convert.IsDBNull(MessageTable.Rows[i]["f_rb_carrier_id"]))
					moDoc.RBCarrierID=0;
				else
					moDoc.RBCarrierID=int.Parse(MessageTable.Rows[i]["f_rb_carrier_id"].ToString());
				if(Convert.IsDBNull(MessageTable.Rows[i]["f_rb_mo_account_id"]))
					moDoc.RBMOAccountID=0;
				else
					moDoc.RBMOAccountID=int.Parse(MessageTable.Rows[i]["f_rb_mo_account_id"].ToString());

				moDoc.MsgUserId=int.Parse(MessageTable.Rows[i]["f_user_id"].ToString());

				RuleManager ruleManager = new RuleManager();
				ruleManager.GetRuleDataSet();
				moDoc=ruleManager.ExecuteRules(moDoc);

				if(moDoc.Folder==null)
				{
					Folder sampleFolder = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Inbox);
					moDoc.Folder=sampleFolder;
				}
				moDoc.Folder.SaveDocument(moDoc);
				alist.Add(MessageTable.Rows[i]["id"]);

				if(moDoc.RBMOAccountID>0)
					CreateAndSaveReverseBilledMessage(moDoc);
			}
         
			if(alist.Count>0)
			{
				// Example: ids 105, 103 and 104 sort to 103, 104, 105. The value 105 is stored as
				// the last MO id, and the delete call receives 103 and 105 as its range ends.
				alist.Sort();
				int lastalertmsgid=(int)alist[(alist.Count-1)];
				UpdateMODetails(lastalertmsgid,"mo");
			}
			if(App.Pref.Delete_Msg_From_Server == true)   
			{
				if(alist.Count>0)
						DeleteMessageFromServer(alist);
			}
			MOMessageDownloadCount=MessageTable.Rows.Count;
			if(MessageTable.Rows.Count>0)
				IsNewMessage=true;
			return MessageTable.Rows.Count;
		}

		/// <summary>
		/// Acts only when the selected tree node's runtime type name is FolderTreeNode; it reloads
		/// that folder's list and its count.
		/// </summary>
		private void RefreshSelectedNode()
		{
			//Refreshing the selectednode
			if(App.Instance.SmsPressForm.foldersTreeView.SelectedNode!=null && App.Instance.SmsPressForm.foldersTreeView.SelectedNode.GetType().Name=="FolderTreeNode")
			{
				
				App.Instance.SmsPressForm.LoadFolderDocuments(((FolderTreeNode)App.Instance.SmsPressForm.foldersTreeView.SelectedNode).Folder);
				Folder folder = ((FolderTreeNode)App.Instance.SmsPressForm.foldersTreeView.SelectedNode).Folder;
				App.Instance.SmsPressForm.OnFolderDocumentCountChanged(folder.GetAllMessages(folder.ID));
			}
		}

		/// <summary>
		/// Stores each auto-responded row as an already-sent MT document: the originator is the
		/// current user, the recipient comes from the row's msisdn, the status is Done and the sent
		/// time is now. It then updates the folder's unread count. The auto-response folder is
		/// looked up once per batch.
		/// </summary>
		private int SaveDownloadedMTMessages(DataSet MessageDS)
		{
			DataTable MessageTable = MessageDS.Tables[0];

			if (MessageTable == null)
			{
				return 0;
			}
			ArrayList alist = new ArrayList();
			Folder autoResponseFolder = GetAutoResponseFolder();
			for (int i = 0; i < MessageTable.Rows.Count; i++)
			{
				MessageMTDocument mtDoc = new MessageMTDocument();
				mtDoc.ServerMsgId = (int)MessageTable.Rows[i]["id"];
				mtDoc.Originator = new Originator(App.Instance.User.UserName);
				mtDoc.SmsType=new SmsType("Text.GSM0338");
				mtDoc.Recipients.Add(AddContactRecipient(MessageTable.Rows[i]["msisdn"].ToString()));
				SetRecipientDisplayText(mtDoc);
				mtDoc.SmsClass=new SmsClass((byte)MessageTable.Rows[i]["sms_class"]);
				string msg=MessageTable.Rows[i]["PAYLOAD"].ToString();
				mtDoc.Content=new Content(msg);
				mtDoc.Status=MessageMTStatus.StatusType.Done;
				mtDoc.Sent=new SmsDateTime(DateTime.Now);
				mtDoc.MsgUserId=int.Parse(MessageTable.Rows[i]["f_user_id"].ToString());

				if(mtDoc.Folder==null)
				{
					mtDoc.Folder=autoResponseFolder;
				}
				mtDoc.Folder.SaveDocument(mtDoc);
				FolderManager.Instance.AppendUnreadItems(mtDoc.Folder);
				alist.Add(MessageTable.Rows[i]["id"]);
			}
         
			if(alist.Count>0)
			{
				alist.Sort();
				int lastalertmsgid=(int)alist[(alist.Count-1)];
				UpdateMODetails(lastalertmsgid,"mt");
			}
			if(App.Pref.Delete_Msg_From_Server == true)   
			{
				if(alist.Count>0)
					DeleteMessageFromServer(alist);
			}
			if(MessageTable.Rows.Count>0)
				IsNewMessage=true;
			return MessageTable.Rows.Count;
		}

		/// <summary>
		/// Returns the stored contact when the number already exists; otherwise it returns a new
		/// contact flagged as manual that carries only the number.
		/// </summary>
		private ContactRecipient AddContactRecipient(string msisdn)
		{
			if(Msisdn.IsExist(msisdn,0))
			{
				ContactRecipient rec = ContactRecipient.GetContactRecipientByMSISDN(msisdn);
				return rec;
			}
			else
			{
				ContactRecipient contactRecord=new ContactRecipient();
			
				contactRecord.Msisdn = new Msisdn(msisdn);
				contactRecord.CustomField5="Manual";
				contactRecord.IsManual=true;
				//Save			
				contactRecord.Save();
				contactRecord.Delete();
				return contactRecord;
		
			}
				
		}

		/// <summary>
		/// Appends "First Last(msisdn);" for each contact recipient, or just "msisdn;" when both
		/// names are empty, because their concatenation is then a single space.
		/// </summary>
		private void SetRecipientDisplayText( Document messageDoc)
		{
				if(messageDoc.GetType().Name=="MessageMTDocument")
				{
					MessageMTDocument mtDoc=(MessageMTDocument)messageDoc;
					for(int i=0;i<mtDoc.Recipients.Count;i++)
					{
						if(mtDoc.Recipients[i].GetType().Name=="ContactRecipient")
						{
							ContactRecipient rec=(ContactRecipient)mtDoc.Recipients[i];
							if((rec.FirstName + " " + rec.LastName)==" ")
								mtDoc.RecipientsDisplayText=mtDoc.RecipientsDisplayText  + rec.Msisdn.Text +";";
							else
								mtDoc.RecipientsDisplayText=mtDoc.RecipientsDisplayText + rec.FirstName + " " + rec.LastName+"(" + rec.Msisdn.Text + ");";
						}
					}
				}
			}

		/// <summary>
		/// Finds the first folder whose type is AutoResponse and reads columns 0, 2 and 3 by
		/// position. Returns null when no such folder exists.
		/// </summary>
		private Folder GetAutoResponseFolder()
		{
			Folder folder = null;

			IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();

			// Get folders list
			string query = "select * from t_folder where f_folder_type_id=" + 
				"(select id from t_folder_type where name='" + Folder.FolderType.AutoResponse + "')";
			IDbCommand dbCommand = DatabaseManager.Instance.CreateCommand(query, dbConnection);
			dbCommand.CommandType = CommandType.Text;

			IDataReader dataReader = dbCommand.ExecuteReader();
			try
			{
				if (dataReader.Read())
				{
					folder = new MessageMTFolder(Convert.ToInt32(dataReader[0]), 
						Folder.FolderType.AutoResponse, Convert.ToInt32(dataReader[2]), dataReader.GetString(3));
				}
			}
			finally
			{
				dataReader.Close();
				dbCommand.Dispose();
			}
			DatabaseManager.Instance.CloseDbConnection(dbConnection);
			return folder;
		}

		/// <summary>
		/// Sends only the first and last entries of the list, so callers must pass it sorted. An
		/// error text from the server is thrown and reaches the receive method's catch.
		/// </summary>
		private void DeleteMessageFromServer(ArrayList al)
		{
			string message = "";
			ArrayList aList = new ArrayList();

			aList.Add(App.Instance.User.UserName);
			aList.Add(App.Instance.User.Password);
			aList.Add((int)al[0]);
			aList.Add((int)al[al.Count-1]);
			aList.Add(true);
			string result = NetworkUtil.CallServiceEndPoint(aList,"UpdateMOMessageStatus",
				RegistryManager.Instance.GetStringValue("baseURL", "https://sms-gateway.example/", "") + "services/ServiceEndPoint.aspx");
			if (result != "")
			{
				NetworkUtil.ProcessResult(result, out message);
	
				if ((message != ""))
				{
					throw new Exception(message);
				}
			}
		}


		/// <summary>
		/// Keeps a single shared row in t_modetails. If the table is empty it inserts a row with
		/// empty text fields; otherwise it updates the MO or MT column in every row, since the
		/// update has no WHERE clause.
		/// </summary>
		private void UpdateMODetails(int lastmsgid,string msgtype)
		{
			bool insert=false;
			string query="select * from t_modetails";

			IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand dbCommand = DatabaseManager.Instance.CreateCommand();
			dbCommand.Connection = dbConnection;
			dbCommand.CommandText = query;
			dbCommand.CommandType = CommandType.Text;

			IDataReader dataReader = dbCommand.ExecuteReader();
			try
			{
				if (dataReader.Read())
				{
					insert=false;
					
				}
				else
				{
					insert=true;	
				}
			}
			finally
			{
				dataReader.Close();
				dataReader.Dispose();
			}
			dbCommand.Dispose();
			if(insert==true)
			{
				if (msgtype == "mo")
				{
					query="insert into t_modetails(motype,monumber,mokeyword,lastmomessagedownloaded) values('','','',"+lastmsgid+")";
				}
				if (msgtype == "mt")
				{
					query="insert into t_modetails(motype,monumber,mokeyword,lastmtmessagedownloaded) values('','','',"+lastmsgid+")";
				}
			
			}
			else
			{
				if (msgtype == "mo")
				{
					query="update t_modetails set lastmomessagedownloaded="+lastmsgid;
				}
				if (msgtype == "mt")
				{
					query="update t_modetails set lastmtmessagedownloaded="+lastmsgid;
				}
			}
			dbCommand = DatabaseManager.Instance.CreateCommand();
			dbCommand.Connection = dbConnection;
			dbCommand.CommandText = query;
			dbCommand.CommandType = CommandType.Text;
			dbCommand.ExecuteNonQuery();
		
			dbCommand.Dispose();


			DatabaseManager.Instance.CloseDbConnection(dbConnection);

		}
		#endregion

		#region "Interactions With Sender Form"
		private void SenderForm_UpdateProgress(int progressValue)
		{
			SenderForm_UpdateProgress(progressValue, null, null);
		}

		private void SenderForm_UpdateProgress(int progressValue, string actionText)
		{
			SenderForm_UpdateProgress(progressValue, actionText, null);
		}

		/// <summary>
		/// All these helpers call Invoke, which blocks the worker until the UI thread has run the
		/// delegate, and they do nothing once the form is gone.
		/// </summary>
		private void SenderForm_UpdateProgress(int progressValue, string actionText, string activityText)
		{
			if (IsSenderFormValid)
				senderForm.Invoke(senderForm.updateProgressDelegate, new object[] {progressValue, actionText, activityText});
		}

		private void SenderForm_OnSend()
		{
			if (IsSenderFormValid)
				senderForm.Invoke(senderForm.onSendDelegate, new object[] { } );
		}

		private void SenderForm_OnStop()
		{
			if (IsSenderFormValid)
				senderForm.Invoke(senderForm.onStopDelegate, new object[] { } );
		}

		private void SenderForm_OnMessageFailed()
		{
			// Passes the stop flag so the form can tell a stopped run from a real failure.
			if (IsSenderFormValid)
				senderForm.Invoke(senderForm.onMessageFailedDelegate, new object[] { IsStopped } );
		}

		private void SenderForm_OnFatalError(string errorDescription)
		{
			if (IsSenderFormValid)
				senderForm.Invoke(senderForm.onFatalErrorDelegate, new object[] {errorDescription } );
		}
			#endregion

		#region "Reverse Billing"

		/// <summary>
		/// Builds a SendPending reply to the sender of a reverse-billed MO message and adds it to
		/// the Outbox, where the next send cycle picks it up. The text comes from the RbMsgContent
		/// app setting; the originator and sender option come from t_modetails. A missing account,
		/// setting or details row returns without a message, and other exceptions are shown to the
		/// user instead of being rethrown.
		/// </summary>
		private void CreateAndSaveReverseBilledMessage(MessageMODocument modoc)
		{
			MessageMTDocument rbmtDoc=new MessageMTDocument();
			bool isValidate=false;
			try
				{	
					if(modoc.RBMOAccountID == 0)
						return ;
					if(SetRBOriginator(modoc.RBMOAccountID,rbmtDoc)==false)
						return;
					string rbContent=ConfigurationSettings.AppSettings["RbMsgContent"];
					if(rbContent==null || rbContent.Trim()=="")
						return ;
					RichTextBox rtb=new RichTextBox();
					rtb.Text=rbContent;
					Content.Validate(rtb, isValidate);

					rbmtDoc.Content=new Content(rbContent);
		
					rbmtDoc.SmsType=new SmsType("Text.GSM0338");
					rbmtDoc.SmsClass=new SmsClass((byte)1);
					// The recipient is the contact stored under the MO message's originator
					// number.
					ContactRecipient con=ContactRecipient.GetContactRecipientByMSISDN(modoc.Originator.Text);
					rbmtDoc.Recipients.Add(con);
					rbmtDoc.Status=MessageMTStatus.StatusType.SendPending;

					rbmtDoc.New_RecipientsDisplayText = Common.PrepareRecipientDisplayText(con.FirstName,con.LastName,con.Msisdn.Text);
					rbmtDoc.Sent=new SmsDateTime(DateTime.Now);
					rbmtDoc.SaveRecipients = true;

					Folder sampleFolder = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Outbox);
						// Save document into database
					FolderManager.Instance.AddDocumentToFolder(sampleFolder, rbmtDoc);

				}catch(Exception err)
				{	
					App.Instance.UserError(null, err.Message);
				}
		}

		/// <summary>
		/// Uses the first t_modetails row whose etxtdescription starts with "moid=" followed by the
		/// account id. It takes the sender option from cell [1,1] of the parsed options and the
		/// originator from monumber; it returns false when no row matches.
		/// </summary>
		private bool SetRBOriginator(int moaccountid,MessageMTDocument mtdoc)
		{
			string query=string.Format("Select * from t_modetails where etxtdescription like 'moid={0}%'", moaccountid);
			DataTable dt=DatabaseManager.Instance.ExecTable(query);
			if(dt.Rows.Count==0)
				return false;
			RBDetails rbDeetails=new RBDetails(dt.Rows[0]["etxtdescription"].ToString());
			mtdoc.SenderOption=rbDeetails.GetSenderOptions()[1,1];
			mtdoc.Originator = new Originator(dt.Rows[0]["monumber"].ToString());
			return true;

		}

		/// <summary>
		/// Returns the number itself when it equals a monumber stored in t_modetails, and "e-txt"
		/// otherwise. Quotes are doubled before the number goes into the SQL text.
		/// </summary>
		private string GetMORecipientDisplayText(string number)
		{

			string query="Select id from t_modetails where monumber='"+(number ?? "").Replace("'","''")+"'";

			object obj = DatabaseManager.Instance.ExecuteScalar(query);
			if(obj==null || Convert.IsDBNull( obj ))
			{	
				return "e-txt";
			}
			else
				return number;
		}
		#endregion



		#endregion

		#region "Properties Section"
		#endregion
	}
}
