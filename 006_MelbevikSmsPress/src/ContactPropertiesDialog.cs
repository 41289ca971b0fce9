/*
 * A modal form edits one ContactRecipient. The constructor blanks the designer's placeholder text
 * and titles the five custom-field labels from MergeFieldManager. The Load handler copies an
 * existing recipient's values into the text boxes, and the OK handler writes trimmed values back,
 * creating a recipient if none was set. A caller assigns ContactRecipient before showing the form
 * to edit a contact, or leaves it null to add one, and reads the property when the result is OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	public class ContactPropertiesDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage nameTabPage;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TabPage customFieldsTabPage;
		private System.Windows.Forms.Label customField1Label;
		private System.Windows.Forms.Label customField2Label;
		private System.Windows.Forms.Label customField3Label;
		private System.Windows.Forms.Label customField4Label;
		private System.Windows.Forms.Label customField5Label;
		private System.Windows.Forms.TextBox customField1TextBox;
		private System.Windows.Forms.TextBox customField2TextBox;
		private System.Windows.Forms.TextBox customField3TextBox;
		private System.Windows.Forms.TextBox customField4TextBox;
		private System.Windows.Forms.TextBox customField5TextBox;
		private System.Windows.Forms.TextBox firstNameTextBox;
		private System.Windows.Forms.TextBox lastNameTextBox;
		private System.Windows.Forms.TextBox nickNameTextBox;
		private System.Windows.Forms.TextBox msisdnTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;

		/// <summary>
		/// The recipient being edited. It is null when a contact is being added; Load only reads
		/// it, and okButton_Click creates it if it is still null and then fills it.
		/// </summary>
		private ContactRecipient contactRecipient;

		public ContactRecipient ContactRecipient
		{
			get { return this.contactRecipient; }
			set { this.contactRecipient = value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent fills the boxes with placeholder text such as "WWWWWWW" and a sample
		/// number, so the boxes are cleared here; without this, a new contact would show that text.
		/// </summary>
		public ContactPropertiesDialog()
		{
			InitializeComponent();

			this.firstNameTextBox.Text = "";
			this.lastNameTextBox.Text = "";
			this.nickNameTextBox.Text = "";
			this.msisdnTextBox.Text = "";

			// GetCustomField is zero-based while the controls are numbered from 1, so index 0
			// titles customField1Label; a name "Region" shows as "Region:".
			this.customField1Label.Text = MergeFieldManager.Instance.GetCustomField(0).Name + ":";
			this.customField2Label.Text = MergeFieldManager.Instance.GetCustomField(1).Name + ":";
			this.customField3Label.Text = MergeFieldManager.Instance.GetCustomField(2).Name + ":";
			this.customField4Label.Text = MergeFieldManager.Instance.GetCustomField(3).Name + ":";
			this.customField5Label.Text = MergeFieldManager.Instance.GetCustomField(4).Name + ":";
			
			this.customField1TextBox.Text = "";
			this.customField2TextBox.Text = "";
			this.customField3TextBox.Text = "";
			this.customField4TextBox.Text = "";
			this.customField5TextBox.Text = "";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region " Windows Forms Designer generated code "
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.nameTabPage = new System.Windows.Forms.TabPage();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.msisdnTextBox = new System.Windows.Forms.TextBox();
			this.nickNameTextBox = new System.Windows.Forms.TextBox();
			this.lastNameTextBox = new System.Windows.Forms.TextBox();
			this.firstNameTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.customFieldsTabPage = new System.Windows.Forms.TabPage();
			this.customField5TextBox = new System.Windows.Forms.TextBox();
			this.customField5Label = new System.Windows.Forms.Label();
			this.customField4TextBox = new System.Windows.Forms.TextBox();
			this.customField4Label = new System.Windows.Forms.Label();
			this.customField3TextBox = new System.Windows.Forms.TextBox();
			this.customField3Label = new System.Windows.Forms.Label();
			this.customField2TextBox = new System.Windows.Forms.TextBox();
			this.customField1TextBox = new System.Windows.Forms.TextBox();
			this.customField2Label = new System.Windows.Forms.Label();
			this.customField1Label = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.nameTabPage.SuspendLayout();
			this.customFieldsTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.nameTabPage,
																					  this.customFieldsTabPage});
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(392, 208);
			this.tabControl.TabIndex = 5;
			// 
			// nameTabPage
			// 
			this.nameTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.label7,
																					   this.label6,
																					   this.label5,
																					   this.msisdnTextBox,
																					   this.nickNameTextBox,
																					   this.lastNameTextBox,
																					   this.firstNameTextBox,
																					   this.label4,
																					   this.label3,
																					   this.label2,
																					   this.label1});
			this.nameTabPage.Location = new System.Drawing.Point(4, 22);
			this.nameTabPage.Name = "nameTabPage";
			this.nameTabPage.Size = new System.Drawing.Size(384, 182);
			this.nameTabPage.TabIndex = 0;
			this.nameTabPage.Text = "Name";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(368, 32);
			this.label7.TabIndex = 9;
			this.label7.Text = "Example: for the UK local number 07700900777, the leading \'0\' must be replaced by" +
				" \'44\' to give 447700900777";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(200, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 16);
			this.label6.TabIndex = 8;
			this.label6.Text = "(required)";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 40);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(304, 16);
			this.label5.TabIndex = 7;
			this.label5.Text = "Mobile numbers must be entered using international format.";
			// 
			// msisdnTextBox
			// 
			this.msisdnTextBox.Location = new System.Drawing.Point(96, 8);
			this.msisdnTextBox.MaxLength = 16;
			this.msisdnTextBox.Name = "msisdnTextBox";
			this.msisdnTextBox.TabIndex = 1;
			this.msisdnTextBox.Text = "447700900123";
			this.msisdnTextBox.Enter += new System.EventHandler(this.msisdnTextBox_Enter);
			// 
			// nickNameTextBox
			// 
			this.nickNameTextBox.Location = new System.Drawing.Point(96, 152);
			this.nickNameTextBox.MaxLength = 15;
			this.nickNameTextBox.Name = "nickNameTextBox";
			this.nickNameTextBox.TabIndex = 4;
			this.nickNameTextBox.Text = "textBox3";
			this.nickNameTextBox.Enter += new System.EventHandler(this.nickNameTextBox_Enter);
			// 
			// lastNameTextBox
			// 
			this.lastNameTextBox.Location = new System.Drawing.Point(272, 120);
			this.lastNameTextBox.MaxLength = 15;
			this.lastNameTextBox.Name = "lastNameTextBox";
			this.lastNameTextBox.TabIndex = 3;
			this.lastNameTextBox.Text = "textBox2";
			this.lastNameTextBox.Enter += new System.EventHandler(this.lastNameTextBox_Enter);
			// 
			// firstNameTextBox
			// 
			this.firstNameTextBox.Location = new System.Drawing.Point(96, 120);
			this.firstNameTextBox.MaxLength = 15;
			this.firstNameTextBox.Name = "firstNameTextBox";
			this.firstNameTextBox.TabIndex = 2;
			this.firstNameTextBox.Text = "WWWWWWW";
			this.firstNameTextBox.Enter += new System.EventHandler(this.firstNameTextBox_Enter);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 9);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 19);
			this.label4.TabIndex = 6;
			this.label4.Text = "&Mobile Number:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 153);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 19);
			this.label3.TabIndex = 5;
			this.label3.Text = "&Nickname:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 122);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 17);
			this.label2.TabIndex = 4;
			this.label2.Text = "&Last Name:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 122);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 17);
			this.label1.TabIndex = 3;
			this.label1.Text = "&First Name: ";
			// 
			// customFieldsTabPage
			// 
			this.customFieldsTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.customField5TextBox,
																							  this.customField5Label,
																							  this.customField4TextBox,
																							  this.customField4Label,
																							  this.customField3TextBox,
																							  this.customField3Label,
																							  this.customField2TextBox,
																							  this.customField1TextBox,
																							  this.customField2Label,
																							  this.customField1Label});
			this.customFieldsTabPage.Location = new System.Drawing.Point(4, 22);
			this.customFieldsTabPage.Name = "customFieldsTabPage";
			this.customFieldsTabPage.Size = new System.Drawing.Size(384, 182);
			this.customFieldsTabPage.TabIndex = 1;
			this.customFieldsTabPage.Text = "Custom Fields";
			// 
			// customField5TextBox
			// 
			this.customField5TextBox.Location = new System.Drawing.Point(152, 152);
			this.customField5TextBox.MaxLength = 15;
			this.customField5TextBox.Name = "customField5TextBox";
			this.customField5TextBox.Size = new System.Drawing.Size(224, 20);
			this.customField5TextBox.TabIndex = 10;
			this.customField5TextBox.Text = "textBox9";
			this.customField5TextBox.Enter += new System.EventHandler(this.customField5TextBox_Enter);
			// 
			// customField5Label
			// 
			this.customField5Label.Location = new System.Drawing.Point(8, 154);
			this.customField5Label.Name = "customField5Label";
			this.customField5Label.Size = new System.Drawing.Size(136, 16);
			this.customField5Label.TabIndex = 8;
			this.customField5Label.Text = "CustomField5:";
			// 
			// customField4TextBox
			// 
			this.customField4TextBox.Location = new System.Drawing.Point(152, 116);
			this.customField4TextBox.MaxLength = 15;
			this.customField4TextBox.Name = "customField4TextBox";
			this.customField4TextBox.Size = new System.Drawing.Size(224, 20);
			this.customField4TextBox.TabIndex = 9;
			this.customField4TextBox.Text = "textBox8";
			this.customField4TextBox.Enter += new System.EventHandler(this.customField4TextBox_Enter);
			// 
			// customField4Label
			// 
			this.customField4Label.Location = new System.Drawing.Point(8, 119);
			this.customField4Label.Name = "customField4Label";
			this.customField4Label.Size = new System.Drawing.Size(136, 15);
			this.customField4Label.TabIndex = 6;
			this.customField4Label.Text = "CustomField4:";
			// 
			// customField3TextBox
			// 
			this.customField3TextBox.Location = new System.Drawing.Point(152, 80);
			this.customField3TextBox.MaxLength = 15;
			this.customField3TextBox.Name = "customField3TextBox";
			this.customField3TextBox.Size = new System.Drawing.Size(224, 20);
			this.customField3TextBox.TabIndex = 8;
			this.customField3TextBox.Text = "textBox7";
			this.customField3TextBox.Enter += new System.EventHandler(this.customField3TextBox_Enter);
			// 
			// customField3Label
			// 
			this.customField3Label.Location = new System.Drawing.Point(8, 83);
			this.customField3Label.Name = "customField3Label";
			this.customField3Label.Size = new System.Drawing.Size(136, 15);
			this.customField3Label.TabIndex = 4;
			this.customField3Label.Text = "CustomField3:";
			// 
			// customField2TextBox
			// 
			this.customField2TextBox.Location = new System.Drawing.Point(152, 44);
			this.customField2TextBox.MaxLength = 15;
			this.customField2TextBox.Name = "customField2TextBox";
			this.customField2TextBox.Size = new System.Drawing.Size(224, 20);
			this.customField2TextBox.TabIndex = 7;
			this.customField2TextBox.Text = "textBox6";
			this.customField2TextBox.Enter += new System.EventHandler(this.customField2TextBox_Enter);
			// 
			// customField1TextBox
			// 
			this.customField1TextBox.Location = new System.Drawing.Point(152, 8);
			this.customField1TextBox.MaxLength = 15;
			this.customField1TextBox.Name = "customField1TextBox";
			this.customField1TextBox.Size = new System.Drawing.Size(224, 20);
			this.customField1TextBox.TabIndex = 6;
			this.customField1TextBox.Text = "textBox5";
			this.customField1TextBox.Enter += new System.EventHandler(this.customField1TextBox_Enter);
			// 
			// customField2Label
			// 
			this.customField2Label.Location = new System.Drawing.Point(8, 47);
			this.customField2Label.Name = "customField2Label";
			this.customField2Label.Size = new System.Drawing.Size(136, 15);
			this.customField2Label.TabIndex = 1;
			this.customField2Label.Text = "CustomField2:";
			// 
			// customField1Label
			// 
			this.customField1Label.Location = new System.Drawing.Point(8, 11);
			this.customField1Label.Name = "customField1Label";
			this.customField1Label.Size = new System.Drawing.Size(136, 15);
			this.customField1Label.TabIndex = 0;
			this.customField1Label.Text = "CustomField1:";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(240, 224);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 11;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(320, 224);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 12;
			this.cancelButton.Text = "Cancel";
			// 
			// ContactPropertiesDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(410, 255);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancelButton,
																		  this.okButton,
																		  this.tabControl});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContactPropertiesDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Group";
			this.Load += new System.EventHandler(this.ContactPropertiesDialog_Load);
			this.tabControl.ResumeLayout(false);
			this.nameTabPage.ResumeLayout(false);
			this.customFieldsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Load runs after the caller has set ContactRecipient and before the form is shown, so
		/// these values replace the constructor's blanks. With a null recipient the boxes stay
		/// empty.
		/// </summary>
		private void ContactPropertiesDialog_Load(object sender, System.EventArgs e)
		{
			if (ContactRecipient != null)
			{
				// Populate the dialog with the current contacts details.

				this.firstNameTextBox.Text = this.ContactRecipient.FirstName;
				this.lastNameTextBox.Text = this.ContactRecipient.LastName;
				this.nickNameTextBox.Text = this.ContactRecipient.NickName;			
				this.msisdnTextBox.Text = this.ContactRecipient.Msisdn.Text;

				this.customField1TextBox.Text = this.ContactRecipient.CustomField1;
				this.customField2TextBox.Text = this.ContactRecipient.CustomField2;
				this.customField3TextBox.Text = this.ContactRecipient.CustomField3;
				this.customField4TextBox.Text = this.ContactRecipient.CustomField4;
				this.customField5TextBox.Text = this.ContactRecipient.CustomField5;				
			}
		}

		/// <summary>
		/// The OK button has no DialogResult of its own, so the form stays open until this handler
		/// sets one. Cancel carries DialogResult.Cancel and is the form's CancelButton, so Escape
		/// closes the form without writing anything to the recipient.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (this.contactRecipient == null)
			{
				this.contactRecipient = new ContactRecipient();
			}

			try
			{
				// The number is parsed first, so if the Msisdn constructor throws, none of the
				// fields below are written and the catch shows its message. Input such as "
				// 447700900123 " is trimmed to "447700900123" before parsing, and the box's
				// MaxLength limits entry to 16 characters.
				this.ContactRecipient.Msisdn = new Msisdn(this.msisdnTextBox.Text.Trim());
				this.ContactRecipient.FirstName = this.firstNameTextBox.Text.Trim();
				this.ContactRecipient.LastName = this.lastNameTextBox.Text.Trim();
				this.ContactRecipient.NickName = this.nickNameTextBox.Text.Trim();
				
				this.ContactRecipient.CustomField1 = this.customField1TextBox.Text.Trim();
				this.ContactRecipient.CustomField2 = this.customField2TextBox.Text.Trim();
				this.ContactRecipient.CustomField3 = this.customField3TextBox.Text.Trim();
				this.ContactRecipient.CustomField4 = this.customField4TextBox.Text.Trim();
				this.ContactRecipient.CustomField5 = this.customField5TextBox.Text.Trim();
				
				// Setting DialogResult is what tells the caller of ShowDialog that OK succeeded;
				// the error path never reaches this line, so the form remains open for correction.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				// The exception's message is shown to the user, and the entered text stays in the
				// boxes.
				App.Instance.UserError(this, ex.Message);
			}
		}

		/// <summary>
		/// Selecting all the text on entry lets a user who tabs or clicks into a field type over
		/// its current value; each Enter handler below does the same for its own box.
		/// </summary>
		private void msisdnTextBox_Enter(object sender, System.EventArgs e)
		{
			this.msisdnTextBox.SelectAll();
		}

		private void firstNameTextBox_Enter(object sender, System.EventArgs e)
		{
			this.firstNameTextBox.SelectAll();			
		}

		private void lastNameTextBox_Enter(object sender, System.EventArgs e)
		{
			this.lastNameTextBox.SelectAll();			
		}

		private void nickNameTextBox_Enter(object sender, System.EventArgs e)
		{
			this.nickNameTextBox.SelectAll();			
		}

		private void customField1TextBox_Enter(object sender, System.EventArgs e)
		{
			this.customField1TextBox.SelectAll();			
		}

		private void customField2TextBox_Enter(object sender, System.EventArgs e)
		{
			this.customField2TextBox.SelectAll();			
		}

		private void customField3TextBox_Enter(object sender, System.EventArgs e)
		{
			this.customField3TextBox.SelectAll();			
		}

		private void customField4TextBox_Enter(object sender, System.EventArgs e)
		{
			this.customField4TextBox.SelectAll();			
		}

		private void customField5TextBox_Enter(object sender, System.EventArgs e)
		{
			this.customField5TextBox.SelectAll();			
		}
	}
}
