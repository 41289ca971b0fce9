/*
 * Singleton that links the address book form's folder tree and document list to folder objects.
 * Initialize must be called with the form and both controls before the tree or list operations are
 * used, because those operations read the stored fields. Folder loading walks the t_group table
 * recursively from parent id 0 and builds one tree node per row. Document operations delegate to
 * the folder and pass it the shared list view so the folder can update it. Delete requests are
 * routed to the list or the tree according to which control has focus.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using System.Windows.Forms;

namespace Melbevik.SmsPress
{
    public sealed class ContactManager
    {
        /// <summary>
        /// Eager singleton; the private constructor prevents other instances.
        /// </summary>
        public static ContactManager Instance = new ContactManager(); //Create the Instance

        frmAddressBook FrmAddressBook;
        TreeView foldersTreeView;
        ListView documentsListView;

        public frmAddressBook frmAddressBook
        {
            get { return this.FrmAddressBook; }
        }

        private ContactManager()
        {
            //  
            // Private constructor
            // 
        }

        public void Initialize(frmAddressBook FrmAddressBook, TreeView foldersTreeView, ListView documentsListView)
        {
            this.FrmAddressBook = FrmAddressBook;
            this.foldersTreeView = foldersTreeView;
            this.documentsListView = documentsListView;
        }

        /// <summary>
        /// Maps a folder type to its class. Drafts, Outbox, SentItems and Custom all become
        /// MessageMTFolder, while DeletedItems and Root get their own classes. Any other type
        /// returns null.
        /// </summary>
        public Folder CreateFolder(int id, Folder.FolderType type, int parentID, string name)
        {
            Folder folder = null;

            switch (type)
            {
                case Folder.FolderType.Drafts:
                case Folder.FolderType.Outbox:
                case Folder.FolderType.SentItems:
                case Folder.FolderType.Custom:
                    folder = new MessageMTFolder(id, type, parentID, name);
                    break;
                case Folder.FolderType.DeletedItems:
                    folder = new DeletedItemsFolder(id, type, parentID, name);
                    break;
                case Folder.FolderType.Root:
                    folder = new RootFolder(id, type, parentID, name);
                    break;
            }
            return folder;
        }

        /// <summary>
        /// Wraps a single document in a list so single and bulk adds share one code path.
        /// </summary>
        public void AddDocumentToFolder(Folder folder, Document doc)
        {
            ArrayList docList = new ArrayList();
            docList.Add(doc);
            this.AddDocumentsToFolder(folder, docList);
        }

        public void AddDocumentsToFolder(Folder folder, ArrayList docList)
        {
            folder.AddDocuments(this.documentsListView, docList);
        }

        private void RemoveDocumentsFromFolder(Folder folder, ArrayList docList)
        {
            folder.RemoveDocuments(this.documentsListView, docList);
        }

        public void MoveDocumentToFolder(Folder oldFolder, Folder newFolder, Document doc)
        {
            ArrayList docList = new ArrayList();
            docList.Add(doc);
            this.MoveDocumentsToFolder(oldFolder, newFolder, docList);
        }

        /// <summary>
        /// A move removes the documents from the old folder first and then adds them to the new
        /// one, both against the same list view.
        /// </summary>
        public void MoveDocumentsToFolder(Folder oldFolder, Folder newFolder, ArrayList docList)
        {
            this.RemoveDocumentsFromFolder(oldFolder, docList);
            this.AddDocumentsToFolder(newFolder, docList);
        }

        public bool DeleteDocumentsFromFolder(Folder folder, ArrayList docList)
        {
            return folder.DeleteDocuments(this.documentsListView, docList);
        }

        public bool PermanentlyDeleteDocumentsFromFolder(Folder folder, ArrayList docList)
        {
            return folder.PermanentlyDeleteDocuments(this.documentsListView, docList);
        }

        /// <summary>
        /// The list view is checked before the tree. If neither control has focus, nothing is
        /// deleted and false is returned.
        /// </summary>
        public bool DeleteItems(bool forcePermanent)
        {
            bool bRetVal;

            if (this.documentsListView.Focused)
            {
                // Delete from listview
                bRetVal = this.DeleteDocuments(forcePermanent);
            }

            else if (this.foldersTreeView.Focused)
            {
                // Delete from treeview
                bRetVal = this.DeleteFolders(forcePermanent);
            }

            else
                bRetVal = false;

            return bRetVal;
        }

        /// <summary>
        /// Collects the documents behind the selected list items and deletes them from the folder
        /// of the tree's selected node. forcePermanent chooses the folder's permanent delete over
        /// its normal delete, and the folder's result is returned.
        /// </summary>
        public bool DeleteDocuments(bool forcePermanent)
        {
            bool bRetVal;
            FolderTreeNode node = (FolderTreeNode)this.foldersTreeView.SelectedNode;
            ArrayList docList = new ArrayList();
            foreach (DocumentListViewItem item in this.documentsListView.SelectedItems)
            {
                docList.Add(item.Document);
            }

            if (forcePermanent)
            {
                bRetVal = this.PermanentlyDeleteDocumentsFromFolder(node.Folder, docList);
            }
            else
            {
                bRetVal = this.DeleteDocumentsFromFolder(node.Folder, docList);
            }

            return bRetVal;
        }

        public bool DeleteFolders(bool forcePermanent)
        {
            bool bRetVal = false;
            return bRetVal;
        }

        /// <summary>
        /// BeginUpdate and EndUpdate suppress repainting while the whole tree is cleared and
        /// rebuilt from the top level.
        /// </summary>
        public void LoadAllFolders()
        {
            this.foldersTreeView.BeginUpdate();
            this.foldersTreeView.Nodes.Clear();
            this.LoadFolderTree(null);
            this.foldersTreeView.EndUpdate();
        }

        /// <summary>
        /// Builds the tree depth-first, running one query per folder. Each child node is attached
        /// to its parent's node, or to the tree's top level when parentFolder is null (which
        /// queries parent id 0), and then that child's own children are loaded. For example, group
        /// 1 with parent 0 and group 2 with parent 1 give a top-level node 1 with child 2.
        /// </summary>
        private void LoadFolderTree(Folder parentFolder)
        {
            ArrayList childFolderList = null;
            if (parentFolder != null)
            {
                childFolderList = this.LoadChildFolders(parentFolder.ID);
                foreach (Folder childFolder in childFolderList)
                {
                    parentFolder.Node.Nodes.Add(childFolder.Node);
                    this.LoadFolderTree(childFolder);
                }
            }
            else
            {
                childFolderList = this.LoadChildFolders(0);
                foreach (Folder childFolder in childFolderList)
                {
                    this.foldersTreeView.Nodes.Add(childFolder.Node);
                    this.LoadFolderTree(childFolder);
                }
            }
        }

        private ArrayList LoadChildFolders(int parentFolderID)
        {
            ArrayList childFolderList = new ArrayList();

            IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
            // Every row becomes a Custom folder. Columns are read by position: 0 is the id, 1 the
            // parent id and 2 the name.
            string sql = "select * from t_group where parentgroup_id=" + parentFolderID.ToString() + " order by groupname asc";
            IDbCommand dbCommand = null;
            IDataReader dr = null;

            try
            {
                dbCommand = DatabaseManager.Instance.CreateCommand(sql, dbConnection);
                dbCommand.CommandType = CommandType.Text;
                dr = dbCommand.ExecuteReader();
                while (dr.Read())
                {
                    int id = System.Convert.ToInt32(dr[0]);
                    int parentid = System.Convert.ToInt32(dr[1]);
                    string name = dr.GetString(2);
                    childFolderList.Add(this.CreateFolder(id, Folder.FolderType.Custom, parentid, name));
                }//End of while
            }//End of try
            finally
            {
                // The reader, command and connection are released even if reading throws.
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                }
                if (dbCommand != null)
                {
                    dbCommand.Dispose();
                }
                DatabaseManager.Instance.CloseDbConnection(dbConnection);
            }
            return childFolderList;

        }//End of load custom folders

        /// <summary>
        /// Treats the first top-level node as the root folder, so the tree must already hold at
        /// least one node.
        /// </summary>
        private FolderTreeNode GetRootFolderNode()
        {
            FolderTreeNode node = (FolderTreeNode)this.foldersTreeView.Nodes[0];
            return node;
        }

        /// <summary>
        /// Searches only the root's direct children and returns the first folder of the requested
        /// type, or null if none match.
        /// </summary>
        public Folder GetFixedFolder(Folder.FolderType folderType)
        {
            Folder folder = null;
            FolderTreeNode rootNode = this.GetRootFolderNode();
            foreach (FolderTreeNode node in rootNode.Nodes)
            {
                if (node.Folder.Type == folderType)
                {
                    folder = node.Folder;
                    break;
                }
            }
            return folder;
        }
    }
}
