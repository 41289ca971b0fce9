/*
 * Edits one department's name, description and member list in a fixed dialog. On load it fills the
 * left list with users and fills the look-in and search-criteria combos. When
 * DepartmentList.editDepartmentId is positive, it also loads that department into the text boxes
 * and the right list. The left list is refilled from three places, the look-in combo, the search
 * button and resetting the criteria, all through lstView_BindData, while the >> and << buttons and
 * double-clicks copy users right or remove them. Save validates the input, joins the right-list
 * ids into a comma-separated string, and either adds or updates depending on editDeptId, closing
 * only on success.
 */
namespace Melbevik.SmsPress
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class frmDepartment : Form
    {
        /// <summary>
        /// Only disables the name box on load; whether Save adds or updates is decided by
        /// editDeptId, not by this flag.
        /// </summary>
        public bool IsEdit = false;
        private Button CancelButton;
        private ColumnHeader Privilege;
        private ColumnHeader SelUseName;
        private ColumnHeader Type;
        private ColumnHeader UserId;
        private Label Containslabel;
        private Container components = null;
        private DepartmentDoc deptDoc = new DepartmentDoc();
        /// <summary>
        /// Zero means a new department; copied from DepartmentList.editDepartmentId on load, and
        /// any value below 1 makes Save add rather than update.
        /// </summary>
        private int editDeptId = 0;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button LeftButton;
        private ComboBox LookInComboBox;
        private Button OkButton;
        private Button RightButton;
        private Button SearchButton;
        private ComboBox SearchComboBox;
        private TextBox SearchTextBox;
        private ColumnHeader selUserId;
        private TextBox txtDeptName;
        private TextBox txtDesc;
        private ListView UserListView;
        private ListView UserSelListView;
        private UserDoc userDoc = new UserDoc();
        private ColumnHeader UserName;

        public frmDepartment()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Keeps the right list unique by user id. An item whose text equals userId exactly
        /// (case-sensitive) only gets its name cell overwritten, so adding a user who is already a
        /// member never creates a second row.
        /// </summary>
        private void addListViewItem(string userId, string userName)
        {
            foreach (ListViewItem item in this.UserSelListView.Items)
            {
                if (item.Text.Equals(userId))
                {
                    item.SubItems[1].Text = userName;
                    return;
                }
            }
            ListViewItem item2 = new ListViewItem(userId);
            item2.SubItems.Add(userName);
            this.UserSelListView.Items.Add(item2);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps a search-combo label to the field value passed to GetDeptUser, with trailing spaces
        /// kept as written; for example "UserRole" becomes "r.description ". Any label not listed,
        /// including "ShowAll", falls back to "AnyField".
        /// </summary>
        private string getFildName(string fildName)
        {
            switch (fildName)
            {
                case "UserName":
                    fildName = "user_name";
                    break;
                case "UserRole":
                    fildName = "r.description ";
                    break;
                case "AnyField":
                    fildName = "AnyField";
                    break;
                case "UserPrivilege":
                    fildName = "p.description  ";
                    break;
                default:
                    fildName = "AnyField";
                    break;
            }
            return fildName;
        }

        /// <summary>
        /// The id columns have width 0, so they are hidden, yet item.Text holds the id that every
        /// list operation uses. UserListView sorts ascending on that text, so ids order as strings
        /// ("10" before "9"). The search text box, search button and "contains" label start hidden
        /// until a criterion other than ShowAll is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(frmDepartment));
            this.label1 = new Label();
            this.txtDeptName = new TextBox();
            this.label2 = new Label();
            this.SearchTextBox = new TextBox();
            this.UserListView = new ListView();
            this.UserId = new ColumnHeader();
            this.UserName = new ColumnHeader();
            this.Type = new ColumnHeader();
            this.Privilege = new ColumnHeader();
            this.UserSelListView = new ListView();
            this.selUserId = new ColumnHeader();
            this.SelUseName = new ColumnHeader();
            this.LeftButton = new Button();
            this.RightButton = new Button();
            this.OkButton = new Button();
            this.SearchButton = new Button();
            this.CancelButton = new Button();
            this.Containslabel = new Label();
            this.label4 = new Label();
            this.LookInComboBox = new ComboBox();
            this.SearchComboBox = new ComboBox();
            this.label3 = new Label();
            this.txtDesc = new TextBox();
            this.groupBox1 = new GroupBox();
            base.SuspendLayout();
            this.label1.Location = new Point(0x20, 0x10);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Department Name";
            this.txtDeptName.Location = new Point(0x98, 0x10);
            this.txtDeptName.MaxLength = 50;
            this.txtDeptName.Name = "DeptTextBox";
            this.txtDeptName.Size = new Size(0xb8, 0x14);
            this.txtDeptName.TabIndex = 0;
            this.txtDeptName.Text = "";
            this.label2.Location = new Point(20, 0x88);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Look in";
            this.SearchTextBox.Location = new Point(0x128, 0xa8);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new Size(70, 20);
            this.SearchTextBox.TabIndex = 4;
            this.SearchTextBox.Text = "";
            this.SearchTextBox.Visible = false;
            this.UserListView.Columns.AddRange(new ColumnHeader[] { this.UserId, this.UserName, this.Type, this.Privilege });
            this.UserListView.FullRowSelect = true;
            this.UserListView.HideSelection = false;
            this.UserListView.Location = new Point(20, 0xcd);
            this.UserListView.Name = "UserListView";
            this.UserListView.Size = new Size(0x100, 0x61);
            this.UserListView.Sorting = SortOrder.Ascending;
            this.UserListView.TabIndex = 6;
            this.UserListView.View = View.Details;
            this.UserListView.DoubleClick += new EventHandler(this.UserListView_DoubleClick);
            this.UserId.Text = "UserId";
            this.UserId.Width = 0;
            this.UserName.Text = "User Name";
            this.UserName.Width = 0x70;
            this.Type.Text = "Type";
            this.Type.Width = 70;
            this.Privilege.Text = "Privilege";
            this.Privilege.Width = 70;
            this.UserSelListView.Columns.AddRange(new ColumnHeader[] { this.selUserId, this.SelUseName });
            this.UserSelListView.FullRowSelect = true;
            this.UserSelListView.Location = new Point(0x16c, 0xcd);
            this.UserSelListView.Name = "UserSelListView";
            this.UserSelListView.Size = new Size(120, 0x61);
            this.UserSelListView.TabIndex = 9;
            this.UserSelListView.View = View.Details;
            this.UserSelListView.DoubleClick += new EventHandler(this.UserSelListView_DoubleClick);
            this.selUserId.Text = "UserId";
            this.selUserId.Width = 0;
            this.SelUseName.Text = "User Name";
            this.SelUseName.Width = 0x74;
            this.LeftButton.Location = new Point(0x12c, 0xdd);
            this.LeftButton.Name = "LeftButton";
            this.LeftButton.Size = new Size(0x20, 0x17);
            this.LeftButton.TabIndex = 7;
            this.LeftButton.Text = ">>";
            this.LeftButton.Click += new EventHandler(this.LeftButton_Click);
            this.RightButton.Location = new Point(0x12c, 0x10d);
            this.RightButton.Name = "RightButton";
            this.RightButton.Size = new Size(0x20, 0x17);
            this.RightButton.TabIndex = 8;
            this.RightButton.Text = "<<";
            this.RightButton.Click += new EventHandler(this.RightButton_Click);
            this.OkButton.Location = new Point(0xab, 0x150);
            this.OkButton.Name = "OkButton";
            this.OkButton.TabIndex = 10;
            this.OkButton.Text = "Save";
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            this.SearchButton.Location = new Point(0x180, 0xa8);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.TabIndex = 5;
            this.SearchButton.Text = "Search";
            this.SearchButton.Visible = false;
            this.SearchButton.Click += new EventHandler(this.SearchButton_Click);
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(0x103, 0x150);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.TabIndex = 11;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
            this.Containslabel.Location = new Point(240, 0xa8);
            this.Containslabel.Name = "Containslabel";
            this.Containslabel.Size = new Size(0x30, 0x17);
            this.Containslabel.TabIndex = 11;
            this.Containslabel.Text = "contains";
            this.Containslabel.Visible = false;
            this.label4.Location = new Point(20, 0xa8);
            this.label4.Name = "label4";
            this.label4.Size = new Size(80, 0x17);
            this.label4.TabIndex = 12;
            this.label4.Text = "Search Criteria";
            this.LookInComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LookInComboBox.Location = new Point(0x88, 0x88);
            this.LookInComboBox.Name = "LookInComboBox";
            this.LookInComboBox.Size = new Size(0x90, 0x15);
            this.LookInComboBox.TabIndex = 2;
            this.LookInComboBox.SelectedIndexChanged += new EventHandler(this.LookInComboBox_SelectedIndexChanged);
            this.SearchComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SearchComboBox.Location = new Point(0x88, 0xa8);
            this.SearchComboBox.Name = "SearchComboBox";
            this.SearchComboBox.Size = new Size(0x60, 0x15);
            this.SearchComboBox.TabIndex = 3;
            this.SearchComboBox.SelectedIndexChanged += new EventHandler(this.SearchComboBox_SelectedIndexChanged);
            this.label3.Location = new Point(0x20, 0x2c);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "Description";
            this.txtDesc.Location = new Point(0x98, 0x30);
            this.txtDesc.MaxLength = 50;
            this.txtDesc.Multiline = true;
            this.txtDesc.Name = "DescTextBox";
            this.txtDesc.ScrollBars = ScrollBars.Vertical;
            this.txtDesc.Size = new Size(0xb8, 0x30);
            this.txtDesc.TabIndex = 1;
            this.txtDesc.Text = "";
            this.groupBox1.Location = new Point(8, 0x70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x1e8, 0xd8);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Assign/Remove Users to Department";
            base.AcceptButton = this.OkButton;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x1f8, 0x175);
            base.Controls.Add(this.txtDesc);
            base.Controls.Add(this.SearchTextBox);
            base.Controls.Add(this.txtDeptName);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.SearchComboBox);
            base.Controls.Add(this.LookInComboBox);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.Containslabel);
            base.Controls.Add(this.CancelButton);
            base.Controls.Add(this.SearchButton);
            base.Controls.Add(this.OkButton);
            base.Controls.Add(this.RightButton);
            base.Controls.Add(this.LeftButton);
            base.Controls.Add(this.UserSelListView);
            base.Controls.Add(this.UserListView);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "frmDepartment";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Department";
            base.Load += new EventHandler(this.frmDepartment_Load);
            base.Activated += new EventHandler(this.frmDepartment_Activated);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Returns true only when the trimmed name is non-empty and the right list either has users
        /// or the user confirms with OK. A blank or whitespace-only name shows a message and
        /// returns false before the empty-members question is asked.
        /// </summary>
        private bool IsValidateDepartment()
        {
            bool isValid = false;
            if (this.txtDeptName.Text.Trim().Length > 0)
            {
                if (this.UserSelListView.Items.Count > 0)
                {
                    isValid = true;
                }
                else
                {
                    string question = "Department contains no users.Do you want to save this department.";
                    if (MessageBox.Show(this, question, "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        isValid = true;
                    }
                }
            }
            else
            {
                string text = "Please enter department name.";
                MessageBox.Show(this, text);
            }
            return isValid;
        }

        private void frmDepartment_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The left list is bound before the combos are filled. Edit mode comes from the static
        /// DepartmentList.editDepartmentId rather than from IsEdit.
        /// </summary>
        private void frmDepartment_Load(object sender, EventArgs e)
        {
            DataTable userList = UserDoc.GetUserDataList();
            this.lstView_BindData(userList);
            this.populateLookInCombo();
            this.populateSearchCombo();
            if (DepartmentList.editDepartmentId > 0)
            {
                this.editDeptId = DepartmentList.editDepartmentId;
                this.showDeptData(this.editDeptId);
            }
            if (this.IsEdit)
            {
                this.txtDeptName.Enabled = false;
            }
        }

        private void LeftButton_Click(object sender, EventArgs e)
        {
            this.selectListItem();
        }

        /// <summary>
        /// Index 0 is "ShowAll", so that choice, no selection, or a null combo all pass an empty
        /// department name; otherwise the chosen department name is passed. The result replaces the
        /// left list.
        /// </summary>
        private void lookInDeptUsers()
        {
            DataTable dt = new DataTable();
            if ((this.LookInComboBox != null) && (this.LookInComboBox.SelectedItem != null))
            {
                string deptName = this.LookInComboBox.SelectedItem.ToString();
                if (this.LookInComboBox.SelectedIndex > 0)
                {
                    dt = this.userDoc.GetDeptUser(deptName);
                }
                else
                {
                    dt = this.userDoc.GetDeptUser("");
                }
            }
            else
            {
                dt = this.userDoc.GetDeptUser("");
            }
            this.lstView_BindData(dt);
        }

        /// <summary>
        /// Replaces the left list's contents and leaves the right list untouched. Deleted rows are
        /// skipped because reading their fields throws. Each row must have id, user_name, role and
        /// privilege columns.
        /// </summary>
        private void lstView_BindData(DataTable dt)
        {
            this.UserListView.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                if (row.RowState != DataRowState.Deleted)
                {
                    ListViewItem item = new ListViewItem(row["id"].ToString());
                    item.SubItems.Add(row["user_name"].ToString());
                    item.SubItems.Add(row["role"].ToString());
                    item.SubItems.Add(row["privilege"].ToString());
                    this.UserListView.Items.Add(item);
                }
            }
        }

        private void LookInComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lookInDeptUsers();
        }

        /// <summary>
        /// Builds userIds from the right list in display order; for example ids 3 and 7 give "3,7,"
        /// and then "3,7". An empty list leaves userIds as "".
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (this.IsValidateDepartment())
            {
                string text = "Department added successfully.";
                string name = this.txtDeptName.Text.Trim();
                string description = this.txtDesc.Text.Trim();
                string userIds = "";
                // The guard matters because Substring with length -1 on an empty string would
                // throw.
                if (this.UserSelListView.Items.Count > 0)
                {
                    foreach (ListViewItem item in this.UserSelListView.Items)
                    {
                        userIds = userIds + item.Text + ",";
                    }
                    userIds = userIds.Substring(0, userIds.Length - 1);
                }
                try
                {
                    // Both branches treat a return above zero as success. On a duplicate name or a
                    // failure the dialog stays open, so the user can correct the input and save
                    // again.
                    if (this.editDeptId < 1)
                    {
                        if (this.deptDoc.IsDepartmentExist(name))
                        {
                            text = "Department Name already exist!Please choose another Department Name.";
                            MessageBox.Show(this, text);
                        }
                        else if (this.deptDoc.AddDepartment(name, description, userIds) > 0)
                        {
                            MessageBox.Show(this, text);
                            base.Close();
                        }
                        else
                        {
                            text = "Department can't be added!";
                            MessageBox.Show(this, text);
                        }
                    }
                    else
                    {
                        text = "Department updated successfully.";
                        // The update check passes editDeptId along with the name, unlike the add
                        // branch.
                        if (this.deptDoc.IsDuplicateDepartment(name, this.editDeptId))
                        {
                            text = "Department Name already exist!Please choose another Department Name.";
                            MessageBox.Show(this, text);
                        }
                        else if (this.deptDoc.UpdateDepartment(this.editDeptId, name, description, userIds) > 0)
                        {
                            MessageBox.Show(this, text);
                            base.Close();
                        }
                        else
                        {
                            text = "Department can't be updeted!";
                            MessageBox.Show(this, text);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from the checks, add or update lands here with the same text
                    // in both modes, and the dialog stays open.
                    text = "Can't added Department!" + exception.Message;
                    MessageBox.Show(this, text);
                }
            }
        }

        /// <summary>
        /// Index 0 must stay "ShowAll"; lookInDeptUsers and SearchButton_Click treat any index
        /// above 0 as a department name. Department names follow in the order the table returns
        /// them.
        /// </summary>
        private void populateLookInCombo()
        {
            this.LookInComboBox.Items.Clear();
            this.LookInComboBox.Items.Add("ShowAll");
            DataTable userDataList = this.deptDoc.GetDepartmentDataList();
            foreach (DataRow row in userDataList.Rows)
            {
                string item = row["name"].ToString();
                this.LookInComboBox.Items.Add(item);
            }
        }

        /// <summary>
        /// Index 0 hides the search controls, and the other labels must match the cases in
        /// getFildName to reach a specific field.
        /// </summary>
        private void populateSearchCombo()
        {
            this.SearchComboBox.Items.Clear();
            this.SearchComboBox.Items.Add("ShowAll");
            this.SearchComboBox.Items.Add("AnyField");
            this.SearchComboBox.Items.Add("UserName");
            this.SearchComboBox.Items.Add("UserRole");
            this.SearchComboBox.Items.Add("UserPrivilege");
        }

        /// <summary>
        /// Selected items are copied into an array first, because removing them while enumerating
        /// the live SelectedItems collection would change it mid-loop. Removal affects only the
        /// right list; nothing is stored until Save.
        /// </summary>
        private void removeListItem()
        {
            int count = this.UserSelListView.SelectedIndices.Count;
            if (count > 0)
            {
                ListViewItem[] selectedItems = new ListViewItem[this.UserSelListView.SelectedItems.Count];
                this.UserSelListView.SelectedItems.CopyTo(selectedItems, 0);
                foreach (ListViewItem item in selectedItems)
                {
                    item.Remove();
                }
            }
            else
            {
                MessageBox.Show(this, "Please select a user in right list to remove.");
            }
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            this.removeListItem();
        }

        private void searchControlVisible(bool isVisible)
        {
            this.SearchTextBox.Visible = isVisible;
            this.SearchButton.Visible = isVisible;
            this.Containslabel.Visible = isVisible;
        }

        /// <summary>
        /// Requires non-empty trimmed text. The department is "All" when the look-in combo is at
        /// index 0 or has no selection. SearchComboBox.SelectedItem is non-null here because the
        /// button is visible only when its index is above 0.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            string text;
            DataTable dt = new DataTable();
            string searchTxt = this.SearchTextBox.Text.Trim();
            if (searchTxt.Length < 1)
            {
                MessageBox.Show(this, "Please enter search text.", "", MessageBoxButtons.OK);
            }
            else
            {
                string lookIn = this.SearchComboBox.SelectedItem.ToString();
                lookIn = this.getFildName(lookIn);
                if (this.LookInComboBox.SelectedIndex > 0)
                {
                    text = this.LookInComboBox.SelectedItem.ToString();
                }
                else
                {
                    text = "All";
                }
                dt = this.userDoc.GetDeptUser(text, lookIn, searchTxt);
                this.lstView_BindData(dt);
            }
        }

        /// <summary>
        /// Index 0 (ShowAll), or -1, hides the search controls and reloads the left list from the
        /// look-in department, which discards any earlier search results.
        /// </summary>
        private void SearchComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SearchComboBox.SelectedIndex > 0)
            {
                this.searchControlVisible(true);
            }
            else
            {
                this.searchControlVisible(false);
                this.lookInDeptUsers();
            }
        }

        /// <summary>
        /// Copies each selected left-list row's id and name into the right list through
        /// addListViewItem. The left row stays where it is, so a user can appear in both lists.
        /// </summary>
        private void selectListItem()
        {
            int count = this.UserListView.SelectedIndices.Count;
            if (count > 0)
            {
                foreach (int num2 in this.UserListView.SelectedIndices)
                {
                    ListViewItem item = this.UserListView.Items[num2];
                    string userId = item.Text;
                    string userName = item.SubItems[1].Text;
                    this.addListViewItem(userId, userName);
                }
            }
            else
            {
                MessageBox.Show(this, "Please select a user in list to add.");
            }
        }

        /// <summary>
        /// Each row with a non-null user_id and user_name adds a member, and other rows are
        /// skipped. The name and description are always read from the first row, so any department
        /// that returns at least one row fills both text boxes even if it has no members.
        /// </summary>
        private void showDeptData(int editDeptId)
        {
            DataTable datatable = this.deptDoc.GetDepartmentData(editDeptId);
            foreach (DataRow row in datatable.Rows)
            {
                string userId = "";
                string userName = "";
                if ((row["user_id"] != null) && (row["user_id"] != DBNull.Value))
                {
                    userId = row["user_id"].ToString();
                    if ((row["user_name"] != null) && (row["user_name"] != DBNull.Value))
                    {
                        userName = row["user_name"].ToString();
                        this.addListViewItem(userId, userName);
                    }
                }
            }
            if (datatable.Rows.Count > 0)
            {
                this.txtDeptName.Text = datatable.Rows[0]["dept_name"].ToString();
                this.txtDesc.Text = datatable.Rows[0]["description"].ToString();
            }
        }

        /// <summary>
        /// Double-clicking behaves exactly like the &gt;&gt; button.
        /// </summary>
        private void UserListView_DoubleClick(object sender, EventArgs e)
        {
            this.selectListItem();
        }

        private void UserListView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking behaves exactly like the &lt;&lt; button.
        /// </summary>
        private void UserSelListView_DoubleClick(object sender, EventArgs e)
        {
            this.removeListItem();
        }
    }
}
