/*
 * Keeps the folder tree view in step with folder data rows, turning each added, changed or deleted
 * row into a new, replaced or removed tree node. Add and update ask FolderManager for a fresh
 * Folder built from the row's id, foldertype, parentid and name columns and insert that folder's
 * Node. Every lookup goes through FindNode, which matches nodes by the ID of the Folder they
 * carry.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ADOX;

namespace Melbevik.SmsPress
{
	public class TreeFolderUpdateUtility : TreeUpdateUtility
	{
		
		public override void AddNode(DataRow newrow)
		{
			int id = System.Convert.ToInt32(newrow["id"]);
			Folder.FolderType folderType= (Folder.FolderType)System.Convert.ToInt32(newrow["foldertype"].ToString().Trim());
			int parentID = System.Convert.ToInt32(newrow["parentid"]); 
			string folderName= newrow["name"].ToString();
			Folder newfolder = FolderManager.Instance.CreateFolder(id, folderType,parentID,folderName);
			// The parent is searched for in the whole tree. If it isn't shown, nothing is added,
			// even though CreateFolder has already been called.
			TreeNode treenode = FindNode(App.Instance.SmsPressForm.foldersTreeView.Nodes,parentID.ToString().Trim());
			if(treenode != null)
			{
				TreeNode oldnode = FindNode(treenode.Nodes,newfolder.ID.ToString());
				// A child with the same ID under that parent means the row was already applied, so
				// a repeated add changes nothing.
				if(oldnode == null)
				{
					treenode.Nodes.Add(newfolder.Node);
				}
			}
		}

		public override void UpdateNode(DataRow oldrow, DataRow newrow)
		{
			int id = System.Convert.ToInt32(newrow["id"]);
			Folder.FolderType folderType= (Folder.FolderType)System.Convert.ToInt32(newrow["foldertype"].ToString().Trim());
			int parentID = System.Convert.ToInt32(newrow["parentid"]); 
			string folderName= newrow["name"].ToString();
			Folder newfolder = FolderManager.Instance.CreateFolder(id, folderType,parentID,folderName);

			TreeNode findnode = FindNode(App.Instance.SmsPressForm.foldersTreeView.Nodes,id.ToString());
			if(findnode != null)
			{
				TreeNode parent = findnode.Parent;
				// The new node goes in at the old node's index so the folder keeps its place among
				// its siblings. A top-level node has no Parent, so the tree's own Nodes collection
				// is used instead.
				int index = findnode.Index;
				TreeNodeCollection siblings = parent != null ? parent.Nodes : App.Instance.SmsPressForm.foldersTreeView.Nodes;
				siblings.RemoveAt(index);
				siblings.Insert(index,newfolder.Node);
			}
		}

		public override void DeleteNode(System.Data.DataRow oldrow)
		{
			TreeNode findnode = FindNode(App.Instance.SmsPressForm.foldersTreeView.Nodes,oldrow["id"].ToString());
			if(findnode != null)
			{
				TreeNode parent = findnode.Parent;
				parent.Nodes.Remove(findnode);
			}
		}

		
		public static TreeNode FindNode(System.Windows.Forms.TreeNodeCollection nodes, string id)
		{
			foreach( TreeNode childnode in nodes)
			{
				// Only FolderTreeNode instances are matched or searched below. Any other node is
				// skipped together with its subtree, and the first match found depth first is
				// returned.
				if(childnode.GetType().Name.Trim().ToLower() == "foldertreenode")
				{
					Folder folder = ((FolderTreeNode)childnode).Folder;
					if(folder.ID.ToString() == id.Trim())
					{
						return childnode;
					}
					else
					{
						TreeNode subnode = FindNode(childnode.Nodes, id);
						if(subnode != null) 
							return subnode;
					}
				}
			}
			return null;
		}

		

	}
}
