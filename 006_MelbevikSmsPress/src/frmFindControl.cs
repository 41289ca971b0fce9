/*
 * Runs the address-book find dialog in one of three modes chosen by the purpose string: "addto"
 * picks message recipients, "group" edits the members of group _GID, and the empty default finds,
 * edits, deletes and texts contacts. Every reload asks ShowGroup for a SQL query of the groups to
 * list. It passes that query, an optional contact where-clause and the opt-out flag to
 * RecipientManager, which fills lstResults. Picked recipients go into lstSelected through
 * MessageMTRecipientManager. CheckForSelected then paints the matching lstResults rows wheat, and
 * CheckSelectedItem keeps the buttons and member count in step with both lists after each change.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Text;
	using System.Data.Common;
	using Melbevik.SmsPress.Forms;

	public class frmFindControl : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnTo;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.ListView lstResults;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbFilter;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.ListView lstSelected;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.ComboBox cmbGroup;
		private System.Windows.Forms.Button btnRemove;
		/// <summary>
		/// Created in the Load handler, so any handler that reloads lstResults needs Load to have
		/// run first.
		/// </summary>
		private RecipientManager recipientManager;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TextBox tbSearch;
		/// <summary>
		/// Only created in the "addto" and "group" modes, the only modes whose code paths call it.
		/// </summary>
		private MessageMTRecipientManager messageRecipientManager;
		/// <summary>
		/// Read once at Load in the "addto" and "group" modes to prefill lstSelected, so a caller
		/// must set it before showing the form.
		/// </summary>
		private System.Collections.ArrayList recipientsList;

		public ArrayList RecipientsList
		{
			get
			{
				return recipientsList;
			}
			set
			{
				recipientsList = value;
			}
		}

		/// <summary>
		/// Lets the caller read the recipients picked in lstSelected after the dialog closes.
		/// </summary>
		public ListView MessageRecipientsListView
		{
			get{return lstSelected;}
		}
		/// <summary>
		/// Attached to lstResults at the end of Load, so sorting only starts once the first load is
		/// done.
		/// </summary>
		private ColumnSorter TheColumnSorter = new ColumnSorter();
		/// <summary>
		/// Holds "addto", "group" or an empty string; Load, CheckSelectedItem, btnSend_Click and
		/// the double-click handler all branch on it.
		/// </summary>
		private String purpose ="";
		private System.Windows.Forms.Panel panelGroup;
		private System.Windows.Forms.Button btnNewContact;
		private int MemberCount = 0;
		private System.Windows.Forms.Button btnProperty;
		private System.Windows.Forms.Button btn_Remove;
		public System.Windows.Forms.Label lblContactCount;
		/// <summary>
		/// Id of the group being edited; 0 means no group, which changes how ShowGroup builds its
		/// query.
		/// </summary>
		private int _GID = 0;
		/// <summary>
		/// Public so the caller can see after closing whether any contact or group was saved or
		/// deleted.
		/// </summary>
		public bool IsAddressBookUpdated = false;
		/// <summary>
		/// Passed into every RecipientManager.LoadRecipients call; Load and MakeChangesForTo set it
		/// to true for the "addto" mode.
		/// </summary>
		private bool optoutCondition = false;
		private System.Windows.Forms.Label lblComment;
		/// <summary>
		/// Set in Load from CheckIsGroupAChild(_GID); it decides which filter entries exist and
		/// which query ShowGroup uses.
		/// </summary>
		private bool bIsGroupAChild = false;
		private System.Windows.Forms.Label lblComment2;
		private System.Windows.Forms.Label lblComment3;
		/// <summary>
		/// Set only by the delete paths and read on closing to decide whether the main form reloads
		/// its contact node.
		/// </summary>
		private bool contact_count_changed = false;

		/// <summary>
		/// Stores the mode and group id only; the layout for that mode is applied later in the Load
		/// handler.
		/// </summary>
		public frmFindControl(String type,int GID)
		{
			InitializeComponent();
			purpose = type;
			_GID = GID;

		}
		public frmFindControl(String type)
		{
			InitializeComponent();
			purpose = type;
		}

		/// <summary>
		/// Leaves purpose empty, so the form runs in plain find mode, and clears the accept button
		/// that InitializeComponent set, so Enter does not press Send.
		/// </summary>
		public frmFindControl()
		{
			InitializeComponent();
			this.AcceptButton = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFindControl));
			this.btnTo = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lstResults = new System.Windows.Forms.ListView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.button3 = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbFilter = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.button5 = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSend = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lstSelected = new System.Windows.Forms.ListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cmbGroup = new System.Windows.Forms.ComboBox();
			this.btnRemove = new System.Windows.Forms.Button();
			this.panelGroup = new System.Windows.Forms.Panel();
			this.btn_Remove = new System.Windows.Forms.Button();
			this.btnNewContact = new System.Windows.Forms.Button();
			this.btnProperty = new System.Windows.Forms.Button();
			this.lblContactCount = new System.Windows.Forms.Label();
			this.lblComment = new System.Windows.Forms.Label();
			this.lblComment2 = new System.Windows.Forms.Label();
			this.lblComment3 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panelGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnTo
			// 
			this.btnTo.Location = new System.Drawing.Point(394, 189);
			this.btnTo.Name = "btnTo";
			this.btnTo.Size = new System.Drawing.Size(53, 24);
			this.btnTo.TabIndex = 6;
			this.btnTo.Text = "TO->";
			this.btnTo.Visible = false;
			this.btnTo.Click += new System.EventHandler(this.btnTo_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(449, 158);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(107, 15);
			this.label2.TabIndex = 22;
			this.label2.Text = "Selected Recipients";
			this.label2.Visible = false;
			// 
			// lstResults
			// 
			this.lstResults.AllowColumnReorder = true;
			this.lstResults.ContextMenu = this.contextMenu1;
			this.lstResults.FullRowSelect = true;
			this.lstResults.HideSelection = false;
			this.lstResults.Location = new System.Drawing.Point(40, 178);
			this.lstResults.Name = "lstResults";
			this.lstResults.Size = new System.Drawing.Size(346, 238);
			this.lstResults.SmallImageList = this.imageList1;
			this.lstResults.TabIndex = 5;
			this.lstResults.View = System.Windows.Forms.View.Details;
			this.lstResults.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstResults_MouseDown);
			this.lstResults.DoubleClick += new System.EventHandler(this.lstResults_DoubleClick);
			this.lstResults.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstResults_ColumnClick);
			this.lstResults.SelectedIndexChanged += new System.EventHandler(this.lstResults_SelectedIndexChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Edit ";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.cmbFilter);
			this.groupBox1.Location = new System.Drawing.Point(44, 86);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(544, 55);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Define Search Criteria";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.tbSearch);
			this.panel1.Controls.Add(this.button3);
			this.panel1.Location = new System.Drawing.Point(243, 13);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(269, 37);
			this.panel1.TabIndex = 8;
			this.panel1.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 14);
			this.label3.TabIndex = 6;
			this.label3.Text = "contains :";
			// 
			// tbSearch
			// 
			this.tbSearch.Location = new System.Drawing.Point(66, 9);
			this.tbSearch.MaxLength = 15;
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size(102, 20);
			this.tbSearch.TabIndex = 3;
			this.tbSearch.Text = "";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(177, 8);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(82, 22);
			this.button3.TabIndex = 4;
			this.button3.Text = "Search Now";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(14, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 17);
			this.label4.TabIndex = 7;
			this.label4.Text = "Search Criteria :";
			// 
			// cmbFilter
			// 
			this.cmbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFilter.Items.AddRange(new object[] {
														   "Show All",
														   "Show All Groups",
														   "Only Groups",
														   "Any Field",
														   "Name",
														   "Email",
														   "Mobile",
														   "FirstName",
														   "LastName",
														   "Company"});
			this.cmbFilter.Location = new System.Drawing.Point(102, 21);
			this.cmbFilter.Name = "cmbFilter";
			this.cmbFilter.Size = new System.Drawing.Size(134, 21);
			this.cmbFilter.TabIndex = 2;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.button5);
			this.groupBox2.Controls.Add(this.btnDelete);
			this.groupBox2.Controls.Add(this.btnSend);
			this.groupBox2.Controls.Add(this.btnCancel);
			this.groupBox2.Location = new System.Drawing.Point(104, 434);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(376, 48);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(11, 17);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(82, 23);
			this.button5.TabIndex = 9;
			this.button5.Text = "New Contact";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Enabled = false;
			this.btnDelete.Location = new System.Drawing.Point(99, 17);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(82, 23);
			this.btnDelete.TabIndex = 10;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(187, 17);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(82, 23);
			this.btnSend.TabIndex = 11;
			this.btnSend.Text = "Send SMS";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(280, 18);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(82, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lstSelected
			// 
			this.lstSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader7});
			this.lstSelected.HideSelection = false;
			this.lstSelected.Location = new System.Drawing.Point(456, 179);
			this.lstSelected.Name = "lstSelected";
			this.lstSelected.Size = new System.Drawing.Size(139, 216);
			this.lstSelected.SmallImageList = this.imageList1;
			this.lstSelected.TabIndex = 7;
			this.lstSelected.View = System.Windows.Forms.View.Details;
			this.lstSelected.Visible = false;
			this.lstSelected.DoubleClick += new System.EventHandler(this.btnRemove_Click);
			this.lstSelected.SelectedIndexChanged += new System.EventHandler(this.lstSelected_SelectedIndexChanged);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Name";
			this.columnHeader7.Width = 135;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cmbGroup);
			this.groupBox3.Location = new System.Drawing.Point(44, 23);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(543, 55);
			this.groupBox3.TabIndex = 24;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Look In";
			// 
			// cmbGroup
			// 
			this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGroup.Location = new System.Drawing.Point(16, 21);
			this.cmbGroup.Name = "cmbGroup";
			this.cmbGroup.Size = new System.Drawing.Size(383, 21);
			this.cmbGroup.TabIndex = 1;
			this.cmbGroup.SelectedIndexChanged += new System.EventHandler(this.cmbGroup_SelectedIndexChanged_1);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(459, 405);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(136, 24);
			this.btnRemove.TabIndex = 8;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Visible = false;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// panelGroup
			// 
			this.panelGroup.Controls.Add(this.btn_Remove);
			this.panelGroup.Controls.Add(this.btnNewContact);
			this.panelGroup.Location = new System.Drawing.Point(300, 489);
			this.panelGroup.Name = "panelGroup";
			this.panelGroup.Size = new System.Drawing.Size(216, 24);
			this.panelGroup.TabIndex = 26;
			this.panelGroup.Visible = false;
			// 
			// btn_Remove
			// 
			this.btn_Remove.Enabled = false;
			this.btn_Remove.Location = new System.Drawing.Point(136, 0);
			this.btn_Remove.Name = "btn_Remove";
			this.btn_Remove.Size = new System.Drawing.Size(72, 23);
			this.btn_Remove.TabIndex = 14;
			this.btn_Remove.Text = "Remove";
			this.btn_Remove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnNewContact
			// 
			this.btnNewContact.Location = new System.Drawing.Point(32, 0);
			this.btnNewContact.Name = "btnNewContact";
			this.btnNewContact.Size = new System.Drawing.Size(80, 23);
			this.btnNewContact.TabIndex = 13;
			this.btnNewContact.Text = "New Contact";
			this.btnNewContact.Click += new System.EventHandler(this.button5_Click);
			// 
			// btnProperty
			// 
			this.btnProperty.Location = new System.Drawing.Point(43, 149);
			this.btnProperty.Name = "btnProperty";
			this.btnProperty.TabIndex = 1;
			this.btnProperty.Text = "Property";
			this.btnProperty.Visible = false;
			this.btnProperty.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// lblContactCount
			// 
			this.lblContactCount.Location = new System.Drawing.Point(336, 8);
			this.lblContactCount.Name = "lblContactCount";
			this.lblContactCount.TabIndex = 27;
			this.lblContactCount.Visible = false;
			// 
			// lblComment
			// 
			this.lblComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComment.Location = new System.Drawing.Point(40, 422);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(96, 16);
			this.lblComment.TabIndex = 28;
			this.lblComment.Text = "Names with this ";
			// 
			// lblComment2
			// 
			this.lblComment2.BackColor = System.Drawing.Color.Wheat;
			this.lblComment2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComment2.Location = new System.Drawing.Point(136, 424);
			this.lblComment2.Name = "lblComment2";
			this.lblComment2.Size = new System.Drawing.Size(16, 10);
			this.lblComment2.TabIndex = 29;
			// 
			// lblComment3
			// 
			this.lblComment3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComment3.Location = new System.Drawing.Point(160, 422);
			this.lblComment3.Name = "lblComment3";
			this.lblComment3.Size = new System.Drawing.Size(216, 16);
			this.lblComment3.TabIndex = 30;
			this.lblComment3.Text = "background are already selected";
			// 
			// frmFindControl
			// 
			this.AcceptButton = this.btnSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(632, 517);
			this.Controls.Add(this.lblComment3);
			this.Controls.Add(this.lblComment2);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.lblContactCount);
			this.Controls.Add(this.panelGroup);
			this.Controls.Add(this.btnTo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lstResults);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.lstSelected);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnProperty);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmFindControl";
			this.Text = "Form1";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmFindControl_Closing);
			this.Load += new System.EventHandler(this.frmFindControl_Load);
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.panelGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Turns the dialog into a two-list picker: Send becomes "Done" and moves into the Delete
		/// button's place, Cancel moves into Send's old place, and lstResults is aligned with
		/// lstSelected.
		/// </summary>
		private void MakeChangesForTo()
		{
			this.btnTo.Visible = true;
			this.lstSelected.Visible = true;
			this.btnSend.Text = "Done";
			this.btnCancel.Left = this.btnSend.Left;
			this.btnSend.Left = this.btnDelete.Left;
			this.btnDelete.Visible = false;
			this.btnDelete.Enabled = false;			
			this.Text="Select Recipients";
		    this.groupBox2.Width = 277;			
			this.btnRemove.Top = this.label2.Top - 10;
			this.btnRemove.Left = this.label2.Left;
			// Load has already set this flag for "addto" before the first load, so it only affects
			// the loads that come after this call.
			this.optoutCondition = true;

			this.lstResults.Top = 	this.lstSelected.Top;	
			this.lstResults.Height = this.lstSelected.Height;
		}

		/// <summary>
		/// Plain find layout: hides the picked list and the legend labels, and widens lstResults to
		/// take the freed space.
		/// </summary>
		private void MakeChangesForSMS()
		{
			this.btnTo.Visible = false;
			this.lstSelected.Visible = false;
			this.label2.Visible = false;
			this.lstResults.Width = 543;
			this.Text="Find Contacts";

		    this.lblComment.Visible = false;
		    this.lblComment2.Visible = false; 
			this.lblComment3.Visible = false; 
		}

		/// <summary>
		/// Runs the find layout first and then shows the picked list, the move button and the
		/// legend again at fixed coordinates, so the order of these calls matters.
		/// </summary>
		private void MakeChangesForGroup()
		{
			this.Text="Group";
			this.btnSend.Text = "Add to Group";
			MakeChangesForSMS();
			this.btnTo.Visible = true;
			this.lblComment.Visible = true;
		    this.lblComment2.Visible = true;
			this.lblComment3.Visible = true;
            this.lblComment.Top = this.lblComment.Top + 60;
			this.lblComment2.Top = this.lblComment2.Top + 60;
			this.lblComment3.Top = this.lblComment3.Top + 60;
            this.btnTo.Top = 260;
			this.btnTo.Left = 530;
			this.btnTo.Width -= 15;
			this.btnTo.Text = ">>";
			this.lstSelected.Visible = true;
			this.panelGroup.Top = 190;
			this.panelGroup.Left = 570;
			this.panelGroup.Visible = true;
			this.lstSelected.Top = 240;
			this.lstSelected.Left = 570;
			this.lstSelected.Width = this.lstSelected.Width + 100;
			this.lstSelected.Height = this.lstResults.Height;
			this.label2.Visible = true;
			this.label2.Top = 220;
			this.label2.Left = 570;
			this.label2.Text = "Selected Recipients";
			this.lstResults.Width = 543;
	
		}
		

		/// <summary>
		/// Wired up in Load only after cmbGroup has been filled, so filling the list does not
		/// trigger database loads.
		/// </summary>
		private void cmbGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int group_id=-1;
			try
			{
				// If SelectedValue is missing or not a number, group_id stays -1; the index-0
				// branch never uses it.
				group_id = Int32.Parse(this.cmbGroup.SelectedValue.ToString());
			}
			catch(Exception)
			{
			}
			// Entry 0 stands for the whole address book root, loaded with group id 0.
			if(this.cmbGroup.SelectedIndex==0)
			{
				String sql_not_root = ShowGroup(0);
				recipientManager.LoadRecipients(0,sql_not_root,optoutCondition);
			}
			else
			{
				String sql_not_root = ShowGroup(Int32.Parse(this.cmbGroup.SelectedValue.ToString()));

				this.recipientManager.LoadRecipients(group_id, sql_not_root,optoutCondition);
			}

			this.CheckSelectedItem();
			this.CheckForSelected();
		}

		/// <summary>
		/// Enter pressed in the search box runs the search itself instead of going on to the form's
		/// accept button.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.Enter && this.tbSearch.Focused)
			{
				DoSearch();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Builds, without running it, the SQL that the recipient manager uses to list groups. When
		/// _GID is set and the group has parent links in t_distributiongroup, it returns the
		/// parent-group query instead. Otherwise it returns the top-level groups or the sub-groups
		/// of parentGroupId, narrowed by name and by mode.
		/// </summary>
		private String ShowGroup(int parentGroupId, String searchValue)
		{
			DataSet ds = new DataSet();
			IDbConnection mconnection = DatabaseManager.Instance.CreateDbConnection();
			DbDataAdapter m_dataadapter;
			string mquery="";

			// When a group is being edited, its parent groups are looked up first; if any rows
			// come back, that lookup query itself is returned and the normal listing below is
			// skipped.
			if(_GID !=0)
			{
				if(purpose == "group")
				{
					if(!bIsGroupAChild)
					{

						String notResult = " and t_group.group_id <> "+_GID;
						mquery = "select * from t_group inner join t_distributiongroup on t_group.group_id=t_distributiongroup.parentgroup_id where t_group.deleted=0 and t_distributiongroup.group_id="+_GID;
						m_dataadapter	= DatabaseManager.Instance.CreateDataAdapter(mquery,mconnection);
						m_dataadapter.Fill(ds,"GroupCheck");
						m_dataadapter.Dispose();
						if(ds.Tables["GroupCheck"].Rows.Count>0)
						{
							DatabaseManager.Instance.CloseDbConnection(mconnection);
							return mquery;
						}

					}
					else
					{
                        String notResult = " and t_group.group_id <> "+_GID;
						mquery = "select * from t_group inner join t_distributiongroup on t_group.group_id=t_distributiongroup.parentgroup_id where t_group.deleted=0 and t_distributiongroup.group_id="+_GID+" and t_distributiongroup.group_id<>"+_GID;
						DatabaseManager.Instance.CloseDbConnection(mconnection);
						return mquery;
					}
				}
				else
				{
					String notResult = " and t_group.group_id <> "+_GID;
					mquery = "select * from t_group inner join t_distributiongroup on t_group.group_id=t_distributiongroup.parentgroup_id where t_group.deleted=0 and t_distributiongroup.group_id="+_GID;
					m_dataadapter	= DatabaseManager.Instance.CreateDataAdapter(mquery,mconnection);
					m_dataadapter.Fill(ds,"GroupCheck");
					m_dataadapter.Dispose();
					if(ds.Tables["GroupCheck"].Rows.Count>0)
					{
						DatabaseManager.Instance.CloseDbConnection(mconnection);
						return mquery;
					}
				}
			}
			// Id 0 means the root: the groups whose parentgroup_id is 1. Any other id lists the
			// groups linked under it through t_distributiongroup.
			if(parentGroupId == 0)
			{
				mquery = "select group_id,parentgroup_id,groupname from t_group where t_group.deleted=0 and t_group.parentgroup_id=1";
			}
			else
			{
				mquery = "select t_group.group_id,t_group.parentgroup_id,t_group.groupname from t_group left outer join t_distributiongroup on t_group.group_id = t_distributiongroup.group_id where t_group.deleted=0 and t_distributiongroup.parentgroup_id=" +parentGroupId;
			}

			// The search text is matched against group names as well, so searching "sales" also
			// lists every group whose name contains "sales". DoSearch passes the text with quotes
			// already doubled.
			if(searchValue != "")
			{
				mquery += " and t_group.groupname like '%"+searchValue+"%' ";
			}
			// In group mode, the edited group itself is left out, and so is every group that is a
			// parent in t_distributiongroup, so only groups without sub-groups of their own are
			// offered.
			if(purpose == "group")
			{
                if(_GID != 0)
				{
					mquery =mquery + " and t_group.group_id <> "+_GID+" and t_group.group_id not in (select parentgroup_id from t_distributiongroup)";
				}
				else
				{
					mquery = mquery + " and t_group.group_id not in (select parentgroup_id from t_distributiongroup)";
				}

			}
			DatabaseManager.Instance.CloseDbConnection(mconnection);
			return mquery;
		}
		private String ShowGroup(int parentGroupId)
		{
			return ShowGroup(parentGroupId,"");
		}

		/// <summary>
		/// The order of steps matters here. Groups are filled first, the recipient manager and the
		/// first unfiltered load come next, the filter list is then rebuilt, and the mode layout
		/// follows. Only after that are the prefilled recipients loaded and the highlights painted.
		/// </summary>
		private void frmFindControl_Load(object sender, System.EventArgs e)
		{
			Common.FillListBox(cmbGroup);
		
		
			if(purpose=="addto")
			{
			this.optoutCondition = true;
			}
			this.recipientManager = new RecipientManager(this, this.lstResults);

			// This first load happens before the mode layout is applied.
			this.recipientManager.LoadRecipients(0,optoutCondition);
			this.bIsGroupAChild = CheckIsGroupAChild(this._GID);
			// The designer's filter entries are replaced. Their indexes must match the cases in
			// DoSearch and the index checks in cmbFilter_SelectedIndexChanged: 0 Show All, 1 Show
			// All Groups, 2 Only Groups, 3 Any Field, 4 First Name, and so on up to 10 Notes, with
			// custom fields from 11.
			cmbFilter.Items.Clear();
				cmbFilter.Items.Add("Show All");
				// A group that has a parent gets no group-listing entries, so every later entry
				// moves up by two places.
				if(!this.bIsGroupAChild)
				{
					cmbFilter.Items.Add("Show All Groups");
					cmbFilter.Items.Add("Only Groups");
				}
				cmbFilter.Items.Add("Any Field");
				cmbFilter.Items.Add("First Name");
				cmbFilter.Items.Add("Nick Name");
				cmbFilter.Items.Add("Last Name");
				cmbFilter.Items.Add("Mobile");
				cmbFilter.Items.Add("Email");
				cmbFilter.Items.Add("Company");
				cmbFilter.Items.Add("Notes");

				// Custom merge fields are appended in order, so custom field i sits at index 11 +
				// i; DoSearch maps indexes 11 to 15 to custom_field_1 to custom_field_5.
				for(int i=0;i<MergeFieldManager.Instance.CustomFieldCount;i++)
				{
					cmbFilter.Items.Add(MergeFieldManager.Instance.GetCustomField(i).Name);
				}
			
			// Setting index 0 right after attaching the handler is what makes
			// cmbGroup_SelectedIndexChanged run its first group-aware load.
			cmbGroup.SelectedIndexChanged += new System.EventHandler(this.cmbGroup_SelectedIndexChanged);
			this.cmbGroup.SelectedIndex = 0;
			this.cmbFilter.SelectedIndex =0;
			if(purpose =="addto")
			{
				this.messageRecipientManager = new MessageMTRecipientManager(this, this.lstSelected);
				this.MakeChangesForTo();
			}
			else if(purpose == "group")
			{

				this.messageRecipientManager = new MessageMTRecipientManager(this,this.lstSelected);
				this.MakeChangesForGroup();

				// Group mode moves the "Look In" and search boxes and lstResults to fixed
				// positions, and hides the bottom button row, including Cancel.
				groupBox3.Top = 130;
				groupBox3.Left = 30;
				groupBox3.Width = 530;
                this.groupBox1.Top = this.groupBox3.Top + this.groupBox3.Height;
				groupBox1.Left = 30;
				groupBox1.Width = 530;
                this.lstResults.Top = this.groupBox1.Top +this.groupBox1.Height; 
				this.lstResults.Left = 30;
				this.lstResults.Width = 500;
				groupBox2.Visible = false;
				btnCancel.Visible = false;
				this.Text = "Group";
			}
			else
			{
				this.MakeChangesForSMS();
			}
			ShowGroup(0);
			this.lstResults.ListViewItemSorter = this.TheColumnSorter;
			// Attached only after SelectedIndex was set to 0 above, so that earlier assignment did
			// not reload the list.
			cmbFilter.SelectedIndexChanged += new System.EventHandler(this.cmbFilter_SelectedIndexChanged);

			// The recipients the caller passed in are added to lstSelected before the highlight
			// pass below, so they show as already selected.
			if(this.purpose == "addto" || this.purpose == "group")
			{
				this.AddRecipientToList();
			}
			CheckSelectedItem();
			CheckForSelected();
			
			// Stepping the index to 1 and back to 0 makes the filter handler run even though the
			// index is already 0, so the final contents are the Show All view built with the
			// mode's settings.
			this.cmbFilter.SelectedIndex = 0;
			cmbFilter.SelectedIndex = 1;
			cmbFilter.SelectedIndex = 0;
		}
		/// <summary>
		/// Returns true when t_distributiongroup has at least one row with this group_id, that is,
		/// when the group hangs under some parent group. With id 0 it checks group_id 0.
		/// </summary>
		private bool CheckIsGroupAChild(int selected_group_id)
		{
			bool bIsAChild=true;
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDataReader dataReader = DatabaseManager.Instance.ExecSQL("select * from t_distributiongroup where group_id="+selected_group_id,connection);
			try{
				if(!dataReader.Read())
				{
					bIsAChild = false;
				}//end of if(!dataReader.Read())
			}//End of try...
			finally
			{
				dataReader.Close();
				dataReader.Dispose();
			}//End of finally
			DatabaseManager.Instance.CloseDbConnection(connection);
			return bIsAChild;
		}
		/// <summary>
		/// Fills lstSelected from recipientsList through the message recipient manager and enables
		/// Remove and Send if anything was loaded.
		/// </summary>
		private void AddRecipientToList()
		{			
			this.messageRecipientManager.LoadRecipients(this.recipientsList);
			if(this.lstSelected.Items.Count > 0)
			{
				this.btnRemove.Enabled = true;				
				this.btnSend.Enabled = true;
			}
		}      
		
		private void OnLoadMessageRecipients()
		{
			MessageBox.Show("in onload");
			this.messageRecipientManager.LoadRecipients(this.recipientsList);			
			if(this.lstSelected.Items.Count > 0)
			{
				this.lstSelected.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// GetMutexValue("Import", 600) returning true is treated as an import running on another
		/// terminal, and then no contact can be added.
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import", 600) )
			{
				
				OnNewContact();
			}
			else 
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");
			}
		
		}

		/// <summary>
		/// With a group chosen in "Look In", the user is asked whether to delete the picked rows or
		/// only take them out of that group. With the root chosen, they are always deleted.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
				if(this.lstResults.SelectedItems.Count > 0)
				{
					if(this.cmbGroup.SelectedIndex>0)
					{
						Forms.AskContactRemovalMode frm = new Forms.AskContactRemovalMode();
						frm.ShowDialog();

						// Mode 1 deletes the recipients outright. Mode 2 only removes their
						// membership in the chosen group. Any other value, such as a closed
						// prompt, changes nothing.
						int remmode= frm.iContactRemoveMode;
						switch(remmode)
						{
						   
							case 1:
								this.recipientManager.RemoveAndDeleteRecipients();
								this.contact_count_changed = true;
								this.IsAddressBookUpdated = true;
								break;

							case 2:
								this.lstResults.SuspendLayout();
								this.lstResults.BeginUpdate();
								// Contacts and sub-groups are gathered in separate id lists,
								// because their links live in different tables: t_groupcontacts
								// and t_distributiongroup.
								StringBuilder buider = new StringBuilder();
								StringBuilder distbuider = new StringBuilder();
								foreach(RecipientListViewItem item in this.lstResults.SelectedItems)
								{
									if(item.Recipient.GetRecipientType() == Recipient.RecipientType.Distribution)
									{
										distbuider.Append(item.Recipient.ID+",");
										
									}
									else
									{
										buider.Append(item.Recipient.ID+",");
									}
									item.Remove();
									IsAddressBookUpdated = true;
									this.contact_count_changed = true;
								}
								// Each id list ends with a comma that TrimEnd drops. For example,
								// contacts 4 and 9 give "4,9," and then "contact_id in (4,9)".
								if(distbuider.ToString().Length >0)
								{
									String sqlcheckgrp = "delete from t_distributiongroup where parentgroup_id="+this.cmbGroup.SelectedValue.ToString()+" and group_id in ("+distbuider.ToString().TrimEnd(',')+")";
									DatabaseManager.Instance.ExecSQLNoRec(sqlcheckgrp);
								}
								if(buider.ToString().Length >0)
								{
									String sq2 = "delete from t_groupcontacts where group_id="+this.cmbGroup.SelectedValue.ToString()+" and contact_id in ("+buider.ToString().TrimEnd(',')+")";
									DatabaseManager.Instance.ExecSQLNoRec(sq2);
								}
								this.lstResults.EndUpdate();
								this.lstResults.ResumeLayout();
								break;
							default:
								break;
						}					
					}
					else
					{
						this.recipientManager.RemoveAndDeleteRecipients();
						this.contact_count_changed = true;
						this.IsAddressBookUpdated = true;
					}
					// Refreshes the Delete and Send buttons, which turn off when lstResults has
					// become empty.
					CheckSelectedItem();
				}
				else
				{
					App.Instance.UserError(this, "Please select contact/group to be deleted");
				}//end of else
		}

		/// <summary>
		/// Uses the first selected row and expects it to be a contact; ShowEdit routes groups
		/// elsewhere before calling this.
		/// </summary>
		private void Edit_Contact()
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import", 600) )
			{
				RecipientListViewItem item = (RecipientListViewItem)this.lstResults.SelectedItems[0];		
				ContactRecipient contactRecipient = (ContactRecipient)item.Recipient;
				this.OnEditContact(contactRecipient);
			}
			else MessageBox.Show("Data Import process is active on another terminal, Retry after some time");
		}

		/// <summary>
		/// Opens the contact editor with no contact, then reloads lstResults for the current "Look
		/// In" choice and repaints the highlights so the new contact shows up.
		/// </summary>
		public void OnNewContact()
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import", 600) )
			{
				OnEditContact(null);
				CheckSelectedItem();
				PopulateListView();
				CheckForSelected();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");
			}
		}

		private void PopulateListView()
		{
			String sql_not_root;
			if(this.cmbGroup.SelectedIndex > 0)
			{
				sql_not_root = ShowGroup(Int32.Parse(this.cmbGroup.SelectedValue.ToString()));
				this.recipientManager.LoadRecipients(Int32.Parse(this.cmbGroup.SelectedValue.ToString()),sql_not_root,optoutCondition);
			}
			else
			{				
				sql_not_root = ShowGroup(0);
				this.recipientManager.LoadRecipients(0,sql_not_root,optoutCondition);
			}
		}
		/// <summary>
		/// A null argument means a new contact. On OK a new contact is added and saved; an edited
		/// one is updated and saved, and lstResults is then reloaded for the current group.
		/// </summary>
		private void OnEditContact(ContactRecipient contactRecipient)
		{
			ContactPropertiesDialog frm =  new ContactPropertiesDialog();
			frm.ContactRecipient = contactRecipient;
			DialogResult dlgResult = frm.ShowDialog(this);
			if( dlgResult == DialogResult.OK)
			{
				this.IsAddressBookUpdated = true;
				if(contactRecipient == null)
				{
					this.recipientManager.AddAndSaveRecipient(frm.ContactRecipient);
					// In group mode a new contact is also put straight into the member list.
					if(this.purpose == "group")
					{
						frm.ContactRecipient.AddToListView(lstSelected);
					}
				}//End of contactRecipient == null
				else
				{
					this.recipientManager.UpdateAndSaveRecipient(frm.ContactRecipient);
					String sql_not_root;
					if(this.cmbGroup.SelectedIndex == 0)
					{
						sql_not_root = ShowGroup(0);
						this.recipientManager.LoadRecipients(0,sql_not_root,optoutCondition);
					}else{
						sql_not_root = ShowGroup(Int32.Parse(this.cmbGroup.SelectedValue.ToString()));
						this.recipientManager.LoadRecipients(Int32.Parse(this.cmbGroup.SelectedValue.ToString()),sql_not_root,optoutCondition);
					}
					// The old lstSelected entry for the edited contact is removed and the updated
					// one is added, so the entry moves to the end of the list. Matching checks
					// both type and id, because contacts and groups can share an id.
					foreach(ListViewItem lvw in this.lstSelected.Items)
					{
						RecipientListViewItem selectedItem = (RecipientListViewItem)lvw;
						if(selectedItem.Recipient.GetRecipientType() == Recipient.RecipientType.Contact && frm.ContactRecipient.ID == selectedItem.Recipient.ID)
						{
							int selectedIndex = lvw.Index;
							this.lstSelected.Items.RemoveAt(selectedIndex);
							frm.ContactRecipient.AddToListView(lstSelected);
							break;
						}
					}
				}
				this.IsAddressBookUpdated = true;
			}//End of if(dlgResult == DialogResult.OK)
			frm.Dispose();
			CheckForSelected();
		}



		/// <summary>
		/// In the picking modes a double-click adds the selection to lstSelected; in find mode it
		/// opens the editor, unless an import holds the lock.
		/// </summary>
		private void lstResults_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.purpose == "group" || this.purpose == "addto")
			{
				this.btnTo_Click(sender,e);
			}
			else
			{
				if(!LibManageNWInternetOperation.GetMutexValue("Import", 600) )
				{
					ShowEdit();
				}
				else MessageBox.Show("Data Import process is active on another terminal, Retry after some time");
			}
		}
		/// <summary>
		/// Groups open the group details dialog and reload lstResults on OK; contacts go to
		/// Edit_Contact.
		/// </summary>
		private void ShowEdit()
		{
			if(this.lstResults.SelectedItems.Count > 0 )
			{
				RecipientListViewItem item = (RecipientListViewItem)this.lstResults.SelectedItems[0];		
			
				if(item.Recipient.GetRecipientType() != Recipient.RecipientType.Contact)
				{
					frmGroupDetails frm = new frmGroupDetails(item.Recipient.ID);
					DialogResult dlgResult = frm.ShowDialog();
					if( dlgResult == DialogResult.OK)
					{
						DistributionRecipient distributionRecipient = new DistributionRecipient(item.Recipient.ID);
						String sql_not_root;
						if(this.cmbGroup.SelectedIndex ==0)
						{
							sql_not_root = ShowGroup(0);
							this.recipientManager.LoadRecipients(0,sql_not_root,optoutCondition);
						}else
						{
							sql_not_root = ShowGroup(Int32.Parse(this.cmbGroup.SelectedValue.ToString()));
							this.recipientManager.LoadRecipients(Int32.Parse(this.cmbGroup.SelectedValue.ToString()),sql_not_root,optoutCondition);
						}
						this.IsAddressBookUpdated = true;
					}
				}
				else
				{
					this.Edit_Contact();
				}
			}
			else
			{
				App.Instance.UserError(this, "Please select contact/group to be modified.");
			}//end of else
		}
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.ShowEdit();
		}
		/// <summary>
		/// In "addto", Done closes with OK unless BulkRecipientsSelected returns true for the
		/// picked count, and then the form stays open. In group mode it just closes. In find mode
		/// the selected rows are sent to a new message.
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			if(purpose == "addto")
			{
				if(Common.BulkRecipientsSelected(1000, this.lstSelected.Items.Count, 0)==true)
					return;

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else  if(purpose == "group")
			{
				this.Close();
			}
			else
			{
				if(this.lstResults.SelectedItems.Count <= 0)
				{
					App.Instance.UserError(this, "Please select contact/group to send SMS.");
					return;
				}

				// In find mode the selected count is passed in the third argument, whereas the
				// "addto" path passes its count in the second.
				if(Common.BulkRecipientsSelected(1000, 0, this.lstResults.SelectedItems.Count)==true)
					return;

				// The recipients are collected in lstResults order and handed to the message
				// editor. The sender form is shown after the editor dialog returns.
				ArrayList recipients = new ArrayList();
				foreach(ListViewItem lvw in this.lstResults.SelectedItems)
				{
					RecipientListViewItem item = (RecipientListViewItem)lvw;
					Recipient recipient = item.Recipient;
					recipients.Add(recipient);
				}

				SendMessageForm editMessageForm = new SendMessageForm();
                editMessageForm.recipientsList = recipients;
				editMessageForm.OnUpdateRecipients();		
				editMessageForm.ShowDialog();

				MessageMTSender.Instance.ShowSenderForm();
			}//End of else
		}

		/// <summary>
		/// The chosen filter as numbered with both group entries in the list: a child group's list
		/// lacks "Show All Groups" and "Only Groups", so its entries after "Show All" count from 3.
		/// </summary>
		private int SelectedFilter()
		{
			return this.cmbFilter.SelectedIndex + ((this.bIsGroupAChild && this.cmbFilter.SelectedIndex > 0) ? 2 : 0);
		}

		/// <summary>
		/// Entries 2 and up only show the search box, and nothing reloads until a search runs.
		/// Entry 0 reloads everything for the chosen group. Entry 1 reloads only groups.
		/// </summary>
		private void cmbFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int filter = this.SelectedFilter();
			if(filter > 1)
			{
				this.panel1.Visible = true;
				this.tbSearch.Focus();
			}
			else if(filter == 0)
			{
				this.panel1.Visible = false;
				if(this.cmbGroup.SelectedIndex == 0)
				{
					String sql_not_root = ShowGroup(0);
					this.recipientManager.LoadRecipients(0,sql_not_root,optoutCondition);	
				}
				else
				{
					String sql_not_root = ShowGroup(Int32.Parse(this.cmbGroup.SelectedValue.ToString()));
					this.recipientManager.LoadRecipients(Int32.Parse(this.cmbGroup.SelectedValue.ToString()),sql_not_root,optoutCondition);	
				}
			}
			else if(filter == 1)
			{
				this.panel1.Visible = false;
				if(this.cmbGroup.SelectedIndex == 0)
				{
					String sql_not_root = ShowGroup(0);
					// "1=0" as the contact condition matches no contact, so only the group rows
					// from the ShowGroup query are listed.
					this.recipientManager.LoadRecipients("1=0",0,sql_not_root,optoutCondition);	
				}
				else
				{					
					String sql_not_root = ShowGroup(Int32.Parse(this.cmbGroup.SelectedValue.ToString()));
					this.recipientManager.LoadRecipients("1=0", Int32.Parse(this.cmbGroup.SelectedValue.ToString()),sql_not_root,optoutCondition);	
				}
				
			}
			
			this.CheckSelectedItem();
			this.CheckForSelected();
		}

		/// <summary>
		/// Reads the filter index and the search text, turns them into a contact where-clause, and
		/// reloads lstResults with that clause. The group name filter comes from ShowGroup with the
		/// same text.
		/// </summary>
		private void DoSearch()
		{
			String where_condition = "";
			// The list is cleared before the empty-text check, so a search with no text leaves
			// lstResults empty.
			this.lstResults.Clear();

			if(this.tbSearch.Text == "")
			{
				App.Instance.UserError(this, "Please enter text for search.");
				return;
			}

			// Single quotes are doubled to fit inside the SQL string literals; for example O'Neil
			// becomes O''Neil.
			string filterVal = this.tbSearch.Text.Replace("'","''");

			// Case 2, Only Groups, uses "1=0" so no contact matches and only groups whose name
			// contains the text are listed. An index with no case leaves the condition empty.
			switch(this.SelectedFilter())
			{
				case 2: //Only Groups
					where_condition = "1=0";
					break;
				case 3: //any fields
					where_condition = "first_name like '%"+filterVal+"%' or ";
					where_condition = where_condition + "last_name like '%"+filterVal+"%' or ";
					where_condition = where_condition + "nick_name like '%"+filterVal+"%' or ";
					where_condition = where_condition + "email like '%"+filterVal+"%' or ";
					where_condition = where_condition + "company like '%"+filterVal+"%' or ";
					where_condition = where_condition + "notes like '%"+filterVal+"%' or ";
					where_condition = where_condition + "msisdn like '%"+filterVal+"%' or ";
					where_condition = where_condition + "custom_field_1 like '%"+filterVal+"%' or ";
					where_condition = where_condition + "custom_field_2 like '%"+filterVal+"%' or ";
					where_condition = where_condition + "custom_field_3 like '%"+filterVal+"%' or ";
					where_condition = where_condition + "custom_field_4 like '%"+filterVal+"%' or ";
					where_condition = where_condition + "custom_field_5 like '%"+filterVal+"%'";
					break;
				case 4: //Name
					
					where_condition = "first_Name like '%"+filterVal+"%'";
					break;
				case 5: //Nick Name
					where_condition = "nick_name like '%"+filterVal+"%'";
					break;
				case 6: //Last Name
					where_condition = "last_name like '%"+filterVal+"%'";
					break;
				case 7: //Mobile
					where_condition = "msisdn like '%"+filterVal+"%'";
					break;
				case 8: //Email
                    where_condition = "email like '%"+filterVal+"%'";
					break;
				case 9: //Company
					where_condition = "company like '%"+filterVal+"%'";
					break;
				case 10: //Notes
					where_condition = "notes like '%"+filterVal+"%'";
					break;
				case 11: //Custom Field-1
					where_condition = "custom_field_1 like '%"+filterVal+"%'";
					break;
				case 12:
					where_condition = "custom_field_2 like '%"+filterVal+"%'";
					break;
				case 13:
					where_condition = "custom_field_3 like '%"+filterVal+"%'";
					break;
				case 14:
					where_condition = "custom_field_4 like '%"+filterVal+"%'";
					break;
				case 15:
					where_condition = "custom_field_5 like '%"+filterVal+"%'";
					break;
			}

			// Index 0 of cmbGroup searches from the root; any other entry searches within the
			// selected group id.
			if(this.cmbGroup.SelectedIndex == 0)
			{
				String sql_search = ShowGroup(0,filterVal);
				this.recipientManager.LoadRecipients(where_condition,0,sql_search,optoutCondition);
			}
			else
			{
				String sql_not_root2 = ShowGroup(Int32.Parse(this.cmbGroup.SelectedValue.ToString()),filterVal);
				this.recipientManager.LoadRecipients(where_condition,Int32.Parse(this.cmbGroup.SelectedValue.ToString()),sql_not_root2,optoutCondition);
			}

			this.CheckSelectedItem();
			this.CheckForSelected();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			DoSearch();
			
		}


		/// <summary>
		/// Adds each row selected in lstResults to lstSelected unless the same recipient is already
		/// there, and marks the source row wheat. The ids already present are indexed in two
		/// tables, one for contacts and one for groups, because a contact and a group can share the
		/// same id.
		/// </summary>
		private void OnAddMessageRecipientsToListView()
		{
			Recipient recipient;

			Hashtable table_contact = new Hashtable();
			Hashtable table_dist = new Hashtable();

			for(int i=0;i<this.lstSelected.Items.Count;i++)
			{
				recipient = ((RecipientListViewItem)this.lstSelected.Items[i]).Recipient;
				if(recipient.GetRecipientType() == Recipient.RecipientType.Distribution)
				{
					table_dist[recipient.ID] = null;
				}
				else if(recipient.GetRecipientType() == Recipient.RecipientType.Contact)
				{
					table_contact[recipient.ID] = null;
				}				
			}

			bool alreadyExists;
			this.lstSelected.SuspendLayout();
			this.lstSelected.BeginUpdate();
			foreach(RecipientListViewItem selectedItem in this.lstResults.SelectedItems)
			{
				alreadyExists = false;
					
				if(selectedItem.Recipient.GetRecipientType() == Recipient.RecipientType.Contact)
				{
					alreadyExists = table_contact.ContainsKey(selectedItem.Recipient.ID);
					
				}
				else if(selectedItem.Recipient.GetRecipientType() == Recipient.RecipientType.Distribution)
				{
					alreadyExists = table_dist.ContainsKey(selectedItem.Recipient.ID);
				}

				if(!alreadyExists)
				{
					recipient = selectedItem.Recipient;

					this.lstSelected.Items.Add(recipient.ListViewItem);
					selectedItem.BackColor = Color.Wheat;
				}
			}
			this.lstSelected.EndUpdate();
			this.lstSelected.ResumeLayout();
		}

		/// <summary>
		/// After the rows are added, the member counts and buttons are refreshed; in "addto" the
		/// new total is passed to the bulk-recipient check.
		/// </summary>
		private void btnTo_Click(object sender, System.EventArgs e)
		{
			this.OnAddMessageRecipientsToListView();
			this.CheckSelectedItem();
			if(this.purpose == "addto")
			{
				if(Common.BulkRecipientsSelected(1000, this.lstSelected.Items.Count, 0)==true)
					return;
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			this.OnDeleteMessageRecipientsFromListView();
			this.CheckSelectedItem();
		}


		/// <summary>
		/// Removes every selected lstSelected entry and then repaints lstResults, so rows that are
		/// no longer picked go from wheat back to white.
		/// </summary>
		private void OnDeleteMessageRecipientsFromListView()
		{
			if(this.lstSelected.SelectedItems.Count > 0)
			{
				ArrayList removedRecipients = new ArrayList();
				foreach(ListViewItem lvw in this.lstSelected.SelectedItems)
				{
					this.lstSelected.Items.Remove(lvw);
 				}
				this.CheckForSelected();
			}
			else
			{
				App.Instance.UserError(this, "Please select contact/group to be removed");
			}
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void lstSelected_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Keeps the controls in step with the lists for each mode. Group mode shows the member
		/// count, for example "(3) Members", and enables its Remove button. "addto" shows and
		/// enables Remove. Find mode turns Delete and Send off when lstResults is empty.
		/// </summary>
		public void CheckSelectedItem()
		{
			if(purpose == "group")
			{
				this.MemberCount= this.lstSelected.Items.Count;
				this.lblContactCount.Text = "(" +MemberCount  + ") Members";
				if(this.lstSelected.Items.Count > 0)
				{
					this.btn_Remove.Enabled = true;
				}
				else 
				{
					this.btn_Remove.Enabled = false;
				}
				
			}
			if(purpose == "addto")
			{
				if(this.lstSelected.Items.Count >0)
				{					
					this.btnRemove.Enabled = true;
				}
				else
				{
					this.btnRemove.Enabled = false;
				}
				this.btnRemove.Visible = true;
				
			}
			if(purpose == "")
			{
				if(this.lstResults.Items.Count == 0)
				{
					this.btnDelete.Enabled = false;
					this.btnSend.Enabled = false;
				}
				else
				{
					this.btnDelete.Enabled = true;
					this.btnSend.Enabled = true;
				}
			}


		}

		private void cmbGroup_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Edit and Property are disabled when more than one row is selected. In the picking modes
		/// a single selected group also disables Edit.
		/// </summary>
		private void lstResults_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.lstResults.SelectedItems.Count > 1)
			{
				btnProperty.Enabled = false;
				this.menuItem1.Enabled = false;
			}
			else
			{
				btnProperty.Enabled = true;
				this.menuItem1.Enabled = true;
			}
			if(this.lstResults.SelectedItems.Count == 1)
			{
				if(purpose == "group" || purpose == "addto")
				{
					RecipientListViewItem item = (RecipientListViewItem)this.lstResults.SelectedItems[0];
					if(item.Recipient.GetRecipientType() == Recipient.RecipientType.Distribution)
					{    
						this.menuItem1.Enabled = false;
					}
					else
					{
						this.menuItem1.Enabled = true;
					}
				}
			}


		}

		/// <summary>
		/// Repaints lstResults so that exactly the rows whose recipient is in lstSelected are
		/// wheat. Contact and group ids are indexed separately. Rows that are wheat but no longer
		/// picked go back to white, and rows of any other colour are left alone.
		/// </summary>
		private void CheckForSelected()
		{
			RecipientListViewItem selectedItem;
			Hashtable table_contact = new Hashtable();
			Hashtable table_dist = new Hashtable();

			{
				Recipient recipient;
				for(int i=0;i<this.lstSelected.Items.Count;i++)
				{
					recipient = ((RecipientListViewItem)this.lstSelected.Items[i]).Recipient;
					if(recipient.GetRecipientType() == Recipient.RecipientType.Distribution)
					{
						table_dist[recipient.ID] = null;
					}
					else if(recipient.GetRecipientType() == Recipient.RecipientType.Contact)
					{
						table_contact[recipient.ID] = null;
					}				
				}
			}

			this.lstResults.SuspendLayout();
			this.lstResults.BeginUpdate();
			for(int i=0;i<this.lstResults.Items.Count;i++)
			{
				selectedItem = (RecipientListViewItem)this.lstResults.Items[i];
				bool isSelected = true;
				bool alreadyExists = false;
				if(selectedItem.Recipient.GetRecipientType() == Recipient.RecipientType.Contact)
				{
					alreadyExists = table_contact.ContainsKey(selectedItem.Recipient.ID);
				}
				else if(selectedItem.Recipient.GetRecipientType() == Recipient.RecipientType.Distribution)
				{
					alreadyExists = table_dist.ContainsKey(selectedItem.Recipient.ID);
				}

				if(alreadyExists)
				{
					isSelected = false;
					selectedItem.BackColor = Color.Wheat;
				}

				if(isSelected && selectedItem.BackColor == Color.Wheat)				
					selectedItem.BackColor = Color.White;
			}
			this.lstResults.EndUpdate();
			this.lstResults.ResumeLayout();
			this.lstResults.Refresh();
		}


		/// <summary>
		/// A right-click with nothing selected removes the context menu, so the Edit menu only
		/// appears when there is a row to act on.
		/// </summary>
		private void lstResults_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseButtons m = e.Button;
			switch(m)
			{
				case MouseButtons.Right:
				{
					if(this.lstResults.SelectedItems.Count <= 0)
					{
						lstResults.ContextMenu = null;
					}
					else
					{
						lstResults.ContextMenu = this.contextMenu1;
					}//End of else

					
				}

				   
					break;
                
			}
		}

		/// <summary>
		/// Clicking the sorted column again flips SortingOrder between 0 and 1; clicking another
		/// column sorts it starting with order 0.
		/// </summary>
		private void lstResults_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{

			try
			{
				// Determine if clicked column is already the column that is being sorted.
				if(e.Column == this.TheColumnSorter.CurrentColumn)
				{
					// Reverse the current sort direction for this column.
					if(TheColumnSorter.SortingOrder == 0)
					{
						this.TheColumnSorter.SortingOrder = 1;
					}
					else
					{
						this.TheColumnSorter.SortingOrder = 0;
					}
				}
				else
				{
					// Set the column number that is to be sorted.
					this.TheColumnSorter.CurrentColumn = e.Column;
					this.TheColumnSorter.SortingOrder = 0;
				}

				// Perform the sort with these new sort options.
				this.lstResults.Sort();
				App.SetSortArrow(this.lstResults, e.Column, this.TheColumnSorter.SortingOrder);
			}
			catch(Exception)
			{
				// If sorting or drawing the arrow throws an exception, the list is sorted again by
				// the first column.
				this.TheColumnSorter.CurrentColumn = 0; 
				this.lstResults.Sort();
			}//End of catch(Exception ex)

		}

		/// <summary>
		/// When contacts were deleted here, the main form's contact node is reloaded so its tree
		/// matches the database.
		/// </summary>
		private void frmFindControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(contact_count_changed)
			{
				App.Instance.SmsPressForm.LoadContactNode();
			}
			
		}

	}

	
}
