/*
 * Holds the shared details of a message, such as status, content, originator, folder and server
 * message id, and ties the message to a DocumentListViewItem row. Subclasses supply row creation,
 * preview, save and permanent delete. Changing Status refreshes the row. AddToListView creates a
 * row only when the document has none or its row is missing from the given list.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Melbevik.Core.Model;
namespace Melbevik.SmsPress
{
	/// <summary>
	/// This class facilitates the storage of the details of a message one is typing
	/// </summary>
	public abstract class Document 
	{
		public abstract void CreateListViewItem();
		public abstract void Preview(SmsPressForm smsPressForm, Label fromLabel, Label toLabel, Label lblTime, RichTextBox textBox);
		public abstract void Save();
		public abstract void PermanentlyDelete();


        public enum SMSDirectionType
        {
            MT = 1,
            MO = 2
        }
		/// <summary>
		/// The setter refreshes the row only when the value changes, so assigning the current
		/// status does no list work.
		/// </summary>
		public MessageMTStatus.StatusType Status 
		{
			get 
			{
				return status;
			}
			set 
			{
				if (status != value)
				{
					status = value;
					UpdateListView();
				}
			}
		}

        public SmsType SmsType
        {
            get
            {
                return smsType;
            }
            set
            {
                smsType = value;
            }
        }

        public SmsClass SmsClass
        {
            get
            {
                return smsClass;
            }
            set
            {
                smsClass = value;
            }
        }

        public Originator Originator
        {
            get
            {
                return originator;
            }
            set
            {
                originator = value;
            }
        }

        public Content Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }

        public int ServerMsgId
        {
            get
            {
                return server_msg_id;
            }
            set
            {
                server_msg_id = value;
            }
        }


        public SMSDirectionType SMSDirection
        {
            get
            {
                return smsDirection;
            }
            set
            {
                smsDirection = value;
            }
            
        }

		/// <summary>
		/// Reads the row's Index, which is -1 while the row is in no list. A row must already
		/// exist.
		/// </summary>
		public int ListViewItemIndex 
		{
			get 
			{
				return listViewItem.Index;
			}
		}

		public DocumentListViewItem ListViewItem 
		{
			get 
			{
				return listViewItem;
			}
			set 
			{
				listViewItem = value;
			}
		}

		public int ID 
		{
			get 
			{
				return id;
			}
			set 
			{
				id = value;
			}
		}
		
		public Folder Folder 
		{
			get 
			{
				return folder;
			}
			set 
			{
				folder = value;
			}
		}
        
        public string SenderOption
        {
            get
            {
                return sender_option;
            }
            set
            {
                sender_option = value;
            }
        }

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

        public int MsgUserId
        {
            get
            {
                return f_user_id;
            }
            set
            {
                f_user_id = value;
            }
        }


        public string UserName
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        /// <summary>
        /// Looks up the non-deleted contact with this number and returns first name, a space and
        /// last name. When the lookup returns null, the number itself is returned. Single quotes in
        /// the number are doubled for the SQL literal.
        /// </summary>
        public string GetContactName(String monum)
        {
            object objName = DatabaseManager.Instance.ExecuteScalar("select first_name + ' ' + last_name from t_contact where msisdn='"
                + monum.Replace("'", "''") + "' and deleted=0");
            if (objName != null)
                return objName.ToString();
            return monum;
        }

		/// <summary>
		/// A new row is made only when there is none or the current row is not in this list, so
		/// calling twice does not add a duplicate. A row held in a different list is replaced by a
		/// new one.
		/// </summary>
		public void AddToListView(ListView listView)
		{
			if (ListViewItem == null || listView.Items.Contains(ListViewItem) == false)
			{
				CreateListViewItem();
				listView.Items.Add(ListViewItem);
			}
		}

		/// <summary>
		/// Does nothing until a row exists.
		/// </summary>
		public void UpdateListView()
		{
			if (ListViewItem != null)
				listViewItem.Update();
		}

		/// <summary>
		/// Removes the row only if this list holds it. The document keeps its reference to the row.
		/// </summary>
		public void RemoveFromListView(ListView listView)
		{
			if (ListViewItem != null && listView.Items.Contains(ListViewItem) == true)
				listView.Items.Remove(ListViewItem);	
		}

		protected SmsType smsType = null;
        protected SmsClass smsClass = null;
		protected Originator originator = null;
		protected Content content = null;
        protected int f_user_id = 0;
        protected string username = "";

		private int id = 0;

		private DocumentListViewItem  listViewItem;
		private Folder folder;
        protected string sender_option = "";
        private SMSDirectionType smsDirection;
        private int server_msg_id = 0;
		/// <summary>
		/// Starts at the enum's default value. Set it through Status so the row is refreshed.
		/// </summary>
		protected MessageMTStatus.StatusType status;
		public bool todelete = false;
        protected string sNew_RecipientsDisplayText = "";
	}
}
