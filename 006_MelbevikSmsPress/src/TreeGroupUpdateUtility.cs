/*
 * Mirrors contact group rows in the tree under the form's contact node, where each group node
 * keeps its id as a string in Tag. A row whose parent id (on add) or id (on update and delete) is
 * "1" refers to the contact node itself rather than a node below it.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Melbevik.SmsPress
{
	public class TreeGroupUpdateUtility : TreeUpdateUtility
	{
		public TreeGroupUpdateUtility()
		{
			
		}
		
		public override void AddNode(DataRow newrow)
		{
			TreeNode treenode = App.Instance.SmsPressForm.ContactNode;
			TreeNode parentnode;
			// Added nodes always show the count and use image 8; for example, name Staff with
			// contentcount 3 gives "Staff (3)".
			string newtext = newrow["name"] + " (" + newrow["contentcount"].ToString() + ")";
			if("1" != newrow["parentid"].ToString().Trim())
				parentnode = FindNode(treenode.Nodes,newrow["parentid"].ToString().Trim());
			else
				parentnode = treenode;
			//parentnode shouldn't be null.
			if(parentnode != null)
			{
				// A node with the same id already under the parent means the row was applied
				// before, so a repeated add is ignored.
				TreeNode oldnode = FindNode(parentnode.Nodes,newrow["id"].ToString().Trim());
				if(oldnode == null)
				{
					TreeNode newnode = parentnode.Nodes.Add(newtext);
					newnode.Tag = newrow["id"].ToString();
					newnode.ImageIndex = 8;
					newnode.SelectedImageIndex = 8;
				}
			}
		}
		
		public override void UpdateNode(DataRow oldrow, DataRow newrow)
		{
			TreeNode treenode = App.Instance.SmsPressForm.ContactNode;
			TreeNode findnode;
			string newtext = newrow["name"].ToString();
			// Updates show the count only when it is above zero, so a group with 0 items reads
			// just its name.
			if(System.Convert.ToInt32(newrow["contentcount"]) > 0)
				newtext = newtext + " (" + newrow["contentcount"].ToString() +")"; 

			if("1" != oldrow["id"].ToString().Trim())
				findnode = FindNode(treenode.Nodes,oldrow["id"].ToString());
			else
				findnode = treenode;
			//findnode shouldn't be null.
			if(findnode != null)
			{
				findnode.Text = newtext;
			}
		}


		public override void DeleteNode(System.Data.DataRow oldrow)
		{
			TreeNode treenode = App.Instance.SmsPressForm.ContactNode;
			TreeNode findnode;
			TreeNode parent;
			string newtext = oldrow["name"] + " (" + oldrow["contentcount"].ToString() +")";
			if("1" != oldrow["id"].ToString().Trim())
				findnode = FindNode(treenode.Nodes,oldrow["id"].ToString());
			else
				findnode = treenode;
			//findnode shouldn't be null.
			if(findnode != null)
			{
				parent = findnode.Parent;
				parent.Nodes.Remove(findnode);
			}
			
		}

		public static TreeNode FindNode(TreeNodeCollection nodes, string id)
		{
			foreach( TreeNode childnode in nodes)
			{
				// Every node in the searched collection needs a Tag, since Tag.ToString is called
				// on each one. Both ids are trimmed before comparing, and the search descends into
				// all children, returning the first match.
				if(childnode.Tag.ToString().Trim() == id.Trim())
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
			return null;
		}
	}
}
