/*
 * Provides a WinForms control for managing the list of email addresses allowed to send SMS by
 * email, each with a sender name, daily limit, acknowledgement flag and long-message instruction.
 * Preferences come from a service endpoint as XML and are parsed into a DataSet.
 * PopulatePreferences must run before any button is used, because it binds the instruction combo
 * box and fills the list view from that DataSet. Edits change both the list view and the DataSet's
 * Preference table. The list view rows and the table's non-deleted rows are kept in the same
 * order, so a list index also finds its table row. Save, or Cancel with unsaved changes, sends the
 * whole DataSet back to the server and reloads it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Melbevik.SmsPress.SMTPPreference;
using System.Xml;
using System.Data.OleDb;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Class created for SMTP
	/// </summary>
	public class SMTPPref : UserControl
	{
		private TextBox tbSenderName;
		private Label label11;
		private ListView emailListView;
		private ColumnHeader SenderName;
		private ColumnHeader Email;
		private ColumnHeader Daylimit;
		private ColumnHeader Acknowledgement;
		private ColumnHeader Instruction;
		private System.Windows.Forms.ComboBox lbAction;
		private Label label22;
		private CheckBox cbAcknowledgement;
		private Label label6;
		private TextBox tbDaysLimit;
		private Label label5;
		private Label label4;
		private Label label17;
		private Label label10;
		private Button btnRemoveEmail;
		private Button btnAddEmail;
		private Label label9;
		private TextBox tbEmailAddress;
		private Label label8;
		private GroupBox groupBox1;
		private ColumnHeader PrefId;
		private Button btnSave;
		/// <summary>
		/// Holds the DataSet behind the list view; its Preference and Instruction tables are set by
		/// PopulatePreferences.
		/// </summary>
		private SMTPPreference.Preference EmailPreference;
		private Label lblWarning;
		private Button btnCancel;
        private SMSViaEmail parentForm;
        /// <summary>
        /// When true, the Register and Remove buttons act as Update and Cancel for the row at
        /// editRow.
        /// </summary>
        private bool editMode = false;
		/// <summary>
		/// A value of -1 means no row is being edited, so UniqueEmailAddress compares against every
		/// row.
		/// </summary>
		private int editRow = -1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set to true once save or the unsaved-changes check has run, so the hosting code can tell
		/// this has been handled.
		/// </summary>
		public bool CheckDone = false;

        public SMTPPref()
        {
            InitializeComponent();
        }

        public SMTPPref(SMSViaEmail objForm)
		{
			InitializeComponent();
            // The Cancel button closes this form rather than ParentForm.
            this.parentForm = objForm;
		}

		#region IDisposable Members

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbSenderName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.emailListView = new System.Windows.Forms.ListView();
            this.PrefId = new System.Windows.Forms.ColumnHeader();
            this.SenderName = new System.Windows.Forms.ColumnHeader();
            this.Email = new System.Windows.Forms.ColumnHeader();
            this.Daylimit = new System.Windows.Forms.ColumnHeader();
            this.Acknowledgement = new System.Windows.Forms.ColumnHeader();
            this.Instruction = new System.Windows.Forms.ColumnHeader();
            this.lbAction = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbAcknowledgement = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbDaysLimit = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnRemoveEmail = new System.Windows.Forms.Button();
            this.btnAddEmail = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.tbEmailAddress = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbSenderName
            // 
            this.tbSenderName.Location = new System.Drawing.Point(230, 114);
            this.tbSenderName.MaxLength = 15;
            this.tbSenderName.Name = "tbSenderName";
            this.tbSenderName.Size = new System.Drawing.Size(152, 20);
            this.tbSenderName.TabIndex = 1;
            this.tbSenderName.Text = "";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(19, 116);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 14);
            this.label11.TabIndex = 38;
            this.label11.Text = "Sender Name:";
            // 
            // emailListView
            // 
            this.emailListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PrefId,
            this.SenderName,
            this.Email,
            this.Daylimit,
            this.Acknowledgement,
            this.Instruction});
            this.emailListView.FullRowSelect = true;
            this.emailListView.GridLines = true;
            this.emailListView.HideSelection = false;
            this.emailListView.Location = new System.Drawing.Point(8, 264);
            this.emailListView.MultiSelect = false;
            this.emailListView.Name = "emailListView";
            this.emailListView.Size = new System.Drawing.Size(434, 97);
            this.emailListView.TabIndex = 37;
            this.emailListView.View = System.Windows.Forms.View.Details;
            this.emailListView.DoubleClick += new System.EventHandler(this.emailListView_DoubleClick);
            // 
            // PrefId
            // 
            this.PrefId.Width = 0;
            // 
            // SenderName
            // 
            this.SenderName.Text = "Sender Name";
            this.SenderName.Width = 100;
            // 
            // Email
            // 
            this.Email.Text = "Email";
            this.Email.Width = 110;
            // 
            // Daylimit
            // 
            this.Daylimit.Text = "Day Limit";
            // 
            // Acknowledgement
            // 
            this.Acknowledgement.Text = "Acknowledgement";
            // 
            // Instruction
            // 
            this.Instruction.Text = "If Msg >160 then";
            this.Instruction.Width = 100;
            // 
            // lbAction
            // 
            this.lbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lbAction.Location = new System.Drawing.Point(230, 194);
            this.lbAction.Name = "lbAction";
            this.lbAction.Size = new System.Drawing.Size(121, 21);
            this.lbAction.TabIndex = 4;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(19, 197);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(216, 16);
            this.label22.TabIndex = 35;
            this.label22.Text = "For messages longer then 160 characters: ";
            // 
            // cbAcknowledgement
            // 
            this.cbAcknowledgement.Location = new System.Drawing.Point(21, 219);
            this.cbAcknowledgement.Name = "cbAcknowledgement";
            this.cbAcknowledgement.Size = new System.Drawing.Size(176, 16);
            this.cbAcknowledgement.TabIndex = 5;
            this.cbAcknowledgement.Text = "Send me acknowledgement ";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(270, 171);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 16);
            this.label6.TabIndex = 33;
            this.label6.Text = "SMS";
            // 
            // tbDaysLimit
            // 
            this.tbDaysLimit.Location = new System.Drawing.Point(230, 167);
            this.tbDaysLimit.Name = "tbDaysLimit";
            this.tbDaysLimit.Size = new System.Drawing.Size(32, 20);
            this.tbDaysLimit.TabIndex = 3;
            this.tbDaysLimit.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(21, 169);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 16);
            this.label5.TabIndex = 31;
            this.label5.Text = "Daily Limit for sending SMS :";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(13, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(432, 16);
            this.label4.TabIndex = 30;
            this.label4.Text = "Register email address which you authorize to send SMS using your account.";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(15, 7);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(64, 16);
            this.label17.TabIndex = 29;
            this.label17.Text = "SMTP SMS";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 244);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(244, 16);
            this.label10.TabIndex = 28;
            this.label10.Text = "Registered Email Address (Double Click to Edit)";
            // 
            // btnRemoveEmail
            // 
            this.btnRemoveEmail.Location = new System.Drawing.Point(368, 239);
            this.btnRemoveEmail.Name = "btnRemoveEmail";
            this.btnRemoveEmail.TabIndex = 7;
            this.btnRemoveEmail.Text = "Remove";
            this.btnRemoveEmail.Click += new System.EventHandler(this.btnRemoveEmail_Click);
            // 
            // btnAddEmail
            // 
            this.btnAddEmail.Location = new System.Drawing.Point(288, 239);
            this.btnAddEmail.Name = "btnAddEmail";
            this.btnAddEmail.TabIndex = 6;
            this.btnAddEmail.Text = "Register";
            this.btnAddEmail.Click += new System.EventHandler(this.btnAddEmail_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(19, 142);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(84, 16);
            this.label9.TabIndex = 25;
            this.label9.Text = "Email Address :";
            // 
            // tbEmailAddress
            // 
            this.tbEmailAddress.Location = new System.Drawing.Point(230, 141);
            this.tbEmailAddress.Name = "tbEmailAddress";
            this.tbEmailAddress.Size = new System.Drawing.Size(153, 20);
            this.tbEmailAddress.TabIndex = 2;
            this.tbEmailAddress.Text = "";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(13, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(414, 64);
            this.label8.TabIndex = 23;
            this.label8.Text = "You can send SMS as an email using your email applications like Outlook, Eudora.e" +
                "tc. To send SMS to 4479 7123 1234 (number in international format), send an emai" +
                "l to 447971231234@sms-gateway.example from one of your registered address given below wi" +
                "th your message in the Message Body. Anything entered in Subject field is ignore" +
                "d.";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(83, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(329, 7);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(148, 367);
            this.btnSave.Name = "btnSave";
            this.btnSave.TabIndex = 41;
            this.btnSave.Text = "&OK";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblWarning.ForeColor = System.Drawing.Color.Blue;
            this.lblWarning.Location = new System.Drawing.Point(14, 368);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(317, 14);
            this.lblWarning.TabIndex = 42;
            this.lblWarning.Text = "Click on Save (when enabled) to save local changes to server.";
            this.lblWarning.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(230, 367);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SMTPPref
            // 
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbSenderName);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.emailListView);
            this.Controls.Add(this.lbAction);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.cbAcknowledgement);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbDaysLimit);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnRemoveEmail);
            this.Controls.Add(this.btnAddEmail);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbEmailAddress);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblWarning);
            this.Name = "SMTPPref";
            this.Size = new System.Drawing.Size(452, 392);
            this.Load += new System.EventHandler(this.SMTPPref_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// validates the email address
		/// </summary>
		///<param name="email">email address to be validated</param>
		private bool isEmailValid(string email)
		{
			Regex rx = new Regex(@"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");//regular expression for an email address
			Match match= rx.Match(email);
			// The result is inverted: it returns true when the address fails the pattern, and the
			// caller treats true as an error.
			if(match.Success)
				return false;
			return true;
		}

		private void btnAddEmail_Click(object sender, System.EventArgs e)
		{
			// Collects every validation message so they are shown together in one box instead of
			// stopping at the first failure.
			StringBuilder sb = new StringBuilder();
			string inputEmail = tbEmailAddress.Text.Trim();
			if(isEmailValid(inputEmail))
				sb.Append("Please enter a valid email address.\n");

			string name = tbSenderName.Text.Trim();
			if(name=="")
				sb.Append("Please enter a valid sender name.\n");
			// Assumes an instruction is selected. The combo is a DropDownList bound to the
			// Instruction view, and its display text goes into the list view.
			DataRowView drv = (DataRowView)lbAction.SelectedItem;
			string action = drv["instruction"].ToString();

			int day = 0;
			try
			{			
				// An input of "abc" throws and gives the number message, "0" parses and gives the
				// greater-than-0 message, and "5" passes.
				day = int.Parse(tbDaysLimit.Text);
				if(day<1)
					sb.Append("Day limit should be greater than 0.");

			}
			catch(Exception)
			{

				sb.Append("Day limit should be a number.\n");
			}

			bool ack = cbAcknowledgement.Checked;

			if(sb.Length > 0)
			{
				MessageBox.Show(sb.ToString());
				return;
			}

            // In add mode, editRow is -1, so the uniqueness check covers all rows. In edit mode it
            // skips the row being edited, so that row can keep its own address.
            if (!editMode)
            {
                if (UniqueEmailAddress(inputEmail))
                {
                    // New entries get the id -1 in both the list item and the table row. The table
                    // row's column order must match the Preference table's schema: id, sender
                    // name, address, limit, acknowledgement, instruction id.
                    ListViewItem lvi = new ListViewItem("-1");
                    lvi.SubItems.Add(name);
                    lvi.SubItems.Add(inputEmail);
                    lvi.SubItems.Add(day.ToString());
                    lvi.SubItems.Add(ack ? "Yes" : "No");
                    lvi.SubItems.Add(action);
                    emailListView.Items.Add(lvi);

                    EmailPreference.prefDS.Tables["Preference"].Rows.Add(
                        new object[] {-1,
								 name,
								 inputEmail,
								 day,
								 ack,
								 lbAction.SelectedValue});
                    // Resets the buttons and clears the input fields after a successful add.
                    this.SetEditMode(false);
                    btnSave.Enabled = true;
                }

                else
                {
                    MessageBox.Show("Email address already exists.\nTo edit preferences select email address and click Edit.");
                }
            }
            else
            {
                if (UniqueEmailAddress(inputEmail))
                {
                    // Subitem indexes 1 to 5 follow the column order set in the designer. Index 0
                    // is the hidden zero-width id column.
                    emailListView.Items[editRow].SubItems[1].Text = name;
                    emailListView.Items[editRow].SubItems[2].Text = inputEmail;
                    emailListView.Items[editRow].SubItems[3].Text = day.ToString();
                    emailListView.Items[editRow].SubItems[4].Text = (ack ? "Yes" : "No");
                    emailListView.Items[editRow].SubItems[5].Text = action;

                    // Finds the table row by counting non-deleted rows. This works only because
                    // the list view and the table keep the same order.
                    DataRow editDR = GetPreferenceRow(editRow);
                    // Writes back the id already shown in the list, so an existing row keeps its
                    // server id and a new row keeps -1.
                    editDR["id"] = int.Parse(emailListView.Items[editRow].SubItems[0].Text);
                    editDR["SenderName"] = name;
                    editDR["from_address"] = inputEmail;
                    editDR["max_limit_per_day"] = day;
                    editDR["ack_required"] = ack;
                    editDR["f_smtp_sms_INSTRUCTION_id"] = lbAction.SelectedValue;
                    this.SetEditMode(false);
                    btnSave.Enabled = true;
                }

                else
                {
                    MessageBox.Show("Email address already exists.\nTo edit preferences select email address and click Edit.");
                }
            }
        }

        /// <summary>
        /// Loads SMTP Preferences from the server.
        /// </summary>
        /// <returns></returns>
        public SMTPPreference.Preference LoadSMTPPreferences()
        {
            // Stays null if the endpoint returns an empty string or any step throws.
            // PopulatePreferences returns early on null.
            SMTPPreference.Preference pref = null;

            try
            {
                string error = "";

                ArrayList tmParams = new ArrayList();
                tmParams.Add(App.Instance.User.UserName);
                tmParams.Add(App.Instance.User.Password);
                // Sends the stored user name and password to the GetPreferences method. The base
                // URL comes from the registry, with a default if it is absent.
                string tmResult = NetworkUtil.CallServiceEndPoint(tmParams, "GetPreferences", RegistryManager.Instance.GetStringValue("baseURL", "https://sms-portal.example/", "") + "services/ServiceEndPoint.aspx");

                if (tmResult != "")
                {
                    // ProcessResult reports failure through its out parameter. A non-empty error
                    // is rethrown so the shared catch block shows it.
                    string objString = NetworkUtil.ProcessResult(tmResult, out error).ToString();

                    if (error == "")
                    {
                        pref = LoadPrefFromXml(objString);
                    }
                    else
                        throw new Exception(error);
                }
            }
            catch (Exception ex)
            {
                App.Instance.UserError(this, "Problems occured while saving/retreiving records from the server. Please try after some time.\n\n" + ex.Message);
            }
            return pref;
        }

        /// <summary>
        /// Builds SMTP Preferences from the XML returned by the server.
        /// </summary>
        /// <returns></returns>
        public SMTPPreference.Preference LoadPrefFromXml(string objString)
        {
            SMTPPreference.Preference pr = new SMTPPreference.Preference();
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(objString);
            // Both elements are searched anywhere in the document. If one is missing, its field
            // keeps the value it had when Preference was constructed.
            XmlElement statusString = (XmlElement)xDoc.SelectSingleNode("//status_String");
            if (statusString != null)
            {
                pr.status_String = statusString.InnerText;
            }
            XmlElement prefDS = (XmlElement)xDoc.SelectSingleNode("//prefDS");
            if (prefDS != null)
            {
                pr.prefDS = NetworkUtil.getDSFromXML(prefDS.OuterXml);
            }
            return pr;
        }

        /// <summary>
        /// Populates SMTP Preferences
        /// </summary>
        /// <returns></returns>
        public void PopulatePreferences(SMTPPreference.Preference pref)
        {
            if (pref == null)
                return;

            EmailPreference = pref;

            //populating the action-list
            BindingContext bcInputAction = new BindingContext();
            // A separate BindingContext gives the combo its own position in the Instruction view,
            // so selecting an item does not move any other binding on that view.
            this.lbAction.BindingContext = bcInputAction;

            // Display and value members name columns of the Instruction table. The list view shows
            // the INSTRUCTION text, and the table rows store the ID.
            lbAction.DataSource = EmailPreference.prefDS.Tables["Instruction"].DefaultView;

            lbAction.DisplayMember = "INSTRUCTION";
            lbAction.ValueMember = "ID";

            // Must run after the combo is bound, because PopulateListView reads the combo's
            // selected item.
            PopulateListView();
        }

        private void PopulateListView()
        {

            emailListView.Items.Clear();
            DataTable dt = EmailPreference.prefDS.Tables["Preference"];
            DataRowView drv = (DataRowView)lbAction.SelectedItem;

            string defaultAction = drv["instruction"].ToString();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];

                // Deleted rows are skipped so that list positions match the counting done in
                // GetPreferenceRow.
                if (dr.RowState == DataRowState.Deleted)
                    continue;

                ListViewItem lvi = new ListViewItem(dr["id"].ToString());

                lvi.SubItems.Add(dr["sendername"].ToString());
                lvi.SubItems.Add(dr["from_address"].ToString());
                lvi.SubItems.Add(dr["max_limit_per_day"].ToString());
                // ack_required is turned into text and parsed as a boolean, so only values that
                // read as True or False are accepted.
                lvi.SubItems.Add(bool.Parse(dr["ack_required"].ToString()) ? "Yes" : "No");

                // Looks up the instruction text by id and uses the first match as the display
                // value.
                DataRow[] instructionRecords = EmailPreference.prefDS.Tables["Instruction"].Select("id=" + dr["f_smtp_sms_instruction_id"].ToString());
                lvi.SubItems.Add(instructionRecords[0]["instruction"].ToString());
                emailListView.Items.Add(lvi);
            }
        }

        private void btnRemoveEmail_Click(object sender, System.EventArgs e)
        {
            // In edit mode this button is labelled Cancel, so a click only leaves edit mode
            // without removing anything.
            if (editMode)
            {
                //this is a "Cancel" operation
                SetEditMode(false);
                return;
            }


            if (emailListView.SelectedIndices.Count > 0)
            {
                if (MessageBox.Show(this, "Do you want to remove the selected SMTP preference from the list?", "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    string email = emailListView.SelectedItems[0].SubItems[2].Text;

                    emailListView.Items[emailListView.SelectedIndices[0]].Remove();

                    // Deletes every table row with the selected address. Single quotes are doubled
                    // so an address such as o'neil becomes the filter literal 'o''neil'.
                    DataRow[] emailDR = EmailPreference.prefDS.Tables["Preference"].Select("FROM_ADDRESS='" + email.Replace("'", "''") + "'");
                    for (int i = 0; i < emailDR.Length; i++)
                    {
                        DataRow dr = emailDR[i];
                        dr.Delete();
                    }
                    btnSave.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Checks whether an email address already exists in the register address list.
        /// </summary>
        private bool UniqueEmailAddress(string email)
        {
            // Compares against the address column of the list view rather than the table, so rows
            // already removed are not counted.
            for (int i = 0; i < emailListView.Items.Count; i++)
            {
                if (i != editRow) //skip the row being edited
                    if (emailListView.Items[i].SubItems[2].Text == email)
                        return false;
            }
            return true;
        }

        private DataRow GetPreferenceRow(int listIndex)
        {
            int n = -1;
            foreach (DataRow dr in EmailPreference.prefDS.Tables["Preference"].Rows)
            {
                // n counts only live rows. For example, if the table holds live, deleted, live
                // rows, list index 1 returns the third table row.
                if (dr.RowState != DataRowState.Deleted && ++n == listIndex)
                    return dr;
            }
            return null;
        }

        private void emailListView_DoubleClick(object sender, System.EventArgs e)
        {
            // Assumes a row is selected when the list is double-clicked. The selected row's values
            // are copied into the input fields for editing.
            tbSenderName.Text = this.emailListView.SelectedItems[0].SubItems[1].Text;
            tbEmailAddress.Text = this.emailListView.SelectedItems[0].SubItems[2].Text;
            tbDaysLimit.Text = this.emailListView.SelectedItems[0].SubItems[3].Text;
            this.cbAcknowledgement.Checked = ((this.emailListView.SelectedItems[0].SubItems[4].Text == "Yes") ? true : false);

            string action = this.emailListView.SelectedItems[0].SubItems[5].Text;

            // Selects the combo entry by matching its display text, because the list view stores
            // the instruction text and not its id.
            for (int i = 0; i < this.lbAction.Items.Count; i++)
            {
                DataRowView drv = (DataRowView)lbAction.Items[i];
                if (action == drv["instruction"].ToString())
                {
                    lbAction.SelectedIndex = i;
                    break;
                }
            }
            this.btnAddEmail.Text = "Update";
            this.btnRemoveEmail.Text = "Cancel";
            this.editMode = true;
            // Records the list index that the next Update click will overwrite.
            this.editRow = this.emailListView.SelectedIndices[0];
        }

        /// <summary>
        /// Sets edit mode for preferences while updating the list.
        /// </summary>
        private void SetEditMode(bool edit)
        {
            // Returns the control to Register mode, whatever value is passed, and clears the input
            // fields. The instruction combo keeps its current selection.
            this.btnAddEmail.Text = "Register";
            this.btnRemoveEmail.Text = "Remove";
            this.editMode = false;
            this.editRow = -1;
            this.tbSenderName.Text = "";
            this.tbEmailAddress.Text = "";
            this.tbDaysLimit.Text = "";
            this.cbAcknowledgement.Checked = false;
        }

        /// <summary>
        /// Event handler for the save button.
        /// Saves the preferences and closes the form.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Takes a shared lock named for this feature. If another user holds it, the form
            // closes without saving, and CheckDone is still set so no unsaved-changes prompt
            // follows.
            if (!LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance, "SmsViaEmail", App.Instance.mutex_SMS_via_Email_Key, false, "", 0))
            {
                App.Instance.UserError(this, "You will not be able to save SMS via Email Preferences as they are being edited by another user. Please try again later.");
                this.ParentForm.Close();
                CheckDone = true;
                return;
            }

            DoSave();
            CheckDone = true;
            this.ParentForm.Close();
        }

        private void DoSave()
        {
            // Changes are accepted before the DataSet is sent to SetPreference, so the DataSet no
            // longer reports changes after this point.
            EmailPreference.prefDS.AcceptChanges();
            try
            {
                SMTPPreference.Preference pref = null;

                string error = "";

                ArrayList tmParams = new ArrayList();
                tmParams.Add(App.Instance.User.UserName);
                tmParams.Add(App.Instance.User.Password);
                tmParams.Add(EmailPreference.prefDS);

                string tmResult = NetworkUtil.CallServiceEndPoint(tmParams, "SetPreference", RegistryManager.Instance.GetStringValue("baseURL", "https://sms-portal.example/", "") + "services/ServiceEndPoint.aspx");
                string objString = NetworkUtil.ProcessResult(tmResult, out error).ToString();
                if (error == "")
                {
                    pref = LoadPrefFromXml(objString);
                }
                else
                    throw new Exception(error);

                // Any status text other than "Success" is shown to the user as part of the failure
                // message.
                if (pref.status_String == "Success")
                {
                    MessageBox.Show("SMTP Preferences saved successfully to the server.");
                    btnSave.Enabled = false;
                }
                else
                {
                    MessageBox.Show("Could not save \"SMS via Email\" setting on e-txt Server.Some problems occcured while saving the preferences to the server.\n\n" + pref.status_String);
                }

                // Reloads from the server, stores the result in the application object, and
                // rebinds from that stored copy, so the list shows the server's state after the
                // save.
                pref = this.LoadSMTPPreferences();
                App.Instance.CreateEmailPreference(pref); //added preserve preferences in Session..
                this.PopulatePreferences(App.Instance.getEmailPreference().EmailPreference);

            }
            catch (Exception ex)
            {
                App.Instance.UserError(this, "Problems occured while saving/retreiving records from the server. Please try after some time.\n\n" + ex.Message);
            }
        }

        private void SMTPPref_Load(object sender, EventArgs e)
        {
            // The OK button starts disabled and is enabled only by a register, update or remove.
            btnSave.Enabled = false;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Runs before closing so the user can choose to send or discard any pending changes.
            CheckForUnsavedRecords();
            parentForm.Close();
        }

        /// <summary>
        /// If there are some unsaved changes then this method asks whether to save the 
        /// changes to the server. Upon yes, the unsaved changes are made.
        /// </summary>
        public void CheckForUnsavedRecords()
        {
            try
            {
                //check whether email pref has changes
                if (EmailPreference.prefDS.HasChanges())
                {
                    if (System.Windows.Forms.DialogResult.Yes == App.Instance.UserYesNo(this, "Some Email Preferences have not been saved to the server.\n Would you like to save them?"))
                        this.DoSave();
                    else
                        EmailPreference.prefDS.RejectChanges();
                }
                // This line is reached only if nothing above threw, so an exception leaves
                // CheckDone unchanged.
                CheckDone = true;
            }
            catch (Exception)
            {
            }
        }
    }
}
