/*
 * Acts as the one shared object through which the main window rebuilds its folder tree, counts
 * messages per folder, moves and deletes messages, and creates, renames and deletes custom
 * folders. Initialize must run before any other member, since each of them uses the tree, list or
 * form it stores. LoadAllFolders rebuilds the tree from the database and refills two lookup
 * tables: folders by id and fixed folders by type. CreateFolder and GetParentFolderType use these
 * tables to decide whether a custom folder holds incoming or outgoing messages. Message moves go
 * through the Folder objects' own list-view methods and then refresh the unread counts of the
 * folders involved.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Owns the folder tree of the main window and the list of the selected folder's messages.
	/// The tree has one home node (folder id 0, the summary page) holding the delivery-status
	/// nodes (t_notification_summary) and the folders of t_folder. A custom folder holds messages
	/// of the kind of the fixed folder it is under (incoming under Inbox, outgoing elsewhere).
	/// </summary>
	public sealed class FolderManager
	{
		/// <summary>
		/// The constructor is private, so this field is the only instance, and its tree, list and
		/// form fields stay null until Initialize runs.
		/// </summary>
		public static FolderManager Instance = new FolderManager();

		/// <summary>
		/// Used by SetNodeText to call itself again on the tree's own thread.
		/// </summary>
		private delegate void SetNodeTextDelegate(TreeNode node, string text);

		private FolderManager()
		{
		}

		public void Initialize(SmsPressForm form, TreeView foldersTreeView, ListView documentsListView)
		{
			this.smsPressForm = form;
			this.foldersTreeView = foldersTreeView;
			this.documentsListView = documentsListView;
		}

		public SmsPressForm SmsPressForm
		{
			get
			{
				return smsPressForm;
			}
		}

		#region Tree

		/// <summary>
		/// Both tables are replaced first, so entries from an earlier load do not survive a reload.
		/// The home folder is created directly rather than through CreateFolder, so it is never put
		/// into folders.
		/// </summary>
		public void LoadAllFolders()
		{
			folders = new Hashtable();
			fixedFolders = new Hashtable();

			foldersTreeView.BeginUpdate();
			foldersTreeView.Nodes.Clear();
			Folder home = new RootFolder(0, Folder.FolderType.Root, -1, App.Name);
			foldersTreeView.Nodes.Add(home.Node);

			// The parent status node is given 0; its children carry the t_notification_summary
			// ids, in id order.
			StatusNode statusNode = new StatusNode("Delivery Status", 0);
			foreach (DataRow row in DatabaseManager.Instance.ExecTable("select id, brief_description from t_notification_summary order by id").Rows)
			{
				statusNode.Nodes.Add(new StatusNode(row["brief_description"].ToString(), Convert.ToInt32(row["id"])));
			}
			home.Node.Nodes.Add(statusNode);

			// Only rows with deleted=0 are read, and building starts at parent 0, which
			// AddChildFolders also gives to rows whose pe_parent_id is null.
			DataTable folderTable = DatabaseManager.Instance.ExecTable("select id, f_folder_type_id, pe_parent_id, name from t_folder where deleted=0 order by id");
			AddChildFolders(folderTable, home.Node, 0);
			foldersTreeView.EndUpdate();
		}

		/// <summary>
		/// Reloads the tree and selects the folder folderId again.
		/// </summary>
		public void LoadAllFolders(int folderId)
		{
			LoadAllFolders();
			Folder folder = (Folder)folders[folderId];
			if (folder != null)
				foldersTreeView.SelectedNode = folder.Node;
		}

		/// <summary>
		/// Scans the whole table at each level and attaches a row under the node whose id equals
		/// its parent id, so n rows take about n² checks. A row whose parent is not among the
		/// loaded rows is never added. Each folder is registered by CreateFolder before its own
		/// children are built, so a custom child can look up its parent's type.
		/// </summary>
		private void AddChildFolders(DataTable folderTable, TreeNode parentNode, int parentId)
		{
			foreach (DataRow row in folderTable.Rows)
			{
				// A null parent counts as 0, which puts the folder directly under the home node.
				int rowParentId = Convert.IsDBNull(row["pe_parent_id"]) ? 0 : Convert.ToInt32(row["pe_parent_id"]);
				if (rowParentId != parentId)
					continue;
				Folder folder = CreateFolder(Convert.ToInt32(row["id"]), (Folder.FolderType)Convert.ToInt32(row["f_folder_type_id"]),
					parentId, row["name"].ToString());
				parentNode.Nodes.Add(folder.Node);
				AddChildFolders(folderTable, folder.Node, folder.ID);
			}
		}

		/// <summary>
		/// Every folder is registered in folders by id; fixed types are also registered in
		/// fixedFolders by type, so a later folder of the same fixed type replaces the earlier one
		/// there.
		/// </summary>
		public Folder CreateFolder(int id, Folder.FolderType type, int parentId, string name)
		{
			Folder folder;
			switch (type)
			{
				case Folder.FolderType.Root:
					folder = new RootFolder(id, type, parentId, name);
					break;
				case Folder.FolderType.DeletedItems:
					folder = new DeletedItemsFolder(id, type, parentId, name);
					break;
				case Folder.FolderType.Inbox:
					folder = new MessageMOFolder(id, type, parentId, name);
					break;
				case Folder.FolderType.Custom:
					// Worked example: custom folder 12 lies under custom folder 5, which lies
					// under Inbox folder 2. GetParentFolderType walks 12's parent 5 up to 2 and
					// returns Inbox, so folder 12 is built as MessageMOFolder. A parent not yet
					// registered yields MessageMTFolder.
					Folder parent = (Folder)folders[parentId];
					if (parent != null && GetParentFolderType(parent) == (int)Folder.FolderType.Inbox)
						folder = new MessageMOFolder(id, type, parentId, name);
					else
						folder = new MessageMTFolder(id, type, parentId, name);
					break;
				default:
					// Every other type, including Drafts and Outbox, becomes an outgoing-message
					// folder.
					folder = new MessageMTFolder(id, type, parentId, name);
					break;
			}
			folders[id] = folder;
			if (type != Folder.FolderType.Custom)
				fixedFolders[type] = folder;
			return folder;
		}

		/// <summary>
		/// Returns null when no folder of that type has been loaded.
		/// </summary>
		public Folder GetFixedFolder(Folder.FolderType type)
		{
			return (Folder)fixedFolders[type];
		}

		/// <summary>
		/// The type of the folder, or for a custom folder the type of the fixed folder it is under.
		/// </summary>
		public int GetParentFolderType(Folder folder)
		{
			// Follows ParentFolderID through folders until it reaches a non-custom folder; it
			// returns Invalid when the chain reaches an id that is not in the table.
			while (folder != null && folder.Type == Folder.FolderType.Custom)
				folder = (Folder)folders[folder.ParentFolderID];
			return folder == null ? (int)Folder.FolderType.Invalid : (int)folder.Type;
		}

		/// <summary>
		/// Shows the folder's unread count (for Drafts and Outbox, its message count) in its node.
		/// </summary>
		public void AppendUnreadItems(Folder folder)
		{
			if (folder == null)
				return;
			// Swaps in the registered instance, so the count and text are set on the folder that
			// owns the tree node; a folder that is not registered is used as passed.
			Folder treeFolder = (Folder)folders[folder.ID];
			if (treeFolder != null)
				folder = treeFolder;

			// Drafts and Outbox show their total message count, so "Outbox (3)" means three
			// messages are waiting. A count of 0 shows the plain name.
			if (folder.Type == Folder.FolderType.Drafts || folder.Type == Folder.FolderType.Outbox)
				folder.UnReadDocCount = folder.GetAllMessages(folder.ID);
			else
				folder.UnReadDocCount = folder.GetUnReadMessages(folder.ID);

			SetNodeText(folder.Node, folder.UnReadDocCount > 0 ? folder.Name + " (" + folder.UnReadDocCount + ")" : folder.Name);
		}

		/// <summary>
		/// Recurses through FolderTreeNode children only, so the status nodes and everything under
		/// them are skipped.
		/// </summary>
		public void RefreshMOMessageFoldersCount(FolderTreeNode node)
		{
			AppendUnreadItems(node.Folder);
			foreach (TreeNode child in node.Nodes)
			{
				if (child is FolderTreeNode)
					RefreshMOMessageFoldersCount((FolderTreeNode)child);
			}
		}

		private void SetNodeText(TreeNode node, string text)
		{
			// Called from other threads too: BeginInvoke posts the same call to the tree's thread,
			// where InvokeRequired is false and the text is set. A node not yet in a tree is set
			// directly.
			if (node.TreeView != null && node.TreeView.InvokeRequired)
				node.TreeView.BeginInvoke(new SetNodeTextDelegate(SetNodeText), new object[] { node, text });
			else
				node.Text = text;
		}

		#endregion

		#region Documents

		public void AddDocumentToFolder(Folder folder, Document doc)
		{
			ArrayList docList = new ArrayList();
			docList.Add(doc);
			folder.AddDocuments(documentsListView, docList);
			AppendUnreadItems(folder);
		}

		public void MoveDocumentToFolder(Folder oldFolder, Folder newFolder, Document doc)
		{
			ArrayList docList = new ArrayList();
			docList.Add(doc);
			MoveDocumentsToFolder(oldFolder, newFolder, docList);
		}

		/// <summary>
		/// The documents are removed from the old folder before they are added to the new one, and
		/// then the counts of both folders are refreshed.
		/// </summary>
		public void MoveDocumentsToFolder(Folder oldFolder, Folder newFolder, ArrayList docList)
		{
			oldFolder.RemoveDocuments(documentsListView, docList);
			newFolder.AddDocuments(documentsListView, docList);
			AppendUnreadItems(oldFolder);
			AppendUnreadItems(newFolder);
		}

		/// <summary>
		/// Moves the messages whose ids the drag data holds ("id,id,...") into the folder.
		/// </summary>
		public void MoveDocToFolder(Folder target, string dragData)
		{
			// One command is reused for every id, with its parameters cleared each time. Only
			// t_message_mt is updated; the list view and the counts are left as they are. For
			// example, "4,9" moves two rows. An empty or non-numeric piece makes Convert.ToInt32
			// throw a FormatException.
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand("update t_message_mt set f_folder_id=@folderid where id=@id", connection);
			foreach (string id in dragData.Split(','))
			{
				command.Parameters.Clear();
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@folderid", target.ID));
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", Convert.ToInt32(id)));
				command.ExecuteNonQuery();
			}
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);
		}

		/// <summary>
		/// Deletes the selected messages of the selected folder: into Deleted Items, or for good
		/// when forcePermanent is set or they are in Deleted Items already. In network mode a user
		/// of role "msg" may delete only his own messages.
		/// </summary>
		public bool DeleteDocuments(bool forcePermanent)
		{
			// Returns false when no folder node is selected, for example when a delivery-status
			// node is.
			FolderTreeNode node = foldersTreeView.SelectedNode as FolderTreeNode;
			if (node == null)
				return false;

			ArrayList docList = new ArrayList();
			foreach (DocumentListViewItem item in documentsListView.SelectedItems)
			{
				if (CommonMultiUserUtil.AllowedToDeleteMessage(item.Document))
					docList.Add(item.Document);
			}
			// A single "Access Denied." message covers every refused message, and the permitted
			// ones are still deleted.
			if (docList.Count < documentsListView.SelectedItems.Count)
				App.Instance.UserInfo(smsPressForm, "Access Denied.");

			if (forcePermanent)
				return node.Folder.PermanentlyDeleteDocuments(documentsListView, docList);
			return node.Folder.DeleteDocuments(documentsListView, docList);
		}

		#endregion

		#region Custom folders

		/// <summary>
		/// Returns 1 when created, -1 when the parent has a folder of that name, -2 on failure.
		/// </summary>
		public int CreateNewFolder(string name, int parentId)
		{
			return SaveFolder(0, name, parentId);
		}

		/// <summary>
		/// Returns 1 when renamed, -1 when the parent has a folder of that name, -2 on failure.
		/// </summary>
		public int RenameFolder(int id, string name, int parentId)
		{
			return SaveFolder(id, name, parentId);
		}

		/// <summary>
		/// Deletes the folder, its subfolders and all their messages; returns its parent's id.
		/// </summary>
		public int DeleteFolder(int id)
		{
			// Subfolders are deleted first, depth first, each through its own call and connection.
			// The child query does not filter on deleted, so rows already marked deleted go too.
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand("select id from t_folder where pe_parent_id=@id", connection);
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", id));
			ArrayList children = new ArrayList();
			using (IDataReader dataReader = command.ExecuteReader())
			{
				while (dataReader.Read())
					children.Add(Convert.ToInt32(dataReader[0]));
			}
			foreach (int child in children)
				DeleteFolder(child);

			command.CommandText = "select pe_parent_id from t_folder where id=@id";
			// The parent id is read before the folder row is deleted. No row, or a null parent,
			// gives 0, the home level.
			object parentId = command.ExecuteScalar();
			// Recipient rows are deleted before the messages they belong to, so none is left
			// referring to a deleted message.
			command.CommandText = "delete from t_message_mt_recipient where f_message_mt_id in (select id from t_message_mt where f_folder_id=@id)";
			command.ExecuteNonQuery();
			command.CommandText = "delete from t_message_mt where f_folder_id=@id";
			command.ExecuteNonQuery();
			command.CommandText = "delete from t_folder where id=@id";
			command.ExecuteNonQuery();
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);

			// Only this id leaves folders, because each subfolder removes its own id in its
			// recursive call. The tree nodes are untouched, so the caller has to reload the tree,
			// for example with LoadAllFolders and the returned parent id.
			folders.Remove(id);
			return parentId == null || Convert.IsDBNull(parentId) ? 0 : Convert.ToInt32(parentId);
		}

		/// <summary>
		/// Inserts (id 0) or renames a custom folder; in network mode through the sp_folder
		/// procedure, which returns the same codes.
		/// </summary>
		private int SaveFolder(int id, string name, int parentId)
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand();
			command.Connection = connection;
			try
			{
				if (App.nw)
				{
					// The procedure's return value, read from @retval, is passed back as the
					// result. It is cast straight to int.
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = "sp_folder";
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", id));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@fname", name));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@pfid", parentId));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ftypeid", (int)Folder.FolderType.Custom));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@nid", DbType.Int32));
					((IDataParameter)command.Parameters["@nid"]).Direction = ParameterDirection.Output;
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@retval", DbType.Int32));
					((IDataParameter)command.Parameters["@retval"]).Direction = ParameterDirection.ReturnValue;
					command.ExecuteNonQuery();
					return (int)((IDataParameter)command.Parameters["@retval"]).Value;
				}

				// The duplicate check excludes the folder's own id, so renaming a folder to its
				// current name does not give -1. For example, renaming folder 7 to "Work" when its
				// sibling 9 is already "Work" counts 1 and returns -1.
				command.CommandText = "select count(*) from t_folder where deleted=0 and pe_parent_id=@pfid and name=@fname and id<>@id";
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@pfid", parentId));
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@fname", name));
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", id));
				if (Convert.ToInt32(command.ExecuteScalar()) > 0)
					return -1;

				// The parameters are cleared because the update and the insert bind a different
				// set of parameters.
				command.Parameters.Clear();
				if (id > 0)
				{
					command.CommandText = "update t_folder set name=@fname, modified=@modified where id=@id";
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@fname", name));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@modified", DateTime.Now));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", id));
				}
				else
				{
					command.CommandText = "insert into t_folder (f_folder_type_id, pe_parent_id, name, created, modified, deleted) "
						+ "values (@ftypeid, @pfid, @fname, @created, @modified, 0)";
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ftypeid", (int)Folder.FolderType.Custom));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@pfid", parentId));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@fname", name));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@created", DateTime.Now));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@modified", DateTime.Now));
				}
				// Returns 1 when a row was written. When no row is affected, for example on the
				// rename of a missing id, it returns -2, as it does on any exception. The finally
				// block disposes the command and closes the connection on every path, including
				// the early returns.
				return command.ExecuteNonQuery() > 0 ? 1 : -2;
			}
			catch (Exception)
			{
				return -2;
			}
			finally
			{
				command.Dispose();
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
		}

		#endregion

		private SmsPressForm smsPressForm;
		private TreeView foldersTreeView;
		private ListView documentsListView;
		/// <summary>
		/// folders is keyed by folder id as a boxed int, and fixedFolders by Folder.FolderType;
		/// both are rebuilt by each LoadAllFolders call.
		/// </summary>
		private Hashtable folders = new Hashtable();
		private Hashtable fixedFolders = new Hashtable();
	}
}
