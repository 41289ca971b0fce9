/*
 * Contacts File > Import: a wizard that reads contacts from a CSV or Excel file
 * (DataTableHelper.ImportFromCSV / ImportFromExcelFile), lets the user match the file's columns to
 * the contact fields, and adds the contacts to the address book and, if asked, to a group.
 * Columns named like a contact field (or a custom field) are matched on their own; a matching can
 * be saved under a name (t_importmapheader, t_importmapdetail) and applied to a later file. Rows
 * without a mobile number, and numbers already in the address book, are skipped. Finish returns
 * OK, on which the address book reloads.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmImportWizard.
	/// </summary>
	public class frmImportWizard : System.Windows.Forms.Form, IWizard
	{
		/// <summary>
		/// The numeric values are the page IDs registered in IWizard_InitializePageInfo and cast
		/// back from pageInfo.ID in the activate and validate callbacks, so they must stay in step
		/// with those calls.
		/// </summary>
		private enum WizardPageID
		{
			File = 0,
			Map = 1,
			Group = 2
		}

		/// <summary>
		/// The contact fields in the order of Common.GetDatabaseFieldName; 6 to 10 are the custom
		/// fields, named by MergeFieldManager.
		/// </summary>
		private static readonly string[] FieldNames = { "First Name", "Last Name", "Nick Name", "Email", "Mobile Number", "Company", "", "", "", "", "", "Opt Out" };
		/// <summary>
		/// Index of "Mobile Number" in FieldNames, and so of the lvMap row that holds the mobile
		/// column; the Map page check and ImportContacts both read that row.
		/// </summary>
		private const int MobileField = 4;

		private WizardController wizardController;
		/// <summary>
		/// Set by ReadFile when the File page is validated; null until then, which
		/// cmbSavedMap_SelectedIndexChanged checks for.
		/// </summary>
		private DataTable fileData;
		/// <summary>
		/// Both counts are reset at the start of ImportContacts and reported by IWizard_OnFinish.
		/// </summary>
		private int importedCount;
		private int skippedCount;

		private System.Windows.Forms.Label panelNameLabel;
		private System.Windows.Forms.Label panelInstructionsLabel;
		private System.Windows.Forms.Panel pnlFile;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.TextBox tbFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.CheckBox cbFirstRowHeader;
		private System.Windows.Forms.Panel pnlMap;
		private System.Windows.Forms.ListView lvMap;
		private System.Windows.Forms.ColumnHeader colField;
		private System.Windows.Forms.ColumnHeader colColumn;
		private System.Windows.Forms.Label lblColumn;
		private System.Windows.Forms.ComboBox cmbColumn;
		private System.Windows.Forms.Label lblSavedMap;
		private System.Windows.Forms.ComboBox cmbSavedMap;
		private System.Windows.Forms.Label lblMapName;
		private System.Windows.Forms.TextBox tbMapName;
		private System.Windows.Forms.Panel pnlGroup;
		private System.Windows.Forms.Label lblRows;
		private System.Windows.Forms.CheckBox cbAddToGroup;
		private System.Windows.Forms.ComboBox cmbGroup;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.ComponentModel.Container components = null;

		public frmImportWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The controller gets the heading labels and the Back, Next and Finish buttons; it
			// must exist before Load, because frmImportWizard_Load ends by calling its OnLoad.
			this.wizardController = new WizardController(this, panelNameLabel, panelInstructionsLabel,
				backButton, nextButton, finishButton);
			this.wizardController.InitializePageInfo();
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
			this.panelNameLabel = new System.Windows.Forms.Label();
			this.panelInstructionsLabel = new System.Windows.Forms.Label();
			this.pnlFile = new System.Windows.Forms.Panel();
			this.lblFile = new System.Windows.Forms.Label();
			this.tbFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.cbFirstRowHeader = new System.Windows.Forms.CheckBox();
			this.pnlMap = new System.Windows.Forms.Panel();
			this.lvMap = new System.Windows.Forms.ListView();
			this.colField = new System.Windows.Forms.ColumnHeader();
			this.colColumn = new System.Windows.Forms.ColumnHeader();
			this.lblColumn = new System.Windows.Forms.Label();
			this.cmbColumn = new System.Windows.Forms.ComboBox();
			this.lblSavedMap = new System.Windows.Forms.Label();
			this.cmbSavedMap = new System.Windows.Forms.ComboBox();
			this.lblMapName = new System.Windows.Forms.Label();
			this.tbMapName = new System.Windows.Forms.TextBox();
			this.pnlGroup = new System.Windows.Forms.Panel();
			this.lblRows = new System.Windows.Forms.Label();
			this.cbAddToGroup = new System.Windows.Forms.CheckBox();
			this.cmbGroup = new System.Windows.Forms.ComboBox();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.pnlFile.SuspendLayout();
			this.pnlMap.SuspendLayout();
			this.pnlGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelNameLabel
			// 
			this.panelNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.panelNameLabel.Location = new System.Drawing.Point(16, 8);
			this.panelNameLabel.Name = "panelNameLabel";
			this.panelNameLabel.Size = new System.Drawing.Size(424, 16);
			this.panelNameLabel.TabIndex = 0;
			// 
			// panelInstructionsLabel
			// 
			this.panelInstructionsLabel.Location = new System.Drawing.Point(16, 28);
			this.panelInstructionsLabel.Name = "panelInstructionsLabel";
			this.panelInstructionsLabel.Size = new System.Drawing.Size(424, 32);
			this.panelInstructionsLabel.TabIndex = 1;
			// 
			// pnlFile
			// 
			this.pnlFile.Controls.Add(this.cbFirstRowHeader);
			this.pnlFile.Controls.Add(this.btnBrowse);
			this.pnlFile.Controls.Add(this.tbFile);
			this.pnlFile.Controls.Add(this.lblFile);
			this.pnlFile.Location = new System.Drawing.Point(8, 64);
			this.pnlFile.Name = "pnlFile";
			this.pnlFile.Size = new System.Drawing.Size(440, 264);
			this.pnlFile.TabIndex = 2;
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(8, 16);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(344, 16);
			this.lblFile.TabIndex = 0;
			this.lblFile.Text = "&File to import (CSV or Excel):";
			// 
			// tbFile
			// 
			this.tbFile.Location = new System.Drawing.Point(8, 36);
			this.tbFile.Name = "tbFile";
			this.tbFile.Size = new System.Drawing.Size(344, 20);
			this.tbFile.TabIndex = 1;
			this.tbFile.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(358, 34);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 24);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "B&rowse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// cbFirstRowHeader
			// 
			this.cbFirstRowHeader.Checked = true;
			this.cbFirstRowHeader.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFirstRowHeader.Location = new System.Drawing.Point(8, 68);
			this.cbFirstRowHeader.Name = "cbFirstRowHeader";
			this.cbFirstRowHeader.Size = new System.Drawing.Size(344, 16);
			this.cbFirstRowHeader.TabIndex = 3;
			this.cbFirstRowHeader.Text = "The first row holds the &column names";
			// 
			// pnlMap
			// 
			this.pnlMap.Controls.Add(this.tbMapName);
			this.pnlMap.Controls.Add(this.lblMapName);
			this.pnlMap.Controls.Add(this.cmbSavedMap);
			this.pnlMap.Controls.Add(this.lblSavedMap);
			this.pnlMap.Controls.Add(this.cmbColumn);
			this.pnlMap.Controls.Add(this.lblColumn);
			this.pnlMap.Controls.Add(this.lvMap);
			this.pnlMap.Location = new System.Drawing.Point(8, 64);
			this.pnlMap.Name = "pnlMap";
			this.pnlMap.Size = new System.Drawing.Size(440, 264);
			this.pnlMap.TabIndex = 3;
			// 
			// lvMap
			// 
			this.lvMap.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this.colField,
																					this.colColumn});
			this.lvMap.FullRowSelect = true;
			this.lvMap.HideSelection = false;
			this.lvMap.Location = new System.Drawing.Point(8, 8);
			this.lvMap.MultiSelect = false;
			this.lvMap.Name = "lvMap";
			this.lvMap.Size = new System.Drawing.Size(424, 160);
			this.lvMap.TabIndex = 0;
			this.lvMap.View = System.Windows.Forms.View.Details;
			this.lvMap.SelectedIndexChanged += new System.EventHandler(this.lvMap_SelectedIndexChanged);
			// 
			// colField
			// 
			this.colField.Text = "Contact field";
			this.colField.Width = 180;
			// 
			// colColumn
			// 
			this.colColumn.Text = "Column of the file";
			this.colColumn.Width = 220;
			// 
			// lblColumn
			// 
			this.lblColumn.Location = new System.Drawing.Point(8, 179);
			this.lblColumn.Name = "lblColumn";
			this.lblColumn.Size = new System.Drawing.Size(176, 16);
			this.lblColumn.TabIndex = 1;
			this.lblColumn.Text = "C&olumn for the selected field:";
			// 
			// cmbColumn
			// 
			this.cmbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbColumn.Enabled = false;
			this.cmbColumn.Location = new System.Drawing.Point(192, 176);
			this.cmbColumn.Name = "cmbColumn";
			this.cmbColumn.Size = new System.Drawing.Size(240, 21);
			this.cmbColumn.TabIndex = 2;
			this.cmbColumn.SelectedIndexChanged += new System.EventHandler(this.cmbColumn_SelectedIndexChanged);
			// 
			// lblSavedMap
			// 
			this.lblSavedMap.Location = new System.Drawing.Point(8, 211);
			this.lblSavedMap.Name = "lblSavedMap";
			this.lblSavedMap.Size = new System.Drawing.Size(176, 16);
			this.lblSavedMap.TabIndex = 3;
			this.lblSavedMap.Text = "&Use a saved matching:";
			// 
			// cmbSavedMap
			// 
			this.cmbSavedMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSavedMap.Location = new System.Drawing.Point(192, 208);
			this.cmbSavedMap.Name = "cmbSavedMap";
			this.cmbSavedMap.Size = new System.Drawing.Size(240, 21);
			this.cmbSavedMap.TabIndex = 4;
			this.cmbSavedMap.SelectedIndexChanged += new System.EventHandler(this.cmbSavedMap_SelectedIndexChanged);
			// 
			// lblMapName
			// 
			this.lblMapName.Location = new System.Drawing.Point(8, 243);
			this.lblMapName.Name = "lblMapName";
			this.lblMapName.Size = new System.Drawing.Size(176, 16);
			this.lblMapName.TabIndex = 5;
			this.lblMapName.Text = "&Save this matching as:";
			// 
			// tbMapName
			// 
			this.tbMapName.Location = new System.Drawing.Point(192, 240);
			this.tbMapName.MaxLength = 32;
			this.tbMapName.Name = "tbMapName";
			this.tbMapName.Size = new System.Drawing.Size(240, 20);
			this.tbMapName.TabIndex = 6;
			this.tbMapName.Text = "";
			// 
			// pnlGroup
			// 
			this.pnlGroup.Controls.Add(this.cmbGroup);
			this.pnlGroup.Controls.Add(this.cbAddToGroup);
			this.pnlGroup.Controls.Add(this.lblRows);
			this.pnlGroup.Location = new System.Drawing.Point(8, 64);
			this.pnlGroup.Name = "pnlGroup";
			this.pnlGroup.Size = new System.Drawing.Size(440, 264);
			this.pnlGroup.TabIndex = 4;
			// 
			// lblRows
			// 
			this.lblRows.Location = new System.Drawing.Point(8, 16);
			this.lblRows.Name = "lblRows";
			this.lblRows.Size = new System.Drawing.Size(424, 16);
			this.lblRows.TabIndex = 0;
			// 
			// cbAddToGroup
			// 
			this.cbAddToGroup.Location = new System.Drawing.Point(8, 48);
			this.cbAddToGroup.Name = "cbAddToGroup";
			this.cbAddToGroup.Size = new System.Drawing.Size(424, 16);
			this.cbAddToGroup.TabIndex = 1;
			this.cbAddToGroup.Text = "&Add the imported contacts to this group:";
			// 
			// cmbGroup
			// 
			this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGroup.Location = new System.Drawing.Point(24, 72);
			this.cmbGroup.Name = "cmbGroup";
			this.cmbGroup.Size = new System.Drawing.Size(240, 21);
			this.cmbGroup.TabIndex = 2;
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(205, 340);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 24);
			this.backButton.TabIndex = 5;
			this.backButton.Text = "< &Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(286, 340);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(75, 24);
			this.nextButton.TabIndex = 6;
			this.nextButton.Text = "&Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Location = new System.Drawing.Point(286, 340);
			this.finishButton.Name = "finishButton";
			this.finishButton.Size = new System.Drawing.Size(75, 24);
			this.finishButton.TabIndex = 7;
			this.finishButton.Text = "&Finish";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(367, 340);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 24);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = "Cancel";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Contact files (*.csv;*.xls;*.xlsx)|*.csv;*.xls;*.xlsx|All files (*.*)|*.*";
			this.openFileDialog.Title = "Import Contacts";
			// 
			// frmImportWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(456, 374);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.pnlGroup);
			this.Controls.Add(this.pnlMap);
			this.Controls.Add(this.pnlFile);
			this.Controls.Add(this.panelInstructionsLabel);
			this.Controls.Add(this.panelNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmImportWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Import Contacts";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmImportWizard_Closing);
			this.Load += new System.EventHandler(this.frmImportWizard_Load);
			this.pnlFile.ResumeLayout(false);
			this.pnlMap.ResumeLayout(false);
			this.pnlGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IWizard Members

		public void IWizard_InitializePageInfo()
		{
			wizardController.AddPageInfo((int)WizardPageID.File, pnlFile, "Choose the file",
				"Choose the CSV or Excel file that holds your contacts, one contact a row.");
			wizardController.AddPageInfo((int)WizardPageID.Map, pnlMap, "Match the columns",
				"Choose the column of the file for each contact field. The mobile number is needed; fields without a column stay empty.");
			wizardController.AddPageInfo((int)WizardPageID.Group, pnlGroup, "Import the contacts",
				"Click Finish to add the contacts to your address book.");
		}

		public void IWizard_OnPageActivated(WizardPageInfo pageInfo)
		{
			// Reads fileData, so this relies on ReadFile having succeeded when the File page was
			// validated.
			if ((WizardPageID)pageInfo.ID == WizardPageID.Group)
				lblRows.Text = "The file holds " + fileData.Rows.Count + " contact(s).";
		}

		public bool IWizard_ValidateAndStoreActivePageData(WizardPageInfo pageInfo)
		{
			switch ((WizardPageID)pageInfo.ID)
			{
				case WizardPageID.File:
					return ReadFile();
				case WizardPageID.Map:
					// Load adds one lvMap item per FieldNames entry, so this row always exists; an
					// empty second column means no file column was chosen.
					if (lvMap.Items[MobileField].SubItems[1].Text == "")
					{
						App.Instance.UserError(this, "Please choose the column that holds the mobile numbers.");
						return false;
					}
					// A matching is saved each time the Map page validates with a name; SaveMap
					// replaces an earlier matching of the same name instead of adding another.
					if (tbMapName.Text.Trim() != "")
						SaveMap(tbMapName.Text.Trim());
					return true;
			}
			return true;
		}

		public void IWizard_OnFinish()
		{
			ImportContacts();
			App.Instance.UserInfo(this, importedCount + " contact(s) imported, " + skippedCount + " row(s) skipped (no valid mobile number, or the number is already in your address book).");
		}

		#endregion

		private void frmImportWizard_Load(object sender, System.EventArgs e)
		{
			for (int i = 0; i < FieldNames.Length; i++)
			{
				// Rows 6 to 10 take their names from custom fields 0 to 4, so the empty strings in
				// FieldNames are never shown; for example i = 8 shows GetCustomField(2).Name.
				ListViewItem item = new ListViewItem(i >= 6 && i <= 10 ? MergeFieldManager.Instance.GetCustomField(i - 6).Name : FieldNames[i]);
				item.SubItems.Add("");
				lvMap.Items.Add(item);
			}
			// The saved matchings and the groups are filled before the controller's OnLoad.
			LoadSavedMaps();
			new FindManager().FillListBox(cmbGroup);
			wizardController.OnLoad();
		}

		private void LoadSavedMaps()
		{
			cmbSavedMap.DataSource = DatabaseManager.Instance.ExecTable("select id, importmapname from t_importmapheader order by importmapname");
			cmbSavedMap.DisplayMember = "importmapname";
			cmbSavedMap.ValueMember = "id";
			// No matching is selected after binding; the selection handler returns at once for
			// index -1, and fileData is still null here anyway.
			cmbSavedMap.SelectedIndex = -1;
		}

		/// <summary>
		/// Reads the file into fileData and matches the columns named like a contact field.
		/// </summary>
		private bool ReadFile()
		{
			string path = tbFile.Text.Trim();
			// An empty path also fails this check, so the same message covers "nothing chosen" and
			// "file not found".
			if (!File.Exists(path))
			{
				App.Instance.UserError(this, "Please choose a file to import.");
				return false;
			}
			try
			{
				string extension = Path.GetExtension(path).ToLower();
				if (extension == ".xls" || extension == ".xlsx")
					fileData = DataTableHelper.ImportFromExcelFile(path, cbFirstRowHeader.Checked);
				else
					fileData = DataTableHelper.ImportFromCSV(path, cbFirstRowHeader.Checked);
			}
			catch (Exception)
			{
				// A read failure returns false like the other checks, here without a message.
				return false;
			}
			if (fileData.Columns.Count == 0 || fileData.Rows.Count == 0)
			{
				App.Instance.UserError(this, "The file holds no contacts.");
				return false;
			}
			// Each read rebuilds the column list and clears every field's column, so a matching
			// from an earlier file never points at a column this file lacks. The leading "" item
			// lets the user clear a field.
			cmbColumn.Items.Clear();
			cmbColumn.Items.Add("");
			foreach (ListViewItem item in lvMap.Items)
				item.SubItems[1].Text = "";
			foreach (DataColumn column in fileData.Columns)
			{
				cmbColumn.Items.Add(column.ColumnName);
				// A non-negative IsFieldName result is used as the lvMap row index; if two columns
				// match the same field, the later column wins.
				int field = Common.IsFieldName(column.ColumnName.Trim());
				if (field >= 0)
					lvMap.Items[field].SubItems[1].Text = column.ColumnName;
			}
			return true;
		}

		private void lvMap_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo is only usable with a field selected. Setting SelectedItem to the field's
			// text selects the "" item for an unmatched field.
			cmbColumn.Enabled = lvMap.SelectedItems.Count > 0;
			if (cmbColumn.Enabled)
				cmbColumn.SelectedItem = lvMap.SelectedItems[0].SubItems[1].Text;
		}

		private void cmbColumn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also fires when lvMap_SelectedIndexChanged sets SelectedItem, which writes back the
			// text it just read.
			if (lvMap.SelectedItems.Count > 0 && cmbColumn.SelectedIndex >= 0)
				lvMap.SelectedItems[0].SubItems[1].Text = cmbColumn.SelectedItem.ToString();
		}

		/// <summary>
		/// Applies a saved matching: each field gets its saved column when the file has it.
		/// </summary>
		private void cmbSavedMap_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Before a file is read there are no columns to check against, so a saved matching is
			// ignored.
			if (cmbSavedMap.SelectedIndex < 0 || fileData == null)
				return;
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand("select dbfieldname, mapfieldname from t_importmapdetail where f_importmapheader_id=@id", connection);
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", Convert.ToInt32(cmbSavedMap.SelectedValue)));
			DataTable detail = new DataTable();
			using (IDataReader reader = command.ExecuteReader())
			{
				detail.Load(reader);
			}
			DatabaseManager.Instance.CloseDbConnection(connection);
			for (int i = 0; i < lvMap.Items.Count; i++)
			{
				string column = "";
				foreach (DataRow row in detail.Rows)
				{
					// A field takes the saved column only when its database field name matches
					// case-insensitively and the current file has that column; otherwise it is
					// cleared. If several detail rows match, the last one wins.
					if (string.Compare(row["dbfieldname"].ToString(), Common.GetDatabaseFieldName(i), true) == 0 && fileData.Columns.Contains(row["mapfieldname"].ToString()))
						column = row["mapfieldname"].ToString();
				}
				lvMap.Items[i].SubItems[1].Text = column;
			}
			// Refreshes cmbColumn so it shows the newly applied column of the selected field.
			lvMap_SelectedIndexChanged(lvMap, EventArgs.Empty);
		}

		/// <summary>
		/// Stores the matching under the name, replacing a saved matching of the same name.
		/// </summary>
		private void SaveMap(string name)
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand("select id from t_importmapheader where importmapname=@name", connection);
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@name", name));
			object id = command.ExecuteScalar();
			// With no header of this name, a new header is inserted with the file name as its
			// description, and its id is then read back by name.
			if (id == null || id == DBNull.Value)
			{
				command.CommandText = "insert into t_importmapheader(importmapname, description) values(@name, @description)";
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@description", Path.GetFileName(tbFile.Text.Trim())));
				command.ExecuteNonQuery();
				command = DatabaseManager.Instance.CreateCommand("select id from t_importmapheader where importmapname=@name", connection);
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@name", name));
				id = command.ExecuteScalar();
			}
			// Old details are deleted before the current ones are inserted, so a replaced matching
			// keeps no stale fields. Only fields with a column are stored.
			command = DatabaseManager.Instance.CreateCommand("delete from t_importmapdetail where f_importmapheader_id=@id", connection);
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", Convert.ToInt32(id)));
			command.ExecuteNonQuery();
			for (int i = 0; i < lvMap.Items.Count; i++)
			{
				if (lvMap.Items[i].SubItems[1].Text == "")
					continue;
				command = DatabaseManager.Instance.CreateCommand("insert into t_importmapdetail(f_importmapheader_id, dbfieldname, mapfieldname) values(@id, @dbfield, @mapfield)", connection);
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", Convert.ToInt32(id)));
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@dbfield", Common.GetDatabaseFieldName(i)));
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@mapfield", lvMap.Items[i].SubItems[1].Text));
				command.ExecuteNonQuery();
			}
			DatabaseManager.Instance.CloseDbConnection(connection);
		}

		/// <summary>
		/// The row's value for a field, cut to the field's length; "" when the field has no column.
		/// </summary>
		private string FieldValue(DataRow row, int field, int length)
		{
			string column = lvMap.Items[field].SubItems[1].Text;
			// The column name came from fileData.Columns through cmbColumn. For example, with
			// length 15, "  Anna-Maria Johansen " trims to 19 characters and is cut to "Anna-Maria
			// Joha".
			string value = column == "" ? "" : row[column].ToString().Trim();
			return value.Length > length ? value.Substring(0, length) : value;
		}

		private void ImportContacts()
		{
			importedCount = 0;
			skippedCount = 0;
			// 0 means no group: the box is unchecked, or it is checked but no group is selected.
			int groupId = cbAddToGroup.Checked && cmbGroup.SelectedIndex >= 0 ? Convert.ToInt32(cmbGroup.SelectedValue) : 0;
			Cursor.Current = Cursors.WaitCursor;
			foreach (DataRow row in fileData.Rows)
			{
				// The number is cut to 20 characters first; then spaces and leading '+' signs are
				// removed, so "+47 912 34 567" becomes "4791234567". An empty result, one over 15
				// characters, or a number already in the address book is skipped.
				string number = FieldValue(row, MobileField, 20).Replace(" ", "").TrimStart('+');
				if (number == "" || number.Length > 15 || Msisdn.IsExist(number, 0))
				{
					skippedCount++;
					continue;
				}
				ContactRecipient contact = new ContactRecipient();
				try
				{
					// A number the Msisdn constructor rejects with an ApplicationException counts
					// as skipped rather than stopping the import.
					contact.Msisdn = new Msisdn(number);
				}
				catch (ApplicationException)
				{
					skippedCount++;
					continue;
				}
				contact.FirstName = FieldValue(row, 0, 15);
				contact.LastName = FieldValue(row, 1, 15);
				contact.NickName = FieldValue(row, 2, 15);
				contact.Email = Common.getValidEmail(FieldValue(row, 3, 50));
				contact.Company = FieldValue(row, 5, 50);
				contact.CustomField1 = FieldValue(row, 6, 15);
				contact.CustomField2 = FieldValue(row, 7, 15);
				contact.CustomField3 = FieldValue(row, 8, 15);
				contact.CustomField4 = FieldValue(row, 9, 15);
				contact.CustomField5 = FieldValue(row, 10, 15);
				// Cut to 5 characters and lowercased: "1", "true" and "yes" (so also "YES") opt
				// out; anything else, such as "Y", gives 0.
				string optout = FieldValue(row, 11, 5).ToLower();
				contact.Optout = optout == "1" || optout == "true" || optout == "yes" ? 1 : 0;
				// A contact that fails to save is counted as skipped and is not added to the
				// group.
				if (!contact.Save())
				{
					skippedCount++;
					continue;
				}
				if (groupId > 0)
				{
					// Uses contact.ID, which is read only after Save succeeded; each contact opens
					// and closes its own connection for the group link.
					IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
					IDbCommand command = DatabaseManager.Instance.CreateCommand("insert into t_groupcontacts(group_id, contact_id) values(@group, @contact)", connection);
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@group", groupId));
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@contact", contact.ID));
					command.ExecuteNonQuery();
					DatabaseManager.Instance.CloseDbConnection(connection);
				}
				// Counted only after the save, and the group link if one was asked for.
				importedCount++;
			}
			// The wait cursor set before the loop is restored here, after the last row.
			Cursor.Current = Cursors.Default;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// Only an OK result fills the path; ReadFile checks it when the File page is
			// validated.
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				tbFile.Text = openFileDialog.FileName;
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnBack();
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnNext();
		}

		private void finishButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnFinish();
		}

		/// <summary>
		/// Passes the event args on, so the controller can cancel the close.
		/// </summary>
		private void frmImportWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			wizardController.OnClosing(e);
		}
	}
}
