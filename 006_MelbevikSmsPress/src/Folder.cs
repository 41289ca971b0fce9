/*
 * Base for the message folders shown in the folder tree. The constructor counts messages for the
 * node's badge and then builds the FolderTreeNode, which reads that count. Subclasses supply
 * loading, document creation and column headers. The shared methods add, remove, move or
 * permanently delete documents. They touch the list view only when this folder's node is selected,
 * then report the view's item count through OnFolderDocumentCountChanged.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections ;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for Folder.
	/// </summary>
	public abstract class Folder
	{
		public Folder(int id, Folder.FolderType type, int parentID, string name)
		{
			this.id = id;
			this.type = type;
			this.parentFolderID = parentID;
			this.name = name;

			// Drafts and Outbox count every message in the folder. All other types count only
			// messages with status id 1.
			switch(type)
			{
				case FolderType.Drafts:
				case FolderType.Outbox:
					this.unread_doc_count = GetAllMessages(id);
					break;
				default:
					this.unread_doc_count = GetUnReadMessages(id);
					break;
			}

			// Must come after the count is set, because the FolderTreeNode constructor builds its
			// label from UnReadDocCount and Name.
			node = new FolderTreeNode(this);
		}
				
		#region Public Functions

		public int GetUnReadMessages(int f_id)
		{
			// When App.nw is set, the user clause from CommonMultiUserUtil is appended to the end
			// of the query.
			string sql = "select count(*) from t_message_mt where f_folder_id="+f_id + " and f_message_mt_status_id=1";
			if(App.nw)
				sql +=CommonMultiUserUtil.GetUserClause();

			return GetMessageCount(sql);
		}

		public int GetAllMessages(int f_id)
		{
			string sql = "select count(*) from t_message_mt where f_folder_id="+f_id;
			if(App.nw)
				sql +=CommonMultiUserUtil.GetUserClause();

			return GetMessageCount(sql);
		}

		/// <summary>
		/// Runs a scalar count on a fresh connection. Any exception is written to the trace output
		/// and the method returns 0, so a failed query shows as an empty count rather than
		/// throwing.
		/// </summary>
		public int GetMessageCount(string sql)
		{
			int count =0;
			try
			{
				IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
				IDbCommand command		= DatabaseManager.Instance.CreateCommand();
				command.Connection = connection;	

				command.CommandType = CommandType.Text;
				command.CommandText = sql;
				object obj = (object)command.ExecuteScalar();				
												
				command.Dispose();

				DatabaseManager.Instance.CloseDbConnection(connection);
				count = Convert.ToInt32(obj);
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Message count query failed: " + ex.ToString());
			}

			return count;
		}

		/// <summary>
		/// Each document is assigned to this folder and saved before anything is displayed, so the
		/// records are stored even when this folder isn't selected and the view is left unchanged.
		/// </summary>
		public void AddDocuments(ListView listView, ArrayList docList)
		{
			foreach (Document doc in docList)
			{
				doc.Folder = this;
				doc.Save();
			}
			AddDocumentsToListView(listView, docList);
			OnFolderDocumentCountChanged(listView);
		}

		public void SaveDocument(Document messageDoc)
		{
			messageDoc.Save();
		}
		#endregion

		#region Private Functions

		private delegate void AddDocumentsDelegate(ListView listView, ArrayList docList);

		/// <summary>
		/// May be called off the UI thread. In that case BeginInvoke queues the same call on the UI
		/// thread and returns at once, without waiting for the view to update.
		/// </summary>
		private void AddDocumentsToListView(ListView listView, ArrayList docList)
		{
			// Updating the UI, need to invoke thread in UI
			if(listView.InvokeRequired)
			{
				listView.BeginInvoke(new AddDocumentsDelegate(AddDocumentsToListView), new object[]{listView, docList});
				return;
			}

			if(Node.IsSelected)
			{
				listView.BeginUpdate();

				foreach (Document doc in docList)
				{
					doc.AddToListView(listView);				
				}

				listView.EndUpdate();

				// Selects the first item only if nothing is selected yet, so a non-empty view
				// always has a current item.
				if(listView.Items.Count > 0)
					if(listView.SelectedItems.Count == 0)
						listView.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Typically invoked when clearing a queue or when user selects to permanently delete.
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="docList"></param>
		public void RemoveDocuments(ListView listView, ArrayList docList)
		{
            // The last document's list index picks the item to select after removal. An index of
            // -1 skips the view update, but the count is still reported.
            if (docList.Count > 0 && Node.IsSelected)
			{
				int i = ((Document)docList[docList.Count-1]).ListViewItemIndex;
				if(i > -1)
				{
					ListViewItem item = ListViewUtils.Instance.GetResetSelectedItem(listView, i);

					listView.BeginUpdate();
					foreach (Document doc in docList)
					{
						doc.RemoveFromListView(listView);
					}
					if(item != null)
						item.Selected = true;				
					listView.EndUpdate();
				}
			}
			OnFolderDocumentCountChanged(listView);
		}
				
		/// <summary>
		/// To be overridden in subclasses, as deleting isn't handled the same for all kinds of folders.
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="docList"></param>
		/// <returns></returns>
		public virtual bool DeleteDocuments(ListView listView, ArrayList docList)
		{
			// Default delete is a move to the fixed DeletedItems folder through FolderManager, and
			// it always returns true. DeletedItemsFolder overrides this with permanent deletion.
			bool deletedOk = true;
			if(docList.Count > 0)
			{
				Folder folder = FolderManager.Instance.GetFixedFolder(FolderType.DeletedItems);
				FolderManager.Instance.MoveDocumentsToFolder(this, folder, docList);
				OnFolderDocumentCountChanged(listView);
			}
			return deletedOk;
		}

		/// <summary>
		/// The document will be removed from the listView on the UI thread.
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="docList"></param>
		/// <returns></returns>
		public bool PermanentlyDeleteDocuments(ListView listView, ArrayList docList)
		{
			bool deleteOkay;
			if(docList.Count > 0)
			{
				String message = "Are you sure you want to permanently delete the selected item(s)?";
				String caption = "SMS Press";
				DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result == DialogResult.Yes)
				{
					// Takes the items out of the view first, through RemoveDocuments, which also
					// reports the count. Only then is each document deleted from storage.
					RemoveDocuments(listView, docList);
					foreach (Document doc in docList)
					{
						doc.PermanentlyDelete();
					}	
					deleteOkay = true;
				}
				else
				{
					// Answering "No" leaves every document in place. An empty docList returns true
					// without any prompt.
					deleteOkay = false;
				}
			}
			else
			{
				deleteOkay = true;
			}
			OnFolderDocumentCountChanged(listView);
			return deleteOkay;
		}

		/// <summary>
		/// The count sent is the list view's item count, not a database count, and it is only sent
		/// while this folder is displayed.
		/// </summary>
		protected virtual void OnFolderDocumentCountChanged(ListView listView)
		{
			if(Node.IsSelected)
				FolderManager.Instance.SmsPressForm.OnFolderDocumentCountChanged(listView.Items.Count);
		}
		#endregion

		#region Properties

		public FolderTreeNode Node
		{
			get
			{
				return node;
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


		public Folder.FolderType Type 
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}


		public int ParentFolderID 
		{
			get
			{
				return parentFolderID;
			}
			set
			{
				parentFolderID = value;
			}
		}


		public string Name 
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Set in the constructor. Changing it later does not update the node's label text.
		/// </summary>
		public int UnReadDocCount
		{
			get
			{
				return this.unread_doc_count;
			}
			set
			{
				this.unread_doc_count = value;
			}
		}

		#endregion

		public abstract void LoadDocuments(ListView listView);
		protected abstract Document CreateDocument(IDataReader dataReader);
		protected abstract void AddListViewColumnHeaders(ListView listView);		

		private FolderTreeNode node;
		private int id;
		private Folder.FolderType type;
		private int parentFolderID;
		private string name;
		private int unread_doc_count;

		/// <summary>
		/// The numeric values matter, because FolderTreeNode uses value minus 1 as the image index.
		/// For example, Root (1) maps to image 0 and DeletedItems (2) to image 1.
		/// </summary>
		public enum FolderType
		{
			Invalid = 0,
			Root,
			DeletedItems,
			Drafts,
			Outbox,
			SentItems,
			Custom,	
			Inbox,
			AutoResponse
		}
		
	}
}
