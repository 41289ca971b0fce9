/*
 * Gives the deleted-items folder its own delete behaviour, where deleting removes messages for
 * good instead of moving them. Empty asks the user to confirm. It then reads the ids of every
 * message stored under this folder's ID, deletes each message's recipient rows, and then deletes
 * the messages themselves. If this folder's tree node is selected, it also clears the list view.
 * Both paths end by reporting the list view's item count to the main form.
 */
using System;
using System.Collections ;
using System.Windows.Forms;
using System.Data;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DeletedItemsFolder.
	/// </summary>
	public class DeletedItemsFolder : MessageMTFolder
	{
		public DeletedItemsFolder(int id, Folder.FolderType type, int parentID, string name)
			: base(id, type, parentID, name)
		{
		}

		/// <summary>
		/// Checks the list view's selection count, not docList. With nothing selected it reports
		/// success and leaves docList alone. Otherwise PermanentlyDeleteDocuments prompts the user
		/// and returns false if they answer "No".
		/// </summary>
		public override bool DeleteDocuments(ListView listView, ArrayList docList)
		{
			bool deletedOk;
			if(listView.SelectedItems.Count > 0)
			{
				deletedOk = PermanentlyDeleteDocuments(listView, docList);
			}
			else
			{
				deletedOk = true;
			}
			OnFolderDocumentCountChanged(listView);
			return deletedOk;
		}		

		public void Empty(ListView listView)
		{
			DialogResult result = App.Instance.UserYesNo(
				App.Instance.SmsPressForm, 
				"Are you sure you want to permanently delete\nall items in the Deleted Items folder?");

			if (result == DialogResult.Yes)
			{
				IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();		
				IDbCommand command = DatabaseManager.Instance.CreateCommand();
				command.Connection = connection;			
				try
				{
						
				// All ids are read and the reader is closed before any delete runs, because the
				// same command and connection are reused for the deletes.
				string	sql = "select id from t_message_mt where f_folder_id = @FolderID";
				
				command.CommandText = sql;
				command.CommandType = CommandType.Text;
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@FolderID", DbType.Int32));				
				((IDataParameter)command.Parameters["@FolderID"]).Value = ID;

				ArrayList deleteKeys = new ArrayList();
				using (IDataReader dataReader = command.ExecuteReader())
				{
					while(dataReader.Read())
					{
						deleteKeys.Add(dataReader.GetValue(0));							
					}
				}
				
				// Recipient rows are deleted one message at a time, before the parent message
				// rows. The foreach casts each id to int, so the id column must hold Int32 values.
				foreach(int key in deleteKeys)
				{
					command.Parameters.Clear();		
					command.CommandText = "delete from t_message_mt_recipient where f_message_mt_id = @MessageMTID";
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@MessageMTID", DbType.Int32));				
					((IDataParameter)command.Parameters["@MessageMTID"]).Value = key;		
								
					command.ExecuteNonQuery();
				}

				command.Parameters.Clear();		
				command.CommandText = "delete from t_message_mt where f_folder_id = @FolderID";
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@FolderID", DbType.Int32));				
				((IDataParameter)command.Parameters["@FolderID"]).Value = ID;				
							
				command.ExecuteNonQuery();					

				}
				finally
				{
					command.Dispose();
					DatabaseManager.Instance.CloseDbConnection(connection);
				}

				// The database is emptied either way; the list view is only cleared when it is
				// showing this folder.
				if(Node.IsSelected)
				{
					listView.BeginUpdate();
					listView.Clear();
					listView.EndUpdate();

					OnFolderDocumentCountChanged(listView);
				}
			}
		}
	}
}
