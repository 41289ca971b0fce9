/*
 * Tree node for a folder. Tag holds the folder id as text, and the label adds the count in
 * parentheses when it is above zero, for example "Inbox (3)". The icon is chosen from the folder
 * type.
 */
using System;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for FolderTreeNode.
	/// </summary>
	public class FolderTreeNode : TreeNode
	{
		public FolderTreeNode(Folder folder)
		{
			this.folder = folder;
			this.Tag = folder.ID.ToString();
            if (folder.UnReadDocCount > 0)
			{
				this.Text = folder.Name + " (" + folder.UnReadDocCount + ")";
			}
			else
			{
                this.Text = folder.Name;
			}
			// Inbox (7) gives image 6. Invalid (0) would give -1.
			this.ImageIndex = (int)folder.Type - 1;
			this.SelectedImageIndex = this.ImageIndex;
		}	

		public Folder Folder
		{
			get
			{
				return folder;
			}
		}

		private Folder folder;
	}
}
