/*
 * The New Folder and Rename Folder dialog of the main window. Activity is "add" or "rename", set
 * by the caller before ShowDialog. In "add" mode LoadFolderTree copies the main window's message
 * folders that may hold a new folder (Drafts, Outbox, Sent Items, Inbox and custom folders) into
 * FolderTreeView, with each node's Tag the folder id as in the main tree, and preselects the
 * folder selected there; the caller reads the name from tbFolderName and the parent from
 * FolderTreeView.SelectedNode.Tag. In "rename" mode, built with the folder's name and id, only the
 * name box shows and the caller reads the parent from ParentNode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for NewFolder.
	/// </summary>
	public class NewFolder : System.Windows.Forms.Form
	{
		/// <summary>
		/// "add" or "rename".
		/// </summary>
		public string Activity = "add";
		/// <summary>
		/// The main tree's parent node of the folder renamed; its Tag is the parent's id.
		/// </summary>
		public TreeNode ParentNode;

		private System.Windows.Forms.Label lblName;
		public System.Windows.Forms.TextBox tbFolderName;
		private System.Windows.Forms.Label lblParent;
		public System.Windows.Forms.TreeView FolderTreeView;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public NewFolder()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public NewFolder(string name, int id) : this()
		{
			tbFolderName.Text = name;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				FolderTreeView.Dispose();
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.tbFolderName = new System.Windows.Forms.TextBox();
			this.lblParent = new System.Windows.Forms.Label();
			this.FolderTreeView = new System.Windows.Forms.TreeView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(56, 16);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "&Name:";
			// 
			// tbFolderName
			// 
			this.tbFolderName.Location = new System.Drawing.Point(64, 8);
			this.tbFolderName.MaxLength = 50;
			this.tbFolderName.Name = "tbFolderName";
			this.tbFolderName.Size = new System.Drawing.Size(216, 20);
			this.tbFolderName.TabIndex = 1;
			this.tbFolderName.Text = "";
			// 
			// lblParent
			// 
			this.lblParent.Location = new System.Drawing.Point(8, 40);
			this.lblParent.Name = "lblParent";
			this.lblParent.Size = new System.Drawing.Size(272, 16);
			this.lblParent.TabIndex = 2;
			this.lblParent.Text = "&Select the folder to place the new folder in:";
			// 
			// FolderTreeView
			// 
			this.FolderTreeView.HideSelection = false;
			this.FolderTreeView.Location = new System.Drawing.Point(8, 60);
			this.FolderTreeView.Name = "FolderTreeView";
			this.FolderTreeView.Size = new System.Drawing.Size(272, 184);
			this.FolderTreeView.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(124, 256);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(205, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// NewFolder
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(290, 290);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.FolderTreeView);
			this.Controls.Add(this.lblParent);
			this.Controls.Add(this.tbFolderName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewFolder";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Folder";
			this.Load += new System.EventHandler(this.NewFolder_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Copies the folders that may hold a new folder from the main window's tree, keeping
		/// their nesting, icons and Tags.
		/// </summary>
		public void LoadFolderTree(TreeView tv)
		{
			FolderTreeView.ImageList = tv.ImageList;
			FolderTreeView.Nodes.Clear();
			CopyFolders(tv.Nodes, FolderTreeView.Nodes, tv.SelectedNode);
			FolderTreeView.ExpandAll();
		}

		private void CopyFolders(TreeNodeCollection from, TreeNodeCollection to, TreeNode selected)
		{
			foreach (TreeNode node in from)
			{
				FolderTreeNode folderNode = node as FolderTreeNode;
				if (folderNode == null || folderNode.Folder.Type == Folder.FolderType.Root)
				{
					CopyFolders(node.Nodes, to, selected);
					continue;
				}
				switch (folderNode.Folder.Type)
				{
					case Folder.FolderType.Drafts:
					case Folder.FolderType.Outbox:
					case Folder.FolderType.SentItems:
					case Folder.FolderType.Inbox:
					case Folder.FolderType.Custom:
						TreeNode copy = new TreeNode(folderNode.Folder.Name, node.ImageIndex, node.SelectedImageIndex);
						copy.Tag = node.Tag;
						to.Add(copy);
						if (node == selected)
							FolderTreeView.SelectedNode = copy;
						CopyFolders(node.Nodes, copy.Nodes, selected);
						break;
				}
			}
		}

		/// <summary>
		/// Lays the dialog out for its Activity: rename hides the folder tree.
		/// </summary>
		private void NewFolder_Load(object sender, System.EventArgs e)
		{
			if (Activity == "rename")
			{
				this.Text = "Rename Folder";
				lblParent.Visible = false;
				FolderTreeView.Visible = false;
				btnOK.Top = tbFolderName.Bottom + 12;
				btnCancel.Top = btnOK.Top;
				this.ClientSize = new Size(this.ClientSize.Width, btnOK.Bottom + 10);
			}
			tbFolderName.SelectAll();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (tbFolderName.Text.Trim().Length == 0)
			{
				App.Instance.UserWarning(this, "Please enter a folder name.");
				tbFolderName.Focus();
				return;
			}
			if (Activity != "rename")
			{
				TreeNode parent = FolderTreeView.SelectedNode;
				if (parent == null)
				{
					App.Instance.UserWarning(this, "Please select the folder to place the new folder in.");
					FolderTreeView.Focus();
					return;
				}
				// Once its window is gone, as after ShowDialog, Mono's TreeView reports the node
				// selected before it was first shown; taken off the closing dialog, the tree keeps
				// its window and the user's choice for the caller.
				this.Controls.Remove(FolderTreeView);
				FolderTreeView.SelectedNode = parent;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
