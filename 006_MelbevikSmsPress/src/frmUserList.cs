/*
 * The user list of network mode (Tools > MultiUser Settings > Users): lists the users of t_user
 * with their role and view privilege, and adds, changes and deletes them through UserDoc. A name
 * may not be taken by another user, and the last Admin User may not lose that role or be deleted.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmUserList.
	/// </summary>
	public class frmUserList : System.Windows.Forms.Form
	{
		/// <summary>
		/// The id of a new user, which no user has (the administrator that VersionUpdaterFor_V452
		/// migrates has id 0).
		/// </summary>
		private const int NewUser = -1;
		/// <summary>
		/// The user shown in the boxes; NewUser for a new one.
		/// </summary>
		private int editUserId = NewUser;

		/// <summary>
		/// Each item's Tag holds the user id; several items may be selected at once, which Delete
		/// uses.
		/// </summary>
		private System.Windows.Forms.ListView lvUsers;
		private System.Windows.Forms.ColumnHeader colUserName;
		private System.Windows.Forms.ColumnHeader colRole;
		private System.Windows.Forms.ColumnHeader colPrivilege;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Label lblConfirmPassword;
		private System.Windows.Forms.TextBox tbConfirmPassword;
		private System.Windows.Forms.Label lblRole;
		private System.Windows.Forms.ComboBox cmbRole;
		private System.Windows.Forms.Label lblPrivilege;
		private System.Windows.Forms.ComboBox cmbPrivilege;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		public frmUserList()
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
			this.lvUsers = new System.Windows.Forms.ListView();
			this.colUserName = new System.Windows.Forms.ColumnHeader();
			this.colRole = new System.Windows.Forms.ColumnHeader();
			this.colPrivilege = new System.Windows.Forms.ColumnHeader();
			this.lblUserName = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.lblConfirmPassword = new System.Windows.Forms.Label();
			this.tbConfirmPassword = new System.Windows.Forms.TextBox();
			this.lblRole = new System.Windows.Forms.Label();
			this.cmbRole = new System.Windows.Forms.ComboBox();
			this.lblPrivilege = new System.Windows.Forms.Label();
			this.cmbPrivilege = new System.Windows.Forms.ComboBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvUsers
			// 
			this.lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.colUserName,
																					  this.colRole,
																					  this.colPrivilege});
			this.lvUsers.FullRowSelect = true;
			this.lvUsers.HideSelection = false;
			this.lvUsers.Location = new System.Drawing.Point(8, 8);
			this.lvUsers.Name = "lvUsers";
			this.lvUsers.Size = new System.Drawing.Size(376, 176);
			this.lvUsers.TabIndex = 0;
			this.lvUsers.View = System.Windows.Forms.View.Details;
			this.lvUsers.SelectedIndexChanged += new System.EventHandler(this.lvUsers_SelectedIndexChanged);
			// 
			// colUserName
			// 
			this.colUserName.Text = "User Name";
			this.colUserName.Width = 120;
			// 
			// colRole
			// 
			this.colRole.Text = "Role";
			this.colRole.Width = 140;
			// 
			// colPrivilege
			// 
			this.colPrivilege.Text = "View";
			this.colPrivilege.Width = 100;
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(8, 199);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(104, 16);
			this.lblUserName.TabIndex = 1;
			this.lblUserName.Text = "&User Name:";
			// 
			// tbUserName
			// 
			this.tbUserName.Location = new System.Drawing.Point(120, 196);
			this.tbUserName.MaxLength = 16;
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(160, 20);
			this.tbUserName.TabIndex = 2;
			this.tbUserName.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(8, 227);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(104, 16);
			this.lblPassword.TabIndex = 3;
			this.lblPassword.Text = "&Password:";
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(120, 224);
			this.tbPassword.MaxLength = 16;
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(160, 20);
			this.tbPassword.TabIndex = 4;
			this.tbPassword.Text = "";
			// 
			// lblConfirmPassword
			// 
			this.lblConfirmPassword.Location = new System.Drawing.Point(8, 255);
			this.lblConfirmPassword.Name = "lblConfirmPassword";
			this.lblConfirmPassword.Size = new System.Drawing.Size(104, 16);
			this.lblConfirmPassword.TabIndex = 5;
			this.lblConfirmPassword.Text = "&Confirm Password:";
			// 
			// tbConfirmPassword
			// 
			this.tbConfirmPassword.Location = new System.Drawing.Point(120, 252);
			this.tbConfirmPassword.MaxLength = 16;
			this.tbConfirmPassword.Name = "tbConfirmPassword";
			this.tbConfirmPassword.PasswordChar = '*';
			this.tbConfirmPassword.Size = new System.Drawing.Size(160, 20);
			this.tbConfirmPassword.TabIndex = 6;
			this.tbConfirmPassword.Text = "";
			// 
			// lblRole
			// 
			this.lblRole.Location = new System.Drawing.Point(8, 283);
			this.lblRole.Name = "lblRole";
			this.lblRole.Size = new System.Drawing.Size(104, 16);
			this.lblRole.TabIndex = 7;
			this.lblRole.Text = "&Role:";
			// 
			// cmbRole
			// 
			this.cmbRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRole.Location = new System.Drawing.Point(120, 280);
			this.cmbRole.Name = "cmbRole";
			this.cmbRole.Size = new System.Drawing.Size(160, 21);
			this.cmbRole.TabIndex = 8;
			// 
			// lblPrivilege
			// 
			this.lblPrivilege.Location = new System.Drawing.Point(8, 311);
			this.lblPrivilege.Name = "lblPrivilege";
			this.lblPrivilege.Size = new System.Drawing.Size(104, 16);
			this.lblPrivilege.TabIndex = 9;
			this.lblPrivilege.Text = "&View:";
			// 
			// cmbPrivilege
			// 
			this.cmbPrivilege.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPrivilege.Location = new System.Drawing.Point(120, 308);
			this.cmbPrivilege.Name = "cmbPrivilege";
			this.cmbPrivilege.Size = new System.Drawing.Size(160, 21);
			this.cmbPrivilege.TabIndex = 10;
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(309, 196);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(75, 24);
			this.btnNew.TabIndex = 11;
			this.btnNew.Text = "&New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(309, 226);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 24);
			this.btnSave.TabIndex = 12;
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(309, 256);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 24);
			this.btnDelete.TabIndex = 13;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(309, 306);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 24);
			this.btnClose.TabIndex = 14;
			this.btnClose.Text = "Close";
			// 
			// frmUserList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(392, 340);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.cmbPrivilege);
			this.Controls.Add(this.lblPrivilege);
			this.Controls.Add(this.cmbRole);
			this.Controls.Add(this.lblRole);
			this.Controls.Add(this.tbConfirmPassword);
			this.Controls.Add(this.lblConfirmPassword);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.lvUsers);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUserList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Users";
			this.Load += new System.EventHandler(this.frmUserList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmUserList_Load(object sender, System.EventArgs e)
		{
			// The combos are bound to DataTables before ShowUser runs, because SelectById reads
			// the bound rows as DataRowView by their id column; privileges are ordered by plevel,
			// not by id.
			cmbRole.DataSource = DatabaseManager.Instance.ExecTable("select id, description from t_role order by id");
			cmbRole.DisplayMember = "description";
			cmbRole.ValueMember = "id";
			cmbPrivilege.DataSource = DatabaseManager.Instance.ExecTable("select id, description from t_privilege order by plevel");
			cmbPrivilege.DisplayMember = "description";
			cmbPrivilege.ValueMember = "id";
			LoadUsers();
			ShowUser(NewUser);
		}

		/// <summary>
		/// Each row's Tag is the user id.
		/// </summary>
		private void LoadUsers()
		{
			// Cleared first, so reloading after Save or Delete does not list any user twice.
			lvUsers.Items.Clear();
			foreach (DataRow row in UserDoc.GetUserDataList().Rows)
			{
				ListViewItem item = new ListViewItem(row["user_name"].ToString());
				item.SubItems.Add(row["role"].ToString());
				item.SubItems.Add(row["privilege"].ToString());
				item.Tag = Convert.ToInt32(row["id"]);
				lvUsers.Items.Add(item);
			}
		}

		/// <summary>
		/// If LoadUser returns null the form falls back to a new user with empty boxes. For a new
		/// user the role and view combos keep whatever they showed before.
		/// </summary>
		private void ShowUser(int userId)
		{
			UserDoc user = userId == NewUser ? null : UserDoc.LoadUser(userId);
			editUserId = user == null ? NewUser : userId;
			tbUserName.Text = user == null ? "" : user.Username;
			// Both boxes get the stored password, so an existing user saved without retyping has
			// matching entries.
			tbPassword.Text = tbConfirmPassword.Text = user == null ? "" : user.Password;
			if (user != null)
			{
				SelectById(cmbRole, user.Role);
				SelectById(cmbPrivilege, user.Privilege);
			}
		}

		/// <summary>
		/// Walks every row; if no id matches, the selection is left as it was.
		/// </summary>
		private static void SelectById(ComboBox comboBox, int id)
		{
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				if (Convert.ToInt32(((DataRowView)comboBox.Items[i])["id"]) == id)
					comboBox.SelectedIndex = i;
			}
		}

		private void lvUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With several users selected the boxes keep the last single selection, while Delete
			// acts on all of them.
			if (lvUsers.SelectedItems.Count == 1)
				ShowUser((int)lvUsers.SelectedItems[0].Tag);
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// Clearing the selection raises SelectedIndexChanged with no items, which changes
			// nothing, so ShowUser is called here to empty the boxes.
			lvUsers.SelectedItems.Clear();
			ShowUser(NewUser);
			tbUserName.Focus();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			UserDoc user = new UserDoc();
			user.Id = editUserId;
			user.Username = tbUserName.Text.Trim();
			user.Password = tbPassword.Text;
			user.ConfirmPassword = tbConfirmPassword.Text;
			// With nothing selected, 0 is passed on for IsValidUser to judge.
			user.Role = cmbRole.SelectedIndex < 0 ? 0 : Convert.ToInt32(cmbRole.SelectedValue);
			user.Privilege = cmbPrivilege.SelectedIndex < 0 ? 0 : Convert.ToInt32(cmbPrivilege.SelectedValue);
			string errMsg;
			if (!user.IsValidUser(out errMsg))
			{
				App.Instance.UserError(this, errMsg);
				return;
			}
			// The edited user's id is passed along with the trimmed name; any non-empty result
			// stops the save.
			if (UserDoc.GetUserName(editUserId, user.Username).Length > 0)
			{
				App.Instance.UserError(this, "A user named " + user.Username + " already exists.");
				return;
			}
			// Only an existing user can hold the Admin role already, so a new user skips this
			// check; the proposed role is passed in.
			if (editUserId != NewUser && !UserDoc.IsAdminUserPresentInSystem(editUserId, user.Role))
			{
				App.Instance.UserError(this, "This is the only Admin User; its role cannot be changed.");
				return;
			}
			if (editUserId == NewUser)
			{
				// The new id is one above the highest, e.g. a largest id of 7 gives 8; a null
				// result gives 1.
				object maxId = DatabaseManager.Instance.ExecuteScalar("select max(id) from t_user");
				user.Id = maxId == null ? 1 : Convert.ToInt32(maxId) + 1;
				user.AddUser();
			}
			else
			{
				user.UpdateUser();
			}
			// After reloading, ShowUser(user.Id) makes a newly added user the edited one, so a
			// second Save updates it instead of adding a copy.
			LoadUsers();
			ShowUser(user.Id);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lvUsers.SelectedItems.Count == 0)
			{
				App.Instance.UserWarning(this, "Please select the users to delete.");
				return;
			}
			// Collects the selected ids as a comma-joined list such as "3,5" for a single
			// DeleteUser call.
			string ids = "";
			foreach (ListViewItem item in lvUsers.SelectedItems)
			{
				// Passing role 0 asks whether an Admin User remains once this user is gone; the
				// first failing user stops the whole delete before the confirmation is asked.
				if (!UserDoc.IsAdminUserPresentInSystem((int)item.Tag, 0))
				{
					App.Instance.UserError(this, item.Text + " is the only Admin User and cannot be deleted.");
					return;
				}
				ids += (ids.Length > 0 ? "," : "") + item.Tag.ToString();
			}
			if (App.Instance.UserYesNo(this, "Are you sure you want to delete the selected user(s)?") != DialogResult.Yes)
				return;
			new UserDoc().DeleteUser(ids);
			LoadUsers();
			// The deleted users may have been the one shown, so the boxes are reset to a new user.
			ShowUser(NewUser);
		}
	}
}
