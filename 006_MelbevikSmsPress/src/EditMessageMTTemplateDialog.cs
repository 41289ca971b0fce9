/*
 * Shows one modal dialog for SMS message templates, in four layouts picked by EditMode before the
 * dialog is shown: Organise to browse, create, edit and delete templates; New and Edit to fill in
 * and save one template; and Use to pick a template read-only. The constructor reads sender-option
 * data from the database, and Load binds it, fills the sender list and sets up the controls for
 * the mode. Organise opens nested copies of this dialog in New or Edit mode and updates its own
 * template list when they return OK. Every text change sets Modified and refreshes the character
 * counters. OK saves through OnSave, and closing with unsaved changes asks the user to confirm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Melbevik.Core.Model;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for EditMessageMTTemplateDialog.
	/// </summary>
	public class EditMessageMTTemplateDialog : Form
	{
		/// <summary>
		/// EditMode drives the layout in Load, what OK does and whether closing asks for
		/// confirmation. None is the constructor default, and Load then leaves the designer layout
		/// unchanged.
		/// </summary>
		public enum EditModeType
		{
			None = 0,
			Organise,
			New,
			Edit,
			Use,
		}

		#region Public Properties

		public EditModeType EditMode
		{
			get
			{
				return editMode;
			}
			set
			{
				editMode = value;
			}
		}

		public MessageMTTemplate Template
		{
			get
			{
				return template;
			}
			set
			{
				template = value;
			}
		}

		/// <summary>
		/// Reads and writes fromTextBox, which the designer keeps hidden. OnSave takes the sender
		/// from fromcomboBox or MOTable rather than from this box.
		/// </summary>
		public string FromText
		{
			get
			{
				return fromTextBox.Text;
			}
			set
			{
				fromTextBox.Text = value;
			}
		}

		/// <summary>
		/// Used only by New mode, where Load passes it to SelectSenderOption to preselect a sender
		/// option; it must be set before ShowDialog.
		/// </summary>
		public string ResponseOption
		{
			get
			{
				return response_option;
			}
			set
			{
				response_option = value;
			}
		}

		public string ContentText
		{
			get
			{
				return contentTextBox.Text;
			}
			set
			{
				// The raw value is assigned, converted to storage form and then back to display
				// form, so the box always ends up in display form. The counters are then
				// recalculated, and the caret is moved to the start.
				contentTextBox.Text = value;
				contentTextBox.Text = MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToStorageRepresentation(contentTextBox);
				MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(contentTextBox);
				this.OnContentTextChanged();
				contentTextBox.SelectionStart = 0;
				contentTextBox.SelectionLength = 0;
			}
		}

		/// <summary>
		/// Set by every text change, including the ones made while the dialog is set up; Load and a
		/// successful save reset it, and Closing reads it.
		/// </summary>
		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		#endregion

		#region Private Fields
        /// <summary>
        /// Filled in by the caller through ResponseOption; Load reads it only in New mode.
        /// </summary>
        private string response_option = "";
        /// <summary>
        /// Once true, contentTextBox_KeyPress stops checking length. Load sets it from the
        /// preference, and the user sets it by answering Yes to the multi-part prompt.
        /// </summary>
        private bool AllowMultiPart = false;
        /// <summary>
        /// Filled once by GetMODetails in the constructor. Row 0's monumber column becomes the
        /// originator for the SHA and DED sender options.
        /// </summary>
        private DataTable MOTable = new DataTable();
        private From ObjFrom = new From();
        /// <summary>
        /// Holds the ValueMember of the sender option the user picked. OnSave and GetOriginator
        /// branch on it: "" and MOBILE use fromcomboBox, POOLED uses NoKeySenderName, and SHA and
        /// DED use MOTable.
        /// </summary>
        public string Sender_Option = "";

		private EditModeType editMode;
		/// <summary>
		/// Null means OnSave will create a new template. The Template setter,
		/// OnMessageMTTemplateSelected and OnSave all replace it.
		/// </summary>
		private MessageMTTemplate template;
		private bool modified;
		/// <summary>
		/// Set when Content.Validate rejects the text, so the next content change removes the
		/// highlighting before the user edits further.
		/// </summary>
		private bool illegalCharactersHighlighted;
        private DataTable TblSenderOption;

        private Button cancelButton;
		private Button okButton;
		private GroupBox groupBox1;
		private ComboBox templateNameComboBox;
		private TextBox templateNameTextBox;
		private Label label1;
		private TextBox fromTextBox;
		private Label fromLabel;
		private Button insertMergeFieldButton;
		private Panel panel1;
		private Label charsUsedLabel;
		private Panel panel2;
		private Label charsRemainingLabel;
		private ContentTextBox contentTextBox;
		private Label useTemplateLabel;
		private Label editTemplateLabel;
		private Label newTemplateLabel;
		private Button editButton;
		private Button deleteButton;
		private Button newButton;
		private Button closeButton;
		private Label organiseTemplatesLabel;
		private ComboBox cmbSenderOption;
        private Label label2;
        private Button fromButton;
        private ComboBox fromcomboBox;
        private Label lblFromMessage;
		private TimeTextbox txtValidityPeriod;
		private Label label5;
		private Label label4;
		/// <summary>
		/// Used as the originator text when Sender_Option is POOLED, both for validation and for
		/// the saved template.
		/// </summary>
		private string NoKeySenderName = "etxt";

		#endregion

		#region Constructor and Destructor

		public EditMessageMTTemplateDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			editMode = EditModeType.None;
			illegalCharactersHighlighted = false;

			// Clears the designer's placeholder texts. Clearing contentTextBox raises TextChanged
			// and sets Modified, which Load later resets.
			templateNameTextBox.Text="";
			fromTextBox.Text="";
			contentTextBox.Text="";
            // Must run before Load, because PopulateSenderOptions binds the table built here.
            // Every dialog instance, nested ones included, reads the database again here.
            this.PopulateSenderOptionTable();

		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( EditMessageMTTemplateDialog ) );
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtValidityPeriod = new Melbevik.SmsPress.TimeTextbox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbSenderOption = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fromButton = new System.Windows.Forms.Button();
            this.fromcomboBox = new System.Windows.Forms.ComboBox();
            this.lblFromMessage = new System.Windows.Forms.Label();
            this.newButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.fromTextBox = new System.Windows.Forms.TextBox();
            this.fromLabel = new System.Windows.Forms.Label();
            this.insertMergeFieldButton = new System.Windows.Forms.Button();
            this.contentTextBox = new Melbevik.SmsPress.ContentTextBox();
            this.templateNameTextBox = new System.Windows.Forms.TextBox();
            this.useTemplateLabel = new System.Windows.Forms.Label();
            this.organiseTemplatesLabel = new System.Windows.Forms.Label();
            this.newTemplateLabel = new System.Windows.Forms.Label();
            this.editTemplateLabel = new System.Windows.Forms.Label();
            this.templateNameComboBox = new System.Windows.Forms.ComboBox();
            this.charsUsedLabel = new System.Windows.Forms.Label();
            this.charsRemainingLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.closeButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(488, 520);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(400, 520);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtValidityPeriod);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbSenderOption);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.fromButton);
            this.groupBox1.Controls.Add(this.fromcomboBox);
            this.groupBox1.Controls.Add(this.lblFromMessage);
            this.groupBox1.Controls.Add(this.newButton);
            this.groupBox1.Controls.Add(this.deleteButton);
            this.groupBox1.Controls.Add(this.editButton);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.fromTextBox);
            this.groupBox1.Controls.Add(this.fromLabel);
            this.groupBox1.Controls.Add(this.insertMergeFieldButton);
            this.groupBox1.Controls.Add(this.contentTextBox);
            this.groupBox1.Controls.Add(this.templateNameTextBox);
            this.groupBox1.Controls.Add(this.useTemplateLabel);
            this.groupBox1.Controls.Add(this.organiseTemplatesLabel);
            this.groupBox1.Controls.Add(this.newTemplateLabel);
            this.groupBox1.Controls.Add(this.editTemplateLabel);
            this.groupBox1.Controls.Add(this.templateNameComboBox);
            this.groupBox1.Controls.Add(this.charsUsedLabel);
            this.groupBox1.Controls.Add(this.charsRemainingLabel);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(560, 504);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Message Template";
            // 
            // txtValidityPeriod
            // 
            this.txtValidityPeriod.Location = new System.Drawing.Point(321, 116);
            this.txtValidityPeriod.Name = "txtValidityPeriod";
            this.txtValidityPeriod.Size = new System.Drawing.Size(55, 20);
            this.txtValidityPeriod.TabIndex = 127;
            this.txtValidityPeriod.Text = "24:00";
            this.txtValidityPeriod.ValidityPeriod = 1440;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(379, 118);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 16);
            this.label5.TabIndex = 126;
            this.label5.Text = "(HH:MM)";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(270, 119);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 14);
            this.label4.TabIndex = 125;
            this.label4.Text = "Valid For:";
            // 
            // cmbSenderOption
            // 
            this.cmbSenderOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSenderOption.Location = new System.Drawing.Point(117, 86);
            this.cmbSenderOption.Name = "cmbSenderOption";
            this.cmbSenderOption.Size = new System.Drawing.Size(434, 21);
            this.cmbSenderOption.TabIndex = 123;
            this.cmbSenderOption.SelectedIndexChanged += new System.EventHandler(this.cmbSenderOption_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 15);
            this.label2.TabIndex = 122;
            this.label2.Text = "Response Options :";
            // 
            // fromButton
            // 
            this.fromButton.Location = new System.Drawing.Point(40, 116);
            this.fromButton.Name = "fromButton";
            this.fromButton.Size = new System.Drawing.Size(54, 21);
            this.fromButton.TabIndex = 121;
            this.fromButton.Text = "F&rom..";
            this.fromButton.Click += new System.EventHandler(this.fromButton_Click);
            // 
            // fromcomboBox
            // 
            this.fromcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fromcomboBox.Location = new System.Drawing.Point(118, 116);
            this.fromcomboBox.Name = "fromcomboBox";
            this.fromcomboBox.Size = new System.Drawing.Size(121, 21);
            this.fromcomboBox.TabIndex = 120;
            // 
            // lblFromMessage
            // 
            this.lblFromMessage.Location = new System.Drawing.Point(46, 117);
            this.lblFromMessage.Name = "lblFromMessage";
            this.lblFromMessage.Size = new System.Drawing.Size(222, 21);
            this.lblFromMessage.TabIndex = 124;
            this.lblFromMessage.Visible = false;
            // 
            // newButton
            // 
            this.newButton.Location = new System.Drawing.Point(504, 53);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(49, 23);
            this.newButton.TabIndex = 5;
            this.newButton.Text = "&New...";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Location = new System.Drawing.Point(392, 53);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(49, 23);
            this.deleteButton.TabIndex = 4;
            this.deleteButton.Text = "&Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // editButton
            // 
            this.editButton.Location = new System.Drawing.Point(336, 53);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(49, 23);
            this.editButton.TabIndex = 3;
            this.editButton.Text = "&Edit...";
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Template Name:";
            // 
            // fromTextBox
            // 
            this.fromTextBox.Location = new System.Drawing.Point(524, 16);
            this.fromTextBox.MaxLength = 16;
            this.fromTextBox.Name = "fromTextBox";
            this.fromTextBox.Size = new System.Drawing.Size(16, 20);
            this.fromTextBox.TabIndex = 7;
            this.fromTextBox.Text = "WWWWWWWWWWWWWWWW";
            this.fromTextBox.Visible = false;
            this.fromTextBox.TextChanged += new System.EventHandler(this.fromTextBox_TextChanged);
            this.fromTextBox.Enter += new System.EventHandler(this.fromTextBox_Enter);
            // 
            // fromLabel
            // 
            this.fromLabel.Location = new System.Drawing.Point(488, 24);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(25, 16);
            this.fromLabel.TabIndex = 6;
            this.fromLabel.Text = "&From:";
            this.fromLabel.Visible = false;
            // 
            // insertMergeFieldButton
            // 
            this.insertMergeFieldButton.Location = new System.Drawing.Point(431, 116);
            this.insertMergeFieldButton.Name = "insertMergeFieldButton";
            this.insertMergeFieldButton.Size = new System.Drawing.Size(120, 24);
            this.insertMergeFieldButton.TabIndex = 8;
            this.insertMergeFieldButton.Text = "Insert &Merge Field...";
            this.insertMergeFieldButton.Click += new System.EventHandler(this.insertMergeFieldButton_Click);
            // 
            // contentTextBox
            // 
            this.contentTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentTextBox.Location = new System.Drawing.Point(7, 149);
            this.contentTextBox.MaxLength = 2500;
            this.contentTextBox.Name = "contentTextBox";
            this.contentTextBox.Size = new System.Drawing.Size(545, 309);
            this.contentTextBox.TabIndex = 9;
            this.contentTextBox.Text = "richTextBox1";
            this.contentTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.contentTextBox_KeyPress);
            this.contentTextBox.TextChanged += new System.EventHandler(this.contentTextBox_TextChanged);
            this.contentTextBox.Protected += new System.EventHandler(this.contentTextBox_Protected);
            // 
            // templateNameTextBox
            // 
            this.templateNameTextBox.Location = new System.Drawing.Point(119, 54);
            this.templateNameTextBox.MaxLength = 15;
            this.templateNameTextBox.Name = "templateNameTextBox";
            this.templateNameTextBox.Size = new System.Drawing.Size(192, 20);
            this.templateNameTextBox.TabIndex = 2;
            this.templateNameTextBox.Text = "WWWWWWWWWWWWWWWW";
            this.templateNameTextBox.TextChanged += new System.EventHandler(this.templateNameTextBox_TextChanged);
            this.templateNameTextBox.Enter += new System.EventHandler(this.templateNameTextBox_Enter);
            // 
            // useTemplateLabel
            // 
            this.useTemplateLabel.Location = new System.Drawing.Point(16, 24);
            this.useTemplateLabel.Name = "useTemplateLabel";
            this.useTemplateLabel.Size = new System.Drawing.Size(384, 16);
            this.useTemplateLabel.TabIndex = 116;
            this.useTemplateLabel.Text = "Select the template you wish to use to use for your message, then click OK.";
            // 
            // organiseTemplatesLabel
            // 
            this.organiseTemplatesLabel.Location = new System.Drawing.Point(16, 24);
            this.organiseTemplatesLabel.Name = "organiseTemplatesLabel";
            this.organiseTemplatesLabel.Size = new System.Drawing.Size(512, 16);
            this.organiseTemplatesLabel.TabIndex = 119;
            this.organiseTemplatesLabel.Text = "Choose a message template to work with from the list below, or click New to creat" +
                "e a new template.";
            // 
            // newTemplateLabel
            // 
            this.newTemplateLabel.Location = new System.Drawing.Point(16, 24);
            this.newTemplateLabel.Name = "newTemplateLabel";
            this.newTemplateLabel.Size = new System.Drawing.Size(483, 16);
            this.newTemplateLabel.TabIndex = 118;
            this.newTemplateLabel.Text = "Create your new message template using the boxes below, then click OK to save the" +
                " template.";
            // 
            // editTemplateLabel
            // 
            this.editTemplateLabel.Location = new System.Drawing.Point(16, 24);
            this.editTemplateLabel.Name = "editTemplateLabel";
            this.editTemplateLabel.Size = new System.Drawing.Size(453, 16);
            this.editTemplateLabel.TabIndex = 117;
            this.editTemplateLabel.Text = "Use the boxes below to edit the message template, then click OK to save your chan" +
                "ges.";
            // 
            // templateNameComboBox
            // 
            this.templateNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateNameComboBox.Location = new System.Drawing.Point(120, 54);
            this.templateNameComboBox.Name = "templateNameComboBox";
            this.templateNameComboBox.Size = new System.Drawing.Size(208, 21);
            this.templateNameComboBox.Sorted = true;
            this.templateNameComboBox.TabIndex = 2;
            this.templateNameComboBox.SelectedIndexChanged += new System.EventHandler(this.templateNameComboBox_SelectedIndexChanged);
            // 
            // charsUsedLabel
            // 
            this.charsUsedLabel.Location = new System.Drawing.Point(16, 471);
            this.charsUsedLabel.Name = "charsUsedLabel";
            this.charsUsedLabel.Size = new System.Drawing.Size(256, 16);
            this.charsUsedLabel.TabIndex = 1;
            this.charsUsedLabel.Text = "charsUsedLabel";
            // 
            // charsRemainingLabel
            // 
            this.charsRemainingLabel.Location = new System.Drawing.Point(293, 468);
            this.charsRemainingLabel.Name = "charsRemainingLabel";
            this.charsRemainingLabel.Size = new System.Drawing.Size(256, 16);
            this.charsRemainingLabel.TabIndex = 1;
            this.charsRemainingLabel.Text = "charsRemainingLabel";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Location = new System.Drawing.Point(291, 464);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(264, 24);
            this.panel2.TabIndex = 108;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(8, 464);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(264, 24);
            this.panel1.TabIndex = 109;
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(488, 520);
            this.closeButton.Name = "closeButton";
            this.closeButton.TabIndex = 12;
            this.closeButton.Text = "C&lose";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // EditMessageMTTemplateDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(575, 551);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditMessageMTTemplateDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Message Template";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.EditMessageMTTemplateDialog_Closing);
            this.Load += new System.EventHandler(this.EditMessageMTTemplateDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region DB and cache access methods

		/// <summary>
		/// Rebuilds the Organise/Use list from every stored template. Each entry shows the name and
		/// carries the ID as its data text, which the selection, edit and delete code parse back
		/// with int.Parse. The sorted combo orders the entries by name, and
		/// CheckTemplateCountAndUpdateControls then selects the first one.
		/// </summary>
		private void LoadTemplatesForSelection()
		{
			this.templateNameComboBox.Items.Clear();
			ArrayList templateList = MessageMTTemplate.LoadAllForSelection();

			if(templateList.Count > 0)
			{
				// BeginUpdate and EndUpdate stop the combo from redrawing after every Add.
				templateNameComboBox.BeginUpdate();
				foreach(MessageMTTemplate template in templateList)
				{
					ComboBoxObject cbo = new ComboBoxObject(template.Name, template.ID.ToString());
					templateNameComboBox.Items.Add(cbo);
				}
				templateNameComboBox.EndUpdate();
			}
			this.CheckTemplateCountAndUpdateControls();
		}

		#endregion

		#region Control Changed and other UI methods

		/// <summary>
		/// Runs after every load, delete or add to keep the buttons in step with the list. Only
		/// controls that the current mode made visible are enabled or disabled, so hidden buttons
		/// stay as they were. An empty list also blanks the text boxes and hides the counters.
		/// </summary>
		private void CheckTemplateCountAndUpdateControls()
		{
			if (this.templateNameComboBox.Items.Count > 0)
			{
				// If nothing has been selected, select the first item in the list
				if (this.templateNameComboBox.SelectedIndex == -1)
				{
					// Setting SelectedIndex raises SelectedIndexChanged, which loads that template
					// into the read-only fields.
					this.templateNameComboBox.SelectedIndex = 0;
				}

				if(this.templateNameComboBox.Visible)			templateNameComboBox.Enabled = true;
				if(this.editButton.Visible)						editButton.Enabled = true;
				if(this.deleteButton.Visible)					deleteButton.Enabled = true;
				charsUsedLabel.Visible = true;
				charsRemainingLabel.Visible = true;
			}
			else
			{
				if(this.templateNameComboBox.Visible)			templateNameComboBox.Enabled = false;
				if(this.editButton.Visible)						editButton.Enabled = false;
				if(this.deleteButton.Visible)					deleteButton.Enabled = false;
				fromTextBox.Text = "";
				contentTextBox.Text = "";
				charsUsedLabel.Visible = false;
				charsRemainingLabel.Visible = false;
			}
		}

		/// <summary>
		/// Shown counts come from MergeFieldManager's width of the text, not its raw length. For
		/// example, with SmsMaxLength 160 and a width of 170, the remaining count is -10. The label
		/// then shows either the message count from CalcNumSegments, if long messages are allowed,
		/// or a warning.
		/// </summary>
		private void OnContentTextChanged()
		{
			Modified = true;
			int count = MergeFieldManager.Instance.GetMergeFieldWidth(contentTextBox.Text);
			int charsRemaining = App.Instance.SmsMaxLength - count;

			StringBuilder charsUsedText = new StringBuilder();
			charsUsedText.Append("Characters Used: ");
			charsUsedText.Append(count.ToString());

			StringBuilder charsRemainingText = new StringBuilder();
			if (charsRemaining >= 0)
			{
				charsRemainingText.Append("Characters Remaining: ");
				charsRemainingText.Append(charsRemaining.ToString());
			}
			else
			{
                 if (App.Pref.Allow_Message_Greater_160_Charecter)
                {    
                    // 152 and SmsMaxLength are passed through to CalcNumSegments unchanged; OnSave
                    // uses the same arguments, so both places report the same count.
                    charsRemainingText.Append("Message Count : " + App.Instance.CalcNumSegments(this.contentTextBox.Text, 152, (short)App.Instance.SmsMaxLength));
                }
                else
                {
				charsRemainingText.Append("WARNING: character count cannot exceed ");
                charsRemainingText.Append(App.Instance.SmsMaxLength.ToString());
                }
			}

			charsUsedLabel.Text = charsUsedText.ToString();
			charsRemainingLabel.Text = charsRemainingText.ToString();

			// Has the user fixed the error?
			if (illegalCharactersHighlighted)
			{
				Content.HighlightIllegalCharacters(this.contentTextBox, false);
				illegalCharactersHighlighted = false;
			}
		}

		private void OnTemplateNameTextChanged()
		{
			Modified = true;
		}

		private void OnFromTextChanged()
		{
			Modified = true;
		}

		/// <summary>
		/// The merge field is inserted only when the selection dialog returns OK; a cancel leaves
		/// the content unchanged.
		/// </summary>
		private void OnInsertMergeField()
		{
			SelectMergeFieldDialog selectMergeFieldDialog = new SelectMergeFieldDialog();
			DialogResult result = selectMergeFieldDialog.ShowDialog(this);

			if (result == DialogResult.OK)
			{
				MergeField mergeField = selectMergeFieldDialog.SelectedMergeField;
				MergeFieldManager.Instance.InsertMergeFieldIntoRichTextBox(contentTextBox, mergeField);
			}
		}

		/// <summary>
		/// Runs in this order: originator validation for the chosen sender option, a multi-part
		/// confirmation, content validation, then Save. Returns true only when Save reports 1,
		/// which also clears Modified so that closing does not ask again. Any exception is shown to
		/// the user and returns false, leaving the dialog open.
		/// </summary>
		private bool OnSave()
		{
			bool isSaved = false;
			bool allowMultiSegmentMessages = App.Pref.Allow_Message_Greater_160_Charecter;
            try
            {
                if (Sender_Option == "" || Sender_Option == "MOBILE")
                {
                    Originator.Validate(fromcomboBox.Text);
                }
                else
                {
                    if (Sender_Option == "POOLED")
                    {
                        Originator.Validate(NoKeySenderName);
                    }
                    if (Sender_Option == "SHA" || Sender_Option == "DED")
                    {
                        Originator.Validate(MOTable.Rows[0]["monumber"].ToString());
                    }
                }

                // The confirmation runs only when the preference forbids long messages. If the
                // user says No, the save stops; Yes lets Content.Validate accept several parts.
                if (!App.Pref.Allow_Message_Greater_160_Charecter)
                {
                    int msg_count = App.Instance.CalcNumSegments(this.contentTextBox.Text, 152, (short)App.Instance.SmsMaxLength);
                    if (msg_count > 1)
                    {
                        StringBuilder response = new StringBuilder();
                        response.Append("This message will be sent as a multi-part message as " + msg_count + ". Your account will be charged with " + msg_count + " message credits. Are you sure you want to send multipart message?");
                        if (App.Instance.UserYesNo(this, response.ToString()) == DialogResult.No)
                            return false;
                        else
                            allowMultiSegmentMessages = true;
                    }
                }

                Content.Validate(this.contentTextBox, allowMultiSegmentMessages);

                // In Edit mode the loaded template is updated in place. In New mode a fresh one is
                // created, and its ID is read back by OnNew after Save.
                if (this.template == null)
                {// This is a new template
                    this.template = new MessageMTTemplate();
                }

                this.template.Name = this.templateNameTextBox.Text;
                this.template.Originator = GetOriginator();
                this.template.SenderOption = Sender_Option;
                string content = MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToStorageRepresentation(this.contentTextBox);
                this.template.Content = new Content(content);
                // The validity period is stored in minutes; the designer pairs the text 24:00 with
                // a ValidityPeriod of 1440.
                this.template.ValidityPeriod = CommonMessageFunc.GetTimeInMinutes(txtValidityPeriod.Text);
                
                int saveResult = this.template.Save();
                // Save results: 1 is success, -1 means a duplicate name and -2 means a save
                // failure. Any other value shows nothing and returns false.
                if (saveResult == 1)
                {
                    this.Modified = false;
                    isSaved = true;
                }
                else if (saveResult == -1)
                {
                    App.Instance.UserError(this, "Template with same name already exists. Please enter a unique template name.");
                }
                else if (saveResult == -2)
                {
                    App.Instance.UserError(this, "Could not save template. Please try again later.");
                }
            }
            catch (ContentInvalidException ex)
            {
                App.Instance.UserError(this, ex.Message);
                // Marks the highlight for removal on the next content change, then returns focus
                // to the dialog.
                illegalCharactersHighlighted = true;
                this.Select();
            }
            catch (Exception ex)
            {
                App.Instance.UserError(this, ex.Message);
            }

			return isSaved;
		}

        /// <summary>
        /// Follows the same branches as the validation in OnSave, so the saved originator is the
        /// one that was validated. A Sender_Option outside the listed values returns null.
        /// </summary>
        private Originator GetOriginator()
        {
            Originator oOriginator = null;
            if (Sender_Option == "" || Sender_Option == "MOBILE")
            {
                oOriginator = new Originator(fromcomboBox.Text);
            }
            else
            {
                if (Sender_Option == "POOLED")
                {
                    oOriginator = new Originator(NoKeySenderName);
                }
                if (Sender_Option == "SHA" || Sender_Option == "DED")
                {
                    oOriginator = new Originator(MOTable.Rows[0]["monumber"].ToString());
                }
            }
            return oOriginator;
        }

		/// <summary>
		/// Loads the chosen template by its ID into the read-only controls in Organise and Use
		/// modes. The sender option is selected first, because changing it refills fromcomboBox;
		/// only after that can SelectFromItem find the stored originator.
		/// </summary>
		private void OnMessageMTTemplateSelected()
		{
			int id = int.Parse(ComboBoxUtils.Instance.GetSelectedObjectDataText(this.templateNameComboBox));
			this.template = MessageMTTemplate.LoadByID(id);
			if (this.template != null)
			{
                SelectSenderOption(template.SenderOption);
                SelectFromItem(template.Originator.Text);
				this.contentTextBox.Text = this.template.Content.Text;
				MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(this.contentTextBox);
				
				CommonMessageFunc.SetValidityPeriod(txtValidityPeriod,template.ValidityPeriod);
			}
		}
 
		#endregion

		#region Event handler methods

		/// <summary>
		/// Edits the selected template in a nested dialog in Edit mode. On OK, the list entry is
		/// brought in line with the saved name; the template itself was already saved by the nested
		/// dialog's OnSave.
		/// </summary>
		private void OnEdit()
		{
			if (this.templateNameComboBox.SelectedIndex != -1)
			{
				int id = int.Parse(ComboBoxUtils.Instance.GetSelectedObjectDataText(this.templateNameComboBox));
				MessageMTTemplate template = MessageMTTemplate.LoadByID(id);
				if (template != null)
				{
					EditMessageMTTemplateDialog dialog = new EditMessageMTTemplateDialog();
					dialog.EditMode = EditMessageMTTemplateDialog.EditModeType.Edit;
					dialog.Template = template;

					DialogResult result = dialog.ShowDialog(this);
					if (result == DialogResult.OK)
					{				
					ComboBoxObject cbo = (ComboBoxObject)this.templateNameComboBox.SelectedItem;
					if (cbo.DisplayText != dialog.Template.Name)
					{
						cbo.DisplayText = dialog.Template.Name;
					}

					//using Remove and Add here to make sure that the list sort order is maintained
					this.templateNameComboBox.Items.Remove(cbo);
					this.templateNameComboBox.Items.Add(cbo);
					this.templateNameComboBox.SelectedItem = cbo;
					}
				}
			}
		}

		/// <summary>
		/// Asks for confirmation, reloads the template by ID and deletes it, then removes its
		/// entry. CheckTemplateCountAndUpdateControls then selects the first remaining template, or
		/// blanks the fields if none are left.
		/// </summary>
		private void OnDelete()
		{
			if (this.templateNameComboBox.SelectedIndex != -1)
			{
				DialogResult userYesNo = App.Instance.UserYesNo(this, "Are you sure you want to permanently delete this message template?");
				if (userYesNo == DialogResult.Yes)
				{	
					int id = int.Parse(ComboBoxUtils.Instance.GetSelectedObjectDataText(this.templateNameComboBox));
					MessageMTTemplate template = MessageMTTemplate.LoadByID(id);
					if (template != null)
					{
						template.Delete();
						this.templateNameComboBox.Items.Remove(this.templateNameComboBox.SelectedItem);
						CheckTemplateCountAndUpdateControls();
					}
				}
			}
		}

		/// <summary>
		/// Creates a template in a nested dialog in New mode. Setting ContentText to empty there
		/// also initialises its counters. On OK, the saved template's name and ID are added to the
		/// list and selected, which loads it into the read-only fields.
		/// </summary>
		private void OnNew()
		{
			EditMessageMTTemplateDialog dialog = new EditMessageMTTemplateDialog();
			dialog.EditMode = EditMessageMTTemplateDialog.EditModeType.New;
			dialog.FromText = "";
			dialog.ContentText = "";

			DialogResult result = dialog.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				MessageMTTemplate template = dialog.Template;
				ComboBoxObject cbo = new ComboBoxObject(template.Name, template.ID.ToString());
				this.templateNameComboBox.Items.Add(cbo);
				this.templateNameComboBox.SelectedItem = cbo;
				CheckTemplateCountAndUpdateControls();
			}
		}

		#endregion

		#region GUI event handler methods

		/// <summary>
		/// Binding the sender options and filling the from list must come before the mode switch,
		/// because the Select calls below search those lists.
		/// </summary>
		private void EditMessageMTTemplateDialog_Load(object sender, EventArgs e)
		{
            this.PopulateSenderOptions();
            this.PopulateFromList();
			switch(editMode)
			{
				case EditModeType.Organise:
					this.Text = "Organise Message Templates";
					organiseTemplatesLabel.Visible = true;
					newTemplateLabel.Visible = false;
					editTemplateLabel.Visible = false;
					useTemplateLabel.Visible = false;
					templateNameTextBox.Visible = false;
					templateNameComboBox.Visible = true;
					editButton.Visible = true;
					newButton.Visible = true;
					deleteButton.Visible = true;
					insertMergeFieldButton.Visible = false;
					fromTextBox.Enabled = false;
					contentTextBox.Enabled = false;
                    cmbSenderOption.Enabled = false;
                    fromcomboBox.Enabled = false;
                    fromButton.Enabled = false;
					txtValidityPeriod.Enabled = false;
					CommonMessageFunc.SetValidityPeriod(txtValidityPeriod,0);
                    okButton.Visible = false;
                    cancelButton.Visible = false;
					closeButton.Visible = true;
					this.AcceptButton = this.closeButton;
					LoadTemplatesForSelection();
					break;
				case EditModeType.New:
					this.Text = "New Message Template";
					organiseTemplatesLabel.Visible = false;
					newTemplateLabel.Visible = true;
					editTemplateLabel.Visible = false;
					useTemplateLabel.Visible = false;
					templateNameTextBox.Visible = true;
					templateNameComboBox.Visible = false;
					editButton.Visible = false;
					newButton.Visible = false;
					deleteButton.Visible = false;
					insertMergeFieldButton.Visible = true;
					fromTextBox.Enabled = true;
					contentTextBox.Enabled = true;
                    // SelectSenderOption refills fromcomboBox through its change handler, so
                    // SelectFromItem has to come after it.
                    SelectSenderOption(ResponseOption);
                    SelectFromItem(fromTextBox.Text);
                    okButton.Visible = true;
                    cancelButton.Visible = true;
					closeButton.Visible = false;
					txtValidityPeriod.Enabled = true;
					CommonMessageFunc.SetValidityPeriod(txtValidityPeriod,0);
                    if (App.Pref.Allow_Message_Greater_160_Charecter)
                    {
                        AllowMultiPart = true;
                    }
					break;
				case EditModeType.Edit:
					this.Text = "Edit Message Template";
					organiseTemplatesLabel.Visible = false;
					newTemplateLabel.Visible = false;
					editTemplateLabel.Visible = true;
					useTemplateLabel.Visible = false;
					templateNameTextBox.Visible = true;
					templateNameComboBox.Visible = false;
					editButton.Visible = false;
					newButton.Visible = false;
					deleteButton.Visible = false;
					insertMergeFieldButton.Visible = true;
					fromTextBox.Enabled = true;
					contentTextBox.Enabled = true;
                    okButton.Visible = true;
                    cancelButton.Visible = true;
					closeButton.Visible = false;
                    templateNameTextBox.Text = this.template.Name;
                    SelectSenderOption(this.template.SenderOption);
                    SelectFromItem(this.template.Originator.Text);
					contentTextBox.Text = this.template.Content.Text;
					MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(this.contentTextBox);
					txtValidityPeriod.Enabled = true;
					CommonMessageFunc.SetValidityPeriod(txtValidityPeriod,template.ValidityPeriod);
                    if (App.Pref.Allow_Message_Greater_160_Charecter)
                    {
                        AllowMultiPart = true;
                    }
					// Refreshes the counters for the loaded text, since the assignments above run
					// before the dialog's layout is final.
					OnContentTextChanged();
					break;
				case EditModeType.Use:
					this.Text = "Use Message Template";
					organiseTemplatesLabel.Visible = false;
					newTemplateLabel.Visible = false;
					editTemplateLabel.Visible = false;
					useTemplateLabel.Visible = true;
					templateNameTextBox.Visible = false;
					templateNameComboBox.Visible = true;
					editButton.Visible = false;
					newButton.Visible = false;
					deleteButton.Visible = false;
					insertMergeFieldButton.Visible = false;
					fromTextBox.Enabled = false;
					contentTextBox.Enabled = false;
                    cmbSenderOption.Enabled = false;
                    fromcomboBox.Enabled = false;
                    fromButton.Enabled = false;
					txtValidityPeriod.Enabled = false;					
					CommonMessageFunc.SetValidityPeriod(txtValidityPeriod,0);
                    okButton.Visible = true;
                    cancelButton.Visible = true;
					closeButton.Visible = false;
					this.AcceptButton = this.okButton;
					LoadTemplatesForSelection();
					break;
			}
			// Clears the Modified flag set by the text assignments during setup, so closing an
			// untouched dialog does not ask for confirmation.
			Modified = false;
		}

		private void insertMergeFieldButton_Click(object sender, EventArgs e)
		{
			this.OnInsertMergeField();
		}

		private void contentTextBox_TextChanged(object sender, EventArgs e)
		{
			this.OnContentTextChanged();
		}

		private void templateNameTextBox_TextChanged(object sender, EventArgs e)
		{
			this.OnTemplateNameTextChanged();
		}

		private void fromTextBox_TextChanged(object sender, EventArgs e)
		{
			this.OnFromTextChanged();
		}

		/// <summary>
		/// A RichTextBox raises Protected when the user tries to change protected text. This
		/// handler passes that to MergeFieldManager, which deletes the merge field as a whole.
		/// </summary>
		private void contentTextBox_Protected(object sender, EventArgs e)
		{
			MergeFieldManager.Instance.DeleteMergeFieldFromRichTextBox(this.contentTextBox);
		}

		/// <summary>
		/// New and Edit close only after a successful save; Use closes only after the user
		/// confirms. In Organise mode the OK button is hidden.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			bool saved = false;
			switch(editMode)
			{
				case EditModeType.New:
				case EditModeType.Edit:
					saved = OnSave();
					break;
				case EditModeType.Use:
					DialogResult result = App.Instance.UserYesNo(this, "Are you sure you want to use this template for your message?");
					saved = result == DialogResult.Yes;
					break;
			}

			if (saved)
			{
				this.DialogResult = DialogResult.OK;																										 
				this.Close();
			}
		}

		/// <summary>
		/// Catches every way of closing, including Cancel, whose DialogResult is Cancel. After a
		/// successful save Modified is false, so no prompt appears. Answering No sets e.Cancel and
		/// keeps the dialog open.
		/// </summary>
		private void EditMessageMTTemplateDialog_Closing(object sender, CancelEventArgs e)
		{
			switch(editMode)
			{
				case EditModeType.New:
				case EditModeType.Edit:
					if (Modified)
					{
						DialogResult result = App.Instance.UserYesNo(this, "Are you sure you want to leave without saving changes?");
						if (result == DialogResult.No)

						{
							e.Cancel = true;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Also raised whenever code sets SelectedIndex or SelectedItem, so every list update
		/// reloads the shown template.
		/// </summary>
		private void templateNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Mono also raises this when the selected entry is removed (OnEdit, OnDelete).
			if (this.templateNameComboBox.SelectedIndex != -1)
				this.OnMessageMTTemplateSelected();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void editButton_Click(object sender, EventArgs e)
		{
			this.OnEdit();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			this.OnDelete();
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			this.OnNew();
		}

		/// <summary>
		/// The DEL character and characters equal to Keys.Back are never checked. For other keys, once the
		/// width reaches SmsMaxLength the user is asked once. No swallows the key; Yes sets
		/// AllowMultiPart, which stops further prompts.
		/// </summary>
		private void contentTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar != (char)127 &&
				e.KeyChar != Convert.ToChar(Keys.Back))
			{
				if(!AllowMultiPart)
				{
					int count = MergeFieldManager.Instance.GetMergeFieldWidth(contentTextBox.Text);
					if(count >= App.Instance.SmsMaxLength)
					{
						DialogResult dr = App.Instance.UserYesNo(this, "This message will be sent as a multi-part message.Are you sure you want to send multipart message?");
						if(dr == DialogResult.No)
						{
							e.Handled = true;
						}
						else
						{
							AllowMultiPart = true;
						}
					}
				}
			}
		}
		#endregion

		private void templateNameTextBox_Enter(object sender, EventArgs e)
		{
            this.templateNameTextBox.SelectAll();		
		}

		private void fromTextBox_Enter(object sender, EventArgs e)
		{
			this.fromTextBox.SelectAll();		
		}

        /// <summary>
        /// ShowFromDialog is not called directly; it is handed as a delegate to CmdPreference,
        /// which CmdGetMutex runs under the named Preference mutex.
        /// </summary>
        private void fromButton_Click(object sender, EventArgs e)
        {
            // Delegate for showing preference dialog
            Melbevik.SmsPress.PreferenceDelegate showDialog = new Melbevik.SmsPress.PreferenceDelegate(ShowFromDialog);
            Melbevik.SmsPress.CmdPreference setPreferenceCmd = new Melbevik.SmsPress.CmdPreference(showDialog);
            // Wait - for up to 10 minutes - until mutex can be accessed
            Melbevik.SmsPress.CmdGetMutex cmdGetMutex = new CmdGetMutex("Preference", App.Instance.mutex_Preference_Key, true, "Preferences are being edited on another machine " + Melbevik.SmsPress.App.Instance.MachineName, setPreferenceCmd, 600);
            cmdGetMutex.Execute();
        }

        /// <summary>
        /// On OK, the preference is saved through the main form, and the from list is then refilled
        /// so that new sender names appear in this dialog.
        /// </summary>
        private void ShowFromDialog()
        {
            Preference dlg = new Preference("From");
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                App.Instance.SmsPressForm.SavePreference(dlg);
                this.PopulateFromList();
            }
        }

        /// <summary>
        /// GetMODetails must fill MOTable first, because GetSenderOptions builds the option rows
        /// from it.
        /// </summary>
        private void PopulateSenderOptionTable()
        {
            this.GetMODetails();
            TblSenderOption = new DataTable();
            TblSenderOption = CommonMessageFunc.GetSenderOptions(MOTable, "");
        }

        /// <summary>
        /// Fill adds rows to MOTable, so calling this twice would duplicate them; the constructor
        /// calls it once.
        /// </summary>
        private void GetMODetails()
        {
            IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
            System.Data.Common.DbDataAdapter adapter = DatabaseManager.Instance.CreateDataAdapter("select * from t_modetails", conn);
            adapter.Fill(MOTable);
            adapter.Dispose();
            DatabaseManager.Instance.CloseDbConnection(conn);
        }

        /// <summary>
        /// The from list is refilled before Sender_Option is read, so it matches the new position.
        /// The ValueMember column sets Sender_Option, which OnSave reads. A value outside the
        /// listed cases leaves control visibility unchanged.
        /// </summary>
        private void cmbSenderOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PopulateFromList();

            DataRowView oDataRowView = (DataRowView)cmbSenderOption.SelectedItem;

            Sender_Option = oDataRowView["ValueMember"].ToString();
            switch (Sender_Option)
            {
                case "":
                case "MOBILE":
                    lblFromMessage.Visible = false;
                    fromButton.Visible = true;
                    fromcomboBox.Visible = true;
                    break;
                case "SHA":
                    fromButton.Visible = false;
                    fromcomboBox.Visible = false;
                    lblFromMessage.Visible = true;
                    lblFromMessage.Text = "From :         " + MOTable.Rows[0]["monumber"].ToString();
                    break;
                case "DED":
                    fromButton.Visible = false;
                    fromcomboBox.Visible = false;
                    lblFromMessage.Visible = true;
                    lblFromMessage.Text = "From :         " + MOTable.Rows[0]["monumber"].ToString();
                    break;
                case "POOLED":
                    fromButton.Visible = false;
                    fromcomboBox.Visible = false;
                    lblFromMessage.Visible = true;
                    lblFromMessage.Text = "From :         Number allocated by Melbevik.";
                    break;
            }
        }

        /// <summary>
        /// Refreshes the from table, then lists senders by the position of the selected sender
        /// option, not by Sender_Option. Position 0 lists rows with ismobile=0, position 1 lists
        /// rows with ismobile=1, and any other position leaves the list empty. The first entry is
        /// selected when there are any.
        /// </summary>
        private void PopulateFromList()
        {
            ObjFrom.PopulateFrom();
            fromcomboBox.Items.Clear();
            if (ObjFrom.FromTable == null || ObjFrom.FromTable.Rows.Count == 0)
                return;
            switch (cmbSenderOption.SelectedIndex)
            {
                case 0:
                    {
                        DataRow[] foundRows = ObjFrom.FromTable.Select("ismobile=0");
                        if (foundRows.Length == 0)
                            return;
                        for (int i = 0; i < foundRows.Length; i++)
                        {
                            fromcomboBox.Items.Add(foundRows[i]["smsfrom"].ToString());
                        }
                        fromcomboBox.SelectedIndex = 0;
                        break;
                    }
                case 1:
                    {
                        DataRow[] foundRows = ObjFrom.FromTable.Select("ismobile=1");
                        if (foundRows.Length == 0)
                            return;
                        for (int i = 0; i < foundRows.Length; i++)
                        {
                            fromcomboBox.Items.Add(foundRows[i]["smsfrom"].ToString());
                        }
                        fromcomboBox.SelectedIndex = 0;
                        break;
                    }
            }
        }

        private void PopulateSenderOptions()
        {
            // Binding to the DefaultView means the combo items are DataRowViews, which
            // SelectSenderOption and the change handler cast to when reading the ValueMember
            // column.
            cmbSenderOption.DataSource = TblSenderOption.DefaultView;
            cmbSenderOption.DisplayMember = "DisplayMember";
            cmbSenderOption.ValueMember = "ValueMember";
        }

        /// <summary>
        /// Selects the first row whose ValueMember equals the argument exactly. With no match, the
        /// current selection stays; with a match, the change handler refills the from list.
        /// </summary>
        private void SelectSenderOption(string sender_option)
        {
            for (int iSender = 0; iSender < cmbSenderOption.Items.Count; iSender++)
            {
                DataRowView foundRow = (DataRowView)cmbSenderOption.Items[iSender];
                if (foundRow["ValueMember"].ToString() == sender_option)
                {
                    cmbSenderOption.SelectedIndex = iSender;
                    break;
                }
            }
        }

        /// <summary>
        /// Compares the text of each item exactly; with no match, the current from selection stays.
        /// </summary>
        private void SelectFromItem(string lastMessageOriginatorText)
        {
            for (int i = 0; i < fromcomboBox.Items.Count; i++)
            {
                if (fromcomboBox.Items[i].ToString() == lastMessageOriginatorText)
                {
                    fromcomboBox.SelectedIndex = i;
                    break;
                }
            }
        }

	}
}
