/*
 * Lists sent (MT) messages and is the base class of DeletedItemsFolder. The load path matches the
 * MO folder, reading rows oldest first and adding all items in one batch. Unlike the MO folder,
 * the local query does not filter by direction, and columns are added only once. An exception
 * while reading rows is swallowed, so the view shows whatever was read before the failure.
 */
using System;
using System.Collections ;
using System.Windows.Forms;
using System.Data;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for MessageMTFolder.
	/// </summary>
	public class MessageMTFolder : Folder
	{
		public MessageMTFolder(int id, Folder.FolderType type, int parentID, string name)
			: base(id, type, parentID, name)
		{
		}

		#region Open and Save
		public override void LoadDocuments(ListView listView)
		{
			// no layout while the columns go in: under Mono each one lays the list out, and its Layout
			// handler would give the first column all the width and the others none
			listView.SuspendLayout();
			listView.Clear();
			AddListViewColumnHeaders(listView);

			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();		
			string	sql = "";
			if(App.nw)
				sql = CommonMultiUserUtil.GetNetworkViewSQL(ID, (int)Document.SMSDirectionType.MT);
			else
			{
				// No direction filter here: every message of the folder is loaded, whatever its
				// direction.
				sql += "select * from t_message_mt where f_folder_id="+ID.ToString()+" ";
				sql += "order by created asc";
			}

			ArrayList docs = new ArrayList();
			ArrayList items = new ArrayList();
			try
			{
			using (IDbCommand command = DatabaseManager.Instance.CreateCommand(sql, connection))
			{
			command.CommandType = CommandType.Text ;
			using (IDataReader dataReader = command.ExecuteReader())
			{
				// A failing row ends the loop; items built before it are still added to the view.
				try
				{
					while(dataReader.Read())
					{
						MessageMTDocument doc = new MessageMTDocument(this,dataReader);
						docs.Add(doc);
						doc.CreateListViewItem();
						items.Add(doc.ListViewItem);
					}
				}
				catch(Exception){}
			}
			}
			}
			finally
			{
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
			ListViewItem[] liArray = (ListViewItem[])items.ToArray(new ListViewItem().GetType());
			listView.Items.AddRange(liArray);
			listView.ResumeLayout();
			OnFolderDocumentCountChanged(listView);
		}

		protected override Document CreateDocument(IDataReader dataReader)
		{
			return new MessageMTDocument(this, dataReader);
		}
		#endregion

		#region UI
		protected override void AddListViewColumnHeaders(ListView listView)
		{
			listView.Columns.Add("From",100, HorizontalAlignment.Left);
			// In network mode "Sender" is inserted after "From", which shifts "To", "Sent" and
			// "Status" one place to the right.
			if(App.nw)
				listView.Columns.Add("Sender",100, HorizontalAlignment.Left);
			listView.Columns.Add("To",100, HorizontalAlignment.Left);
			listView.Columns.Add("Sent",132, HorizontalAlignment.Left);
			listView.Columns.Add("Status",100, HorizontalAlignment.Left);	
		}
		#endregion
	}
}
