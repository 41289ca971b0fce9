/*
 * Contacts File > Export: a wizard that writes the contacts of the address book, or of one group,
 * to a CSV file with the chosen fields, one contact a row after a row of column names. The
 * columns are named as the import wizard matches them (the field's name, a custom field by its
 * merge-field name) and every value is quoted, so that the file imports again. Finish returns OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmExportWizard.
	/// </summary>
	public class frmExportWizard : System.Windows.Forms.Form, IWizard
	{
		/// <summary>
		/// The values are the page ids handed to WizardController as ints, and
		/// IWizard_ValidateAndStoreActivePageData switches on them.
		/// </summary>
		private enum WizardPageID
		{
			Contacts = 0,
			File = 1
		}

		/// <summary>
		/// The contact fields in the order of Common.GetDatabaseFieldName; 6 to 10 are the custom
		/// fields, named by MergeFieldManager.
		/// </summary>
		private static readonly string[] FieldNames = { "First Name", "Last Name", "Nick Name", "Email", "Mobile Number", "Company", "", "", "", "", "", "Opt Out" };

		private WizardController wizardController;
		/// <summary>
		/// Set by ExportContacts and reported by IWizard_OnFinish, so it is the count of the last
		/// export that succeeded.
		/// </summary>
		private int exportedCount;

		private System.Windows.Forms.Label panelNameLabel;
		private System.Windows.Forms.Label panelInstructionsLabel;
		private System.Windows.Forms.Panel pnlContacts;
		private System.Windows.Forms.RadioButton rbAllContacts;
		private System.Windows.Forms.RadioButton rbGroup;
		private System.Windows.Forms.ComboBox cmbGroup;
		private System.Windows.Forms.Label lblFields;
		private System.Windows.Forms.CheckedListBox clbFields;
		private System.Windows.Forms.Panel pnlFile;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.TextBox tbFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.ComponentModel.Container components = null;

		public frmExportWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This runs after InitializeComponent because the controller is given the labels and
			// buttons that method creates.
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
			this.pnlContacts = new System.Windows.Forms.Panel();
			this.rbAllContacts = new System.Windows.Forms.RadioButton();
			this.rbGroup = new System.Windows.Forms.RadioButton();
			this.cmbGroup = new System.Windows.Forms.ComboBox();
			this.lblFields = new System.Windows.Forms.Label();
			this.clbFields = new System.Windows.Forms.CheckedListBox();
			this.pnlFile = new System.Windows.Forms.Panel();
			this.lblFile = new System.Windows.Forms.Label();
			this.tbFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.pnlContacts.SuspendLayout();
			this.pnlFile.SuspendLayout();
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
			// pnlContacts
			// 
			this.pnlContacts.Controls.Add(this.clbFields);
			this.pnlContacts.Controls.Add(this.lblFields);
			this.pnlContacts.Controls.Add(this.cmbGroup);
			this.pnlContacts.Controls.Add(this.rbGroup);
			this.pnlContacts.Controls.Add(this.rbAllContacts);
			this.pnlContacts.Location = new System.Drawing.Point(8, 64);
			this.pnlContacts.Name = "pnlContacts";
			this.pnlContacts.Size = new System.Drawing.Size(440, 264);
			this.pnlContacts.TabIndex = 2;
			// 
			// rbAllContacts
			// 
			this.rbAllContacts.Checked = true;
			this.rbAllContacts.Location = new System.Drawing.Point(8, 8);
			this.rbAllContacts.Name = "rbAllContacts";
			this.rbAllContacts.Size = new System.Drawing.Size(200, 16);
			this.rbAllContacts.TabIndex = 0;
			this.rbAllContacts.TabStop = true;
			this.rbAllContacts.Text = "&All contacts";
			// 
			// rbGroup
			// 
			this.rbGroup.Location = new System.Drawing.Point(8, 32);
			this.rbGroup.Name = "rbGroup";
			this.rbGroup.Size = new System.Drawing.Size(120, 16);
			this.rbGroup.TabIndex = 1;
			this.rbGroup.Text = "The &group:";
			// 
			// cmbGroup
			// 
			this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGroup.Location = new System.Drawing.Point(136, 30);
			this.cmbGroup.Name = "cmbGroup";
			this.cmbGroup.Size = new System.Drawing.Size(240, 21);
			this.cmbGroup.TabIndex = 2;
			// 
			// lblFields
			// 
			this.lblFields.Location = new System.Drawing.Point(8, 64);
			this.lblFields.Name = "lblFields";
			this.lblFields.Size = new System.Drawing.Size(368, 16);
			this.lblFields.TabIndex = 3;
			this.lblFields.Text = "&Fields to export:";
			// 
			// clbFields
			// 
			this.clbFields.CheckOnClick = true;
			this.clbFields.Location = new System.Drawing.Point(8, 84);
			this.clbFields.Name = "clbFields";
			this.clbFields.Size = new System.Drawing.Size(368, 169);
			this.clbFields.TabIndex = 4;
			// 
			// pnlFile
			// 
			this.pnlFile.Controls.Add(this.btnBrowse);
			this.pnlFile.Controls.Add(this.tbFile);
			this.pnlFile.Controls.Add(this.lblFile);
			this.pnlFile.Location = new System.Drawing.Point(8, 64);
			this.pnlFile.Name = "pnlFile";
			this.pnlFile.Size = new System.Drawing.Size(440, 264);
			this.pnlFile.TabIndex = 3;
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(8, 16);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(344, 16);
			this.lblFile.TabIndex = 0;
			this.lblFile.Text = "&Export to the file:";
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
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(205, 340);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 24);
			this.backButton.TabIndex = 4;
			this.backButton.Text = "< &Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(286, 340);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(75, 24);
			this.nextButton.TabIndex = 5;
			this.nextButton.Text = "&Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Location = new System.Drawing.Point(286, 340);
			this.finishButton.Name = "finishButton";
			this.finishButton.Size = new System.Drawing.Size(75, 24);
			this.finishButton.TabIndex = 6;
			this.finishButton.Text = "&Finish";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(367, 340);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 24);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "csv";
			this.saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
			this.saveFileDialog.Title = "Export Contacts";
			// 
			// frmExportWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(456, 374);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.pnlFile);
			this.Controls.Add(this.pnlContacts);
			this.Controls.Add(this.panelInstructionsLabel);
			this.Controls.Add(this.panelNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExportWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Export Contacts";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmExportWizard_Closing);
			this.Load += new System.EventHandler(this.frmExportWizard_Load);
			this.pnlContacts.ResumeLayout(false);
			this.pnlFile.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IWizard Members

		public void IWizard_InitializePageInfo()
		{
			// Both pages share one location on the form. The controller is given each panel to
			// show for its page.
			wizardController.AddPageInfo((int)WizardPageID.Contacts, pnlContacts, "Choose the contacts",
				"Choose the contacts to export and the fields to write for each.");
			wizardController.AddPageInfo((int)WizardPageID.File, pnlFile, "Choose the file",
				"Choose the CSV file to write and click Finish.");
		}

		public void IWizard_OnPageActivated(WizardPageInfo pageInfo)
		{
		}

		/// <summary>
		/// Returning false keeps the wizard on the current page after the message.
		/// </summary>
		public bool IWizard_ValidateAndStoreActivePageData(WizardPageInfo pageInfo)
		{
			switch ((WizardPageID)pageInfo.ID)
			{
				case WizardPageID.Contacts:
					if (clbFields.CheckedIndices.Count == 0)
					{
						App.Instance.UserError(this, "Please choose at least one field to export.");
						return false;
					}
					// If the group option is chosen, a selected group is required, because
					// ExportContacts reads cmbGroup.SelectedValue as the group id.
					if (rbGroup.Checked && cmbGroup.SelectedIndex < 0)
					{
						App.Instance.UserError(this, "Please choose the group to export.");
						return false;
					}
					return true;
				case WizardPageID.File:
					if (tbFile.Text.Trim() == "")
					{
						App.Instance.UserError(this, "Please choose the file to export to.");
						return false;
					}
					// The file is written here, while the last page is validated. A failure is
					// shown with its message and keeps the wizard on the file page. Success lets
					// Finish go on.
					try
					{
						ExportContacts(tbFile.Text.Trim());
					}
					catch (Exception ex)
					{
						App.Instance.UserError(this, "The contacts could not be exported: " + ex.Message);
						return false;
					}
					return true;
			}
			// Any page id without a case passes.
			return true;
		}

		public void IWizard_OnFinish()
		{
			App.Instance.UserInfo(this, exportedCount + " contact(s) exported.");
		}

		#endregion

		private void frmExportWizard_Load(object sender, System.EventArgs e)
		{
			// Indices 6 to 10 take the names of custom fields 0 to 4 from MergeFieldManager; index
			// 7, for example, shows custom field 1. Every field starts ticked, and a list index is
			// also the field number ExportContacts uses.
			for (int i = 0; i < FieldNames.Length; i++)
				clbFields.Items.Add(i >= 6 && i <= 10 ? MergeFieldManager.Instance.GetCustomField(i - 6).Name : FieldNames[i], true);
			new FindManager().FillListBox(cmbGroup);
			wizardController.OnLoad();
		}

		/// <summary>
		/// Writes the chosen fields of the chosen contacts, by first and last name.
		/// </summary>
		private void ExportContacts(string path)
		{
			StringBuilder columns = new StringBuilder();
			StringBuilder header = new StringBuilder();
			// CheckedIndices runs in list order, so the selected columns, the header and each
			// row's values line up by position. Ticking 0, 1 and 4 selects three columns and
			// writes three header names.
			foreach (int field in clbFields.CheckedIndices)
			{
				columns.Append(columns.Length > 0 ? ", " : "").Append(Common.GetDatabaseFieldName(field));
				// A custom field's header is its merge-field name as shown in the list. Every
				// other field's header is its database column name.
				header.Append(header.Length > 0 ? "," : "").Append(Quote(field >= 6 && field <= 10 ? clbFields.Items[field].ToString() : Common.GetDatabaseFieldName(field)));
			}
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			// Rows with deleted set are left out.
			IDbCommand command = DatabaseManager.Instance.CreateCommand("select " + columns + " from t_contact where deleted=0", connection);
			if (rbGroup.Checked)
			{
				// The group filter keeps only contacts that have a membership row for the chosen
				// group in t_groupcontacts.
				command.CommandText += " and id in (select contact_id from t_groupcontacts where group_id=@group)";
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@group", Convert.ToInt32(cmbGroup.SelectedValue)));
			}
			command.CommandText += " order by first_name, last_name";
			// The counter starts at zero on every attempt, so a run that fails part-way does not
			// add to an earlier count.
			exportedCount = 0;
			// File.CreateText writes UTF-8 and replaces any existing file. Both using blocks
			// dispose the writer and the reader even when an exception ends the loop.
			using (StreamWriter writer = File.CreateText(path))
			using (IDataReader reader = command.ExecuteReader())
			{
				writer.WriteLine(header.ToString());
				while (reader.Read())
				{
					StringBuilder line = new StringBuilder();
					for (int i = 0; i < reader.FieldCount; i++)
						line.Append(i > 0 ? "," : "").Append(Quote(reader.IsDBNull(i) ? "" : reader.GetValue(i).ToString()));
					writer.WriteLine(line.ToString());
					exportedCount++;
				}
			}
			DatabaseManager.Instance.CloseDbConnection(connection);
		}

		/// <summary>
		/// Doubles each quote inside the value and wraps the result in quotes. For example, Ann
		/// "Jo" becomes "Ann ""Jo""".
		/// </summary>
		private static string Quote(string value)
		{
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// Cancelling the dialog leaves any path already typed.
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				tbFile.Text = saveFileDialog.FileName;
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

		private void frmExportWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The CancelEventArgs are handed to the controller unchanged.
			wizardController.OnClosing(e);
		}
	}
}
