/*
 * The department list of network mode (Tools > MultiUser Settings > Departments). It lists the
 * departments of t_department and opens frmDepartment to add one (editDepartmentId 0) or to edit
 * the selected one (editDepartmentId its id, which frmDepartment reads on load); Delete removes
 * the selected departments with their user links. The list is reloaded after each change.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DepartmentList.
	/// </summary>
	public class DepartmentList : System.Windows.Forms.Form
	{
		/// <summary>
		/// The department frmDepartment edits; 0 makes it add a new one.
		/// </summary>
		public static int editDepartmentId = 0;
		/// <summary>
		/// Serves both the list query and the delete, so every reload reads the table again.
		/// </summary>
		private DepartmentDoc deptDoc = new DepartmentDoc();

		private System.Windows.Forms.ListView lvDepartments;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colDescription;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		public DepartmentList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.lvDepartments = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvDepartments
			// 
			this.lvDepartments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.colName,
																							this.colDescription});
			this.lvDepartments.FullRowSelect = true;
			this.lvDepartments.HideSelection = false;
			this.lvDepartments.Location = new System.Drawing.Point(8, 8);
			this.lvDepartments.Name = "lvDepartments";
			this.lvDepartments.Size = new System.Drawing.Size(320, 224);
			this.lvDepartments.TabIndex = 0;
			this.lvDepartments.View = System.Windows.Forms.View.Details;
			this.lvDepartments.DoubleClick += new System.EventHandler(this.btnEdit_Click);
			// 
			// colName
			// 
			this.colName.Text = "Department";
			this.colName.Width = 120;
			// 
			// colDescription
			// 
			this.colDescription.Text = "Description";
			this.colDescription.Width = 190;
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(336, 8);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(75, 24);
			this.btnNew.TabIndex = 1;
			this.btnNew.Text = "&New...";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(336, 40);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(75, 24);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.Text = "&Edit...";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(336, 72);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 24);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(336, 208);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 24);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			// 
			// DepartmentList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(418, 240);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.lvDepartments);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DepartmentList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Departments";
			this.Load += new System.EventHandler(this.DepartmentList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void DepartmentList_Load(object sender, System.EventArgs e)
		{
			LoadDepartments();
		}

		/// <summary>
		/// Each row's Tag is the department id.
		/// </summary>
		private void LoadDepartments()
		{
			// The list is cleared first, so reloading after an edit or delete does not duplicate
			// rows.
			lvDepartments.Items.Clear();
			foreach (DataRow row in deptDoc.GetDepartmentDataList().Rows)
			{
				ListViewItem item = new ListViewItem(row["name"].ToString());
				item.SubItems.Add(row["description"].ToString());
				// The id is stored as a boxed int, and btnEdit_Click unboxes it with an (int)
				// cast, so it must stay an int.
				item.Tag = Convert.ToInt32(row["id"]);
				lvDepartments.Items.Add(item);
			}
		}

		/// <summary>
		/// The static field has to be set before the dialog is created, because frmDepartment reads
		/// it on load. The finally block puts it back to 0 even if the dialog throws, so a later
		/// New is not taken for an edit. The list is reloaded whatever the dialog returns,
		/// including Cancel.
		/// </summary>
		private void ShowDepartment(int departmentId)
		{
			editDepartmentId = departmentId;
			try
			{
				frmDepartment dialog = new frmDepartment();
				dialog.ShowDialog(this);
			}
			finally
			{
				editDepartmentId = 0;
			}
			LoadDepartments();
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			ShowDepartment(0);
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// Double-clicking the list also calls this handler, so the check also covers a
			// double-click on empty space.
			if (lvDepartments.SelectedItems.Count == 0)
			{
				App.Instance.UserWarning(this, "Please select a department to edit.");
				return;
			}
			// Only the first selected department is edited when several are selected.
			ShowDepartment((int)lvDepartments.SelectedItems[0].Tag);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lvDepartments.SelectedItems.Count == 0)
			{
				App.Instance.UserWarning(this, "Please select the departments to delete.");
				return;
			}
			if (App.Instance.UserYesNo(this, "Are you sure you want to delete the selected department(s)?") != DialogResult.Yes)
				return;
			// The ids are joined with commas; for example, rows tagged 3, 7 and 12 give "3,7,12"
			// for DeleteDepartment.
			string ids = "";
			foreach (ListViewItem item in lvDepartments.SelectedItems)
				ids += (ids.Length > 0 ? "," : "") + item.Tag.ToString();
			deptDoc.DeleteDepartment(ids);
			LoadDepartments();
		}
	}
}
