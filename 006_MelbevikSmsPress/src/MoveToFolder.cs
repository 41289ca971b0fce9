/*
 * The folder picker of the "move it to the specified folder" rule action. It shows the folders an
 * incoming message can go to, Inbox and the folders under it (from t_folder), with the rule's
 * present folder selected; after OK the caller reads SelectedFolder (the name) and
 * SelectedFolderId.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for MoveToFolder.
	/// </summary>
	public class MoveToFolder : System.Windows.Forms.Form
	{
		private string selectedFolder = "";
		private int selectedFolderId = 0;

		private System.Windows.Forms.Label lblFolder;
		private System.Windows.Forms.TreeView tvFolders;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public MoveToFolder(int folderId)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LoadFolders(folderId);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			this.lblFolder = new System.Windows.Forms.Label();
			this.tvFolders = new System.Windows.Forms.TreeView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFolder
			// 
			this.lblFolder.Location = new System.Drawing.Point(8, 8);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new System.Drawing.Size(248, 16);
			this.lblFolder.TabIndex = 0;
			this.lblFolder.Text = "&Move the message to the folder:";
			// 
			// tvFolders
			// 
			this.tvFolders.HideSelection = false;
			this.tvFolders.Location = new System.Drawing.Point(8, 28);
			this.tvFolders.Name = "tvFolders";
			this.tvFolders.Size = new System.Drawing.Size(248, 184);
			this.tvFolders.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(100, 224);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(181, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// MoveToFolder
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 258);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tvFolders);
			this.Controls.Add(this.lblFolder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoveToFolder";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Move to Folder";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the Inbox tree from t_folder; each node's Tag is the folder id.
		/// </summary>
		private void LoadFolders(int folderId)
		{
			DataTable folders = DatabaseManager.Instance.ExecTable("select id, f_folder_type_id, pe_parent_id, name from t_folder where deleted=0");
			foreach (DataRow row in folders.Select("f_folder_type_id=" + (int)Folder.FolderType.Inbox))
				AddFolder(folders, row, tvFolders.Nodes, folderId);
			tvFolders.ExpandAll();
			if (tvFolders.SelectedNode == null && tvFolders.Nodes.Count > 0)
				tvFolders.SelectedNode = tvFolders.Nodes[0];
		}

		private void AddFolder(DataTable folders, DataRow row, TreeNodeCollection nodes, int folderId)
		{
			int id = Convert.ToInt32(row["id"]);
			TreeNode node = nodes.Add(row["name"].ToString());
			node.Tag = id;
			if (id == folderId)
				tvFolders.SelectedNode = node;
			foreach (DataRow child in folders.Select("pe_parent_id=" + id))
				AddFolder(folders, child, node.Nodes, folderId);
		}

		/// <summary>
		/// The chosen folder's name, kept at OK: the tree's selection is not read after the
		/// dialog's window is gone, as Mono's TreeView then reports the first selection again.
		/// </summary>
		public string SelectedFolder
		{
			get
			{
				return selectedFolder;
			}
		}

		public int SelectedFolderId
		{
			get
			{
				return selectedFolderId;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (tvFolders.SelectedNode == null)
			{
				App.Instance.UserWarning(this, "Please select a folder.");
				return;
			}
			selectedFolder = tvFolders.SelectedNode.Text;
			selectedFolderId = (int)tvFolders.SelectedNode.Tag;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
