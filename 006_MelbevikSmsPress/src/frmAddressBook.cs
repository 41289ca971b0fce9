/*
 * Shows contact groups in a tree and the contacts of the selected group in a paged list view, and
 * routes menu, toolbar, keyboard and mouse actions to add, edit, delete, sort, quick-search,
 * import, export and send SMS. Most editing paths first call
 * LibManageNWInternetOperation.GetMutexValue("Import",600) and refuse with a message when it
 * returns true. Data flows through RecipientManager and CTreeView, both created in the Load
 * handler, so every reload (LoadRecipients, PopulateTree) depends on Load having run. Many methods
 * branch on GetType() so the same code serves SmsPressForm, a derived form whose tree is
 * foldersTreeView. Deletions switch off the main form's LocalDataSync_Timer and restore it to
 * App.nw in a finally block.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using TD.SandBar;
using System.IO;
using System.Text;

using System.Threading;


namespace Melbevik.SmsPress
{
	public class frmAddressBook : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.StatusBar statusBar1;
		protected System.Windows.Forms.ImageList imageList1;
		internal System.Windows.Forms.TreeView treeView1;
		internal System.Windows.Forms.Splitter splitter1;
		internal System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MenuItem menuItem45;
		private System.Windows.Forms.MenuItem menuItem52;
		private System.Windows.Forms.StatusBarPanel listCountPanel;
		private System.Windows.Forms.MenuItem menuItem31;
		internal System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItem21;
		internal System.Windows.Forms.ListView recipientsListView;

		/// <summary>
		/// Created in frmAddressBook_Load with the list view and pager; every LoadRecipients call
		/// in this class goes through it, so it must not be used before Load.
		/// </summary>
		private RecipientManager recipientManager;
		/// <summary>
		/// Built in frmAddressBook_Load; PopulateTree rebuilds a tree's nodes and is called after
		/// each change that adds, edits or removes groups, on this form's tree and on the main
		/// form's.
		/// </summary>
		public CTreeView objCTreeView;
		internal System.Windows.Forms.TextBox tbSearch;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.MenuItem menuItem16;
		internal System.Windows.Forms.Splitter ContactInoutsplitter;
		internal System.Windows.Forms.ListView listView1;
		internal System.Windows.Forms.Splitter MsgPresplitter;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.ColumnHeader From;
		private System.Windows.Forms.ColumnHeader To;
		private System.Windows.Forms.ColumnHeader Date;
		internal System.Windows.Forms.GroupBox previewGroupBox1;
		private System.Windows.Forms.RichTextBox previewRichTextBox;
		private System.Windows.Forms.Panel previewPanel;
		private System.Windows.Forms.Label toLabel;
		private System.Windows.Forms.Label fromLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel errorPanel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label errorLabel;

		private bool forSms=false;
		/// <summary>
		/// Handed to frmGroupDetails as its RecipientsList when a group is created from the toolbar
		/// in OnEditGroup.
		/// </summary>
		private ArrayList recipientsList=new System.Collections.ArrayList();

		//Variables added for handling listview column sorting
		private ColumnSorter TheColumnSorter = new ColumnSorter();
		/// <summary>
		/// Set only by a column-header click; quick search compares against the subitem at this
		/// index, so sorting from the Sort By menu does not change which column the search uses.
		/// </summary>
		int CurrentSortColumnNo = 0;

		/// <summary>
		/// Written by DeleteSelectedRecipients and read right after by OnDelete to decide whether
		/// the contact node must be reloaded.
		/// </summary>
		bool nodesDeleted = false;
		/// <summary>
		/// These WinForms context menus are the ones actually attached to the tree and the list;
		/// the SandBar contextMenuTree and contextMenuList below are hidden menu-bar items that
		/// only GetAddressMenu hands out.
		/// </summary>
		private System.Windows.Forms.ContextMenu old_contextMenuTree;
		private System.Windows.Forms.MenuItem old_TCMenu_NewContact;
		private System.Windows.Forms.MenuItem old_TCMenu_NewGroup;
		private System.Windows.Forms.MenuItem old_TCMenu_EditGroup;
		private System.Windows.Forms.MenuItem old_TCMenu_GroupDelete;
		private System.Windows.Forms.MenuItem old_TCMenu_GroupProperty;
		private System.Windows.Forms.MenuItem old_TCMenu_SendSMS;
		private System.Windows.Forms.ContextMenu old_contextMenuList;
		private System.Windows.Forms.MenuItem old_LCmenu_NewContact;
		private System.Windows.Forms.MenuItem old_LCMenu_EditContact;
		private System.Windows.Forms.MenuItem old_LCMenu_SendSMS;
		private System.Windows.Forms.MenuItem old_LCMenu_DeleteContact;
		private System.Windows.Forms.MenuItem old_LCMenu_ContactProperty;
		private System.Windows.Forms.MenuItem old_menuItem22;
		private TD.SandBar.SandBarManager sandBarManager1;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		protected TD.SandBar.MenuBar menuBar1;
		private TD.SandBar.MenuBarItem menuItem1;
		private TD.SandBar.MenuButtonItem menuItem6;
		private TD.SandBar.MenuButtonItem menuItem7;
		private TD.SandBar.MenuButtonItem menuItem10;
		private TD.SandBar.MenuButtonItem menuItem13;
		private TD.SandBar.MenuButtonItem menuItem14;
		private TD.SandBar.MenuButtonItem menuItem18;
		private TD.SandBar.MenuBarItem menuItem2;
		private TD.SandBar.MenuButtonItem menuItem60;
		private TD.SandBar.MenuButtonItem menuItem11;
		private TD.SandBar.MenuButtonItem menuItem20;
		private TD.SandBar.MenuBarItem menuItem3;
		protected TD.SandBar.MenuButtonItem menuItemViewToolbar;
		private TD.SandBar.MenuButtonItem menuItemViewStatusBar;
		private TD.SandBar.MenuButtonItem menuItemViewGroups;
		private TD.SandBar.MenuButtonItem MenuShowSmall;
		private TD.SandBar.MenuButtonItem MenuShowLarge;
		private TD.SandBar.MenuButtonItem MenuShowList;
		private TD.SandBar.MenuButtonItem MenuShowDetail;
		private TD.SandBar.MenuButtonItem menuSortBy;
		private TD.SandBar.MenuButtonItem MenuSortName;
		private TD.SandBar.MenuButtonItem MenuSortNickName;
		private TD.SandBar.MenuButtonItem MenuSortMobile;
		private TD.SandBar.MenuButtonItem MenuSortField1;
		private TD.SandBar.MenuButtonItem MenuSortField2;
		private TD.SandBar.MenuButtonItem MenuSortField3;
		private TD.SandBar.MenuButtonItem MenuSortField4;
		private TD.SandBar.MenuButtonItem MenuSortField5;
		private TD.SandBar.MenuButtonItem MenuOrderAsc;
		private TD.SandBar.MenuButtonItem MenuOrderDes;
		private TD.SandBar.MenuButtonItem menuItem36;
		private TD.SandBar.MenuBarItem menuItem4;
		private TD.SandBar.MenuButtonItem menuItem37;
		private TD.SandBar.MenuBarItem menuItem5;
		private TD.SandBar.MenuButtonItem menuItem39;
		private TD.SandBar.MenuBarItem contextMenuTree;
		private TD.SandBar.MenuButtonItem TCMenu_NewContact;
		private TD.SandBar.MenuButtonItem TCMenu_NewGroup;
		private TD.SandBar.MenuButtonItem TCMenu_EditGroup;
		private TD.SandBar.MenuButtonItem TCMenu_GroupDelete;
		private TD.SandBar.MenuButtonItem TCMenu_GroupProperty;
		private TD.SandBar.MenuButtonItem TCMenu_SendSMS;
		private TD.SandBar.MenuBarItem contextMenuList;
		private TD.SandBar.MenuButtonItem LCmenu_NewContact;
		private TD.SandBar.MenuButtonItem LCMenu_EditContact;
		private TD.SandBar.MenuButtonItem LCMenu_SendSMS;
		private TD.SandBar.MenuButtonItem LCMenu_DeleteContact;
		private TD.SandBar.MenuButtonItem LCMenu_ContactProperty;
		private TD.SandBar.MenuButtonItem menuItem22;
		protected TD.SandBar.ToolBar toolBar1;
		private TD.SandBar.ButtonItem tbBtnNewContact;
		private TD.SandBar.ButtonItem tbBtnNewGroup;
		private TD.SandBar.ButtonItem tbBtnProp;
		private TD.SandBar.ButtonItem tbBtnDelete;
		private TD.SandBar.ButtonItem tbBtnFind;
		private TD.SandBar.ButtonItem tbBtnAction;
		private TD.SandBar.MenuButtonItem newMenuItem;
		private TD.SandBar.MenuButtonItem menuSortEmail;
		/// <summary>
		/// Holds the list's paging; the constructors set pager.lstView so the pager fills
		/// recipientsListView, and deletions and item counts go through it when it is not null.
		/// </summary>
		protected ContactPager pager;
		private TD.SandBar.MenuButtonItem menuSortLastName;
		private TD.SandBar.ButtonItem helpButtonItem;


		/// <summary>
		/// InitializeComponent leaves the tree, list, search panel, toolbar, status bar and pager
		/// hidden; this constructor only connects the pager to the list and shows nothing.
		/// </summary>
		public frmAddressBook()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			pager.lstView = recipientsListView;			

		}
		/// <summary>
		/// The string argument is not read; this constructor makes the browsing controls visible,
		/// docks the status bar at the bottom and hides the two message splitters, giving the
		/// stand-alone address book layout.
		/// </summary>
		public frmAddressBook(string str)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			recipientsListView.Visible=true;
			this.tbSearch.Visible=true;
			this.label1.Visible=true;
			this.toolBar1.Visible=true;
			this.statusBar1.Visible=true;
			this.statusBar1.Dock=DockStyle.Bottom;

			pager.lstView = recipientsListView;

			pager.Visible=true;
			this.treeView1.Visible=true;
			this.panel1.Visible=true;

			this.ContactInoutsplitter.Visible=false;
			this.MsgPresplitter.Visible=false;
		}
		

		/// <summary>
		/// Loads with 0 and selects the first row so that the SelectedIndexChanged handler runs and
		/// menus and the item count match the new list.
		/// </summary>
		private void OnLoadRecipients() 
		{			
			recipientManager.LoadRecipients(0);
			if (recipientsListView.Items.Count > 0) 
			{
				recipientsListView.Items[0].Selected = true;
			}		
		}


		/// <summary>
		/// Only stores the flag in forSms; no control is made visible and the pager is left as
		/// InitializeComponent built it.
		/// </summary>
		public frmAddressBook(bool sms)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			forSms=sms;			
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAddressBook));
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem(new string[] {
            "In"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem(new string[] {
            "Alex",
            "440000000001",
            "12/12/2003"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem(new string[] {
            "Its Me",
            "440000000002",
            "10/12/2003"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem(new string[] {
            "Out"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem(new string[] {
            "Sam",
            "440000000003",
            "05/12/2003"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem(new string[] {
            "Kim",
            "440000000004",
            "01/12/2003"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))));
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.listCountPanel = new System.Windows.Forms.StatusBarPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.old_contextMenuTree = new System.Windows.Forms.ContextMenu();
            this.old_TCMenu_NewContact = new System.Windows.Forms.MenuItem();
            this.old_TCMenu_NewGroup = new System.Windows.Forms.MenuItem();
            this.menuItem45 = new System.Windows.Forms.MenuItem();
            this.old_TCMenu_EditGroup = new System.Windows.Forms.MenuItem();
            this.old_TCMenu_GroupDelete = new System.Windows.Forms.MenuItem();
            this.old_TCMenu_GroupProperty = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.old_TCMenu_SendSMS = new System.Windows.Forms.MenuItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.recipientsListView = new System.Windows.Forms.ListView();
            this.old_contextMenuList = new System.Windows.Forms.ContextMenu();
            this.old_LCmenu_NewContact = new System.Windows.Forms.MenuItem();
            this.menuItem52 = new System.Windows.Forms.MenuItem();
            this.old_LCMenu_EditContact = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.old_LCMenu_SendSMS = new System.Windows.Forms.MenuItem();
            this.menuItem31 = new System.Windows.Forms.MenuItem();
            this.old_LCMenu_DeleteContact = new System.Windows.Forms.MenuItem();
            this.old_LCMenu_ContactProperty = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.old_menuItem22 = new System.Windows.Forms.MenuItem();
            this.ContactInoutsplitter = new System.Windows.Forms.Splitter();
            this.listView1 = new System.Windows.Forms.ListView();
            this.From = new System.Windows.Forms.ColumnHeader();
            this.To = new System.Windows.Forms.ColumnHeader();
            this.Date = new System.Windows.Forms.ColumnHeader();
            this.MsgPresplitter = new System.Windows.Forms.Splitter();
            this.previewGroupBox1 = new System.Windows.Forms.GroupBox();
            this.previewRichTextBox = new System.Windows.Forms.RichTextBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.toLabel = new System.Windows.Forms.Label();
            this.fromLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.errorPanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.errorLabel = new System.Windows.Forms.Label();
            this.sandBarManager1 = new TD.SandBar.SandBarManager();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.menuItem1 = new TD.SandBar.MenuBarItem();
            this.newMenuItem = new TD.SandBar.MenuButtonItem();
            this.menuItem6 = new TD.SandBar.MenuButtonItem();
            this.menuItem7 = new TD.SandBar.MenuButtonItem();
            this.menuItem10 = new TD.SandBar.MenuButtonItem();
            this.menuItem13 = new TD.SandBar.MenuButtonItem();
            this.menuItem14 = new TD.SandBar.MenuButtonItem();
            this.menuItem18 = new TD.SandBar.MenuButtonItem();
            this.menuItem2 = new TD.SandBar.MenuBarItem();
            this.menuItem60 = new TD.SandBar.MenuButtonItem();
            this.menuItem11 = new TD.SandBar.MenuButtonItem();
            this.menuItem20 = new TD.SandBar.MenuButtonItem();
            this.menuItem3 = new TD.SandBar.MenuBarItem();
            this.menuItemViewToolbar = new TD.SandBar.MenuButtonItem();
            this.menuItemViewStatusBar = new TD.SandBar.MenuButtonItem();
            this.menuItemViewGroups = new TD.SandBar.MenuButtonItem();
            this.MenuShowSmall = new TD.SandBar.MenuButtonItem();
            this.MenuShowLarge = new TD.SandBar.MenuButtonItem();
            this.MenuShowList = new TD.SandBar.MenuButtonItem();
            this.MenuShowDetail = new TD.SandBar.MenuButtonItem();
            this.menuSortBy = new TD.SandBar.MenuButtonItem();
            this.MenuSortName = new TD.SandBar.MenuButtonItem();
            this.menuSortLastName = new TD.SandBar.MenuButtonItem();
            this.MenuSortNickName = new TD.SandBar.MenuButtonItem();
            this.MenuSortMobile = new TD.SandBar.MenuButtonItem();
            this.menuSortEmail = new TD.SandBar.MenuButtonItem();
            this.MenuSortField1 = new TD.SandBar.MenuButtonItem();
            this.MenuSortField2 = new TD.SandBar.MenuButtonItem();
            this.MenuSortField3 = new TD.SandBar.MenuButtonItem();
            this.MenuSortField4 = new TD.SandBar.MenuButtonItem();
            this.MenuSortField5 = new TD.SandBar.MenuButtonItem();
            this.MenuOrderAsc = new TD.SandBar.MenuButtonItem();
            this.MenuOrderDes = new TD.SandBar.MenuButtonItem();
            this.menuItem36 = new TD.SandBar.MenuButtonItem();
            this.menuItem4 = new TD.SandBar.MenuBarItem();
            this.menuItem37 = new TD.SandBar.MenuButtonItem();
            this.menuItem5 = new TD.SandBar.MenuBarItem();
            this.menuItem39 = new TD.SandBar.MenuButtonItem();
            this.contextMenuTree = new TD.SandBar.MenuBarItem();
            this.TCMenu_NewContact = new TD.SandBar.MenuButtonItem();
            this.TCMenu_NewGroup = new TD.SandBar.MenuButtonItem();
            this.TCMenu_EditGroup = new TD.SandBar.MenuButtonItem();
            this.TCMenu_GroupDelete = new TD.SandBar.MenuButtonItem();
            this.TCMenu_GroupProperty = new TD.SandBar.MenuButtonItem();
            this.TCMenu_SendSMS = new TD.SandBar.MenuButtonItem();
            this.contextMenuList = new TD.SandBar.MenuBarItem();
            this.LCmenu_NewContact = new TD.SandBar.MenuButtonItem();
            this.LCMenu_EditContact = new TD.SandBar.MenuButtonItem();
            this.LCMenu_SendSMS = new TD.SandBar.MenuButtonItem();
            this.LCMenu_DeleteContact = new TD.SandBar.MenuButtonItem();
            this.LCMenu_ContactProperty = new TD.SandBar.MenuButtonItem();
            this.menuItem22 = new TD.SandBar.MenuButtonItem();
            this.toolBar1 = new TD.SandBar.ToolBar();
            this.tbBtnNewContact = new TD.SandBar.ButtonItem();
            this.tbBtnNewGroup = new TD.SandBar.ButtonItem();
            this.tbBtnProp = new TD.SandBar.ButtonItem();
            this.tbBtnDelete = new TD.SandBar.ButtonItem();
            this.tbBtnFind = new TD.SandBar.ButtonItem();
            this.tbBtnAction = new TD.SandBar.ButtonItem();
            this.helpButtonItem = new TD.SandBar.ButtonItem();
            this.pager = new ContactPager();
            ((System.ComponentModel.ISupportInitialize)(this.listCountPanel)).BeginInit();
            this.panel1.SuspendLayout();
            this.previewGroupBox1.SuspendLayout();
            this.previewPanel.SuspendLayout();
            this.errorPanel.SuspendLayout();
            this.topSandBarDock.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 523);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.listCountPanel});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(824, 22);
            this.statusBar1.SizingGrip = false;
            this.statusBar1.TabIndex = 0;
            this.statusBar1.Visible = false;
            this.statusBar1.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar1_DrawItem);
            // 
            // listCountPanel
            // 
            this.listCountPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.listCountPanel.Text = "Address Book";
            this.listCountPanel.Width = 2000;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // treeView1
            // 
            this.treeView1.ContextMenu = this.old_contextMenuTree;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 1;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Location = new System.Drawing.Point(0, 80);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 1;
            this.treeView1.Size = new System.Drawing.Size(201, 443);
            this.treeView1.TabIndex = 2;
            this.treeView1.Visible = false;
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // old_contextMenuTree
            // 
            this.old_contextMenuTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.old_TCMenu_NewContact,
            this.old_TCMenu_NewGroup,
            this.menuItem45,
            this.old_TCMenu_EditGroup,
            this.old_TCMenu_GroupDelete,
            this.old_TCMenu_GroupProperty,
            this.menuItem16,
            this.old_TCMenu_SendSMS});
            // 
            // old_TCMenu_NewContact
            // 
            this.old_TCMenu_NewContact.Index = 0;
            this.old_TCMenu_NewContact.Text = "New Contact";
            this.old_TCMenu_NewContact.Click += new System.EventHandler(this.menuItem42_Click);
            // 
            // old_TCMenu_NewGroup
            // 
            this.old_TCMenu_NewGroup.Index = 1;
            this.old_TCMenu_NewGroup.Text = "New Group";
            this.old_TCMenu_NewGroup.Click += new System.EventHandler(this.menuItem8_Click_1);
            // 
            // menuItem45
            // 
            this.menuItem45.Index = 2;
            this.menuItem45.Text = "-";
            // 
            // old_TCMenu_EditGroup
            // 
            this.old_TCMenu_EditGroup.Index = 3;
            this.old_TCMenu_EditGroup.Text = "Edit ";
            this.old_TCMenu_EditGroup.Click += new System.EventHandler(this.TCMenu_EditGroup_Click);
            // 
            // old_TCMenu_GroupDelete
            // 
            this.old_TCMenu_GroupDelete.Index = 4;
            this.old_TCMenu_GroupDelete.Text = "Delete";
            this.old_TCMenu_GroupDelete.Click += new System.EventHandler(this.menuItem46_Click);
            // 
            // old_TCMenu_GroupProperty
            // 
            this.old_TCMenu_GroupProperty.Index = 5;
            this.old_TCMenu_GroupProperty.Text = "Edit Group";
            this.old_TCMenu_GroupProperty.Visible = false;
            this.old_TCMenu_GroupProperty.Click += new System.EventHandler(this.menuItem47_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 6;
            this.menuItem16.Text = "-";
            // 
            // old_TCMenu_SendSMS
            // 
            this.old_TCMenu_SendSMS.Index = 7;
            this.old_TCMenu_SendSMS.Text = "Send SMS";
            this.old_TCMenu_SendSMS.Click += new System.EventHandler(this.TCMenu_SendSMS_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(201, 80);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 443);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.tbSearch);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.panel1.Location = new System.Drawing.Point(204, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(620, 34);
            this.panel1.TabIndex = 4;
            this.panel1.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Type Name For Quick Search:";
            // 
            // tbSearch
            // 
            this.tbSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbSearch.Location = new System.Drawing.Point(168, 4);
            this.tbSearch.MaxLength = 15;
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(242, 22);
            this.tbSearch.TabIndex = 4;
            this.tbSearch.Text = "";
            this.tbSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyUp);
            // 
            // recipientsListView
            // 
            this.recipientsListView.ContextMenu = this.old_contextMenuList;
            this.recipientsListView.Dock = System.Windows.Forms.DockStyle.Left;
            this.recipientsListView.FullRowSelect = true;
            this.recipientsListView.HideSelection = false;
            this.recipientsListView.Location = new System.Drawing.Point(204, 114);
            this.recipientsListView.Name = "recipientsListView";
            this.recipientsListView.Size = new System.Drawing.Size(388, 369);
            this.recipientsListView.SmallImageList = this.imageList2;
            this.recipientsListView.TabIndex = 3;
            this.recipientsListView.View = System.Windows.Forms.View.Details;
            this.recipientsListView.Visible = false;
            this.recipientsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.recipientsListView_KeyDown);
            this.recipientsListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.recipientsListView_MouseDown);
            this.recipientsListView.GotFocus += new System.EventHandler(this.recipientsListView_GotFocus);
            this.recipientsListView.DoubleClick += new System.EventHandler(this.recipientsListView_DoubleClick);
            this.recipientsListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.recipientsListView_ColumnClick);
            this.recipientsListView.SelectedIndexChanged += new System.EventHandler(this.recipientsListView_SelectedIndexChanged);
            // 
            // old_contextMenuList
            // 
            this.old_contextMenuList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.old_LCmenu_NewContact,
            this.menuItem52,
            this.old_LCMenu_EditContact,
            this.menuItem21,
            this.old_LCMenu_SendSMS,
            this.menuItem31,
            this.old_LCMenu_DeleteContact,
            this.old_LCMenu_ContactProperty,
            this.menuItem17,
            this.old_menuItem22});
            // 
            // old_LCmenu_NewContact
            // 
            this.old_LCmenu_NewContact.Index = 0;
            this.old_LCmenu_NewContact.Text = "New Contact";
            this.old_LCmenu_NewContact.Click += new System.EventHandler(this.menuItem50_Click);
            // 
            // menuItem52
            // 
            this.menuItem52.Index = 1;
            this.menuItem52.Text = "-";
            // 
            // old_LCMenu_EditContact
            // 
            this.old_LCMenu_EditContact.Index = 2;
            this.old_LCMenu_EditContact.Text = "Edit";
            this.old_LCMenu_EditContact.Click += new System.EventHandler(this.LCMenu_EditContact_Click);
            // 
            // menuItem21
            // 
            this.menuItem21.Index = 3;
            this.menuItem21.Text = "-";
            // 
            // old_LCMenu_SendSMS
            // 
            this.old_LCMenu_SendSMS.Index = 4;
            this.old_LCMenu_SendSMS.Text = "Send SMS";
            this.old_LCMenu_SendSMS.Click += new System.EventHandler(this.menuItem29_Click);
            // 
            // menuItem31
            // 
            this.menuItem31.Index = 5;
            this.menuItem31.Text = "-";
            // 
            // old_LCMenu_DeleteContact
            // 
            this.old_LCMenu_DeleteContact.Index = 6;
            this.old_LCMenu_DeleteContact.Text = "Delete";
            this.old_LCMenu_DeleteContact.Click += new System.EventHandler(this.menuItem56_Click);
            // 
            // old_LCMenu_ContactProperty
            // 
            this.old_LCMenu_ContactProperty.Index = 7;
            this.old_LCMenu_ContactProperty.Text = "Edit Group";
            this.old_LCMenu_ContactProperty.Click += new System.EventHandler(this.menuItem57_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 8;
            this.menuItem17.Text = "-";
            // 
            // old_menuItem22
            // 
            this.old_menuItem22.Enabled = false;
            this.old_menuItem22.Index = 9;
            this.old_menuItem22.Text = "Show Message";
            this.old_menuItem22.Click += new System.EventHandler(this.menuItem22_Click_1);
            // 
            // ContactInoutsplitter
            // 
            this.ContactInoutsplitter.Location = new System.Drawing.Point(592, 114);
            this.ContactInoutsplitter.Name = "ContactInoutsplitter";
            this.ContactInoutsplitter.Size = new System.Drawing.Size(3, 369);
            this.ContactInoutsplitter.TabIndex = 7;
            this.ContactInoutsplitter.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.From,
            this.To,
            this.Date});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.listView1.FullRowSelect = true;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18});
            this.listView1.Location = new System.Drawing.Point(595, 114);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(229, 232);
            this.listView1.TabIndex = 8;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // From
            // 
            this.From.Text = "From";
            this.From.Width = 100;
            // 
            // To
            // 
            this.To.Text = "To";
            this.To.Width = 150;
            // 
            // Date
            // 
            this.Date.Text = "Date";
            this.Date.Width = 150;
            // 
            // MsgPresplitter
            // 
            this.MsgPresplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.MsgPresplitter.Location = new System.Drawing.Point(595, 346);
            this.MsgPresplitter.Name = "MsgPresplitter";
            this.MsgPresplitter.Size = new System.Drawing.Size(229, 3);
            this.MsgPresplitter.TabIndex = 9;
            this.MsgPresplitter.TabStop = false;
            // 
            // previewGroupBox1
            // 
            this.previewGroupBox1.Controls.Add(this.previewRichTextBox);
            this.previewGroupBox1.Controls.Add(this.previewPanel);
            this.previewGroupBox1.Controls.Add(this.errorPanel);
            this.previewGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewGroupBox1.Location = new System.Drawing.Point(595, 349);
            this.previewGroupBox1.Name = "previewGroupBox1";
            this.previewGroupBox1.Size = new System.Drawing.Size(229, 134);
            this.previewGroupBox1.TabIndex = 11;
            this.previewGroupBox1.TabStop = false;
            this.previewGroupBox1.Visible = false;
            // 
            // previewRichTextBox
            // 
            this.previewRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewRichTextBox.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.previewRichTextBox.Location = new System.Drawing.Point(3, 136);
            this.previewRichTextBox.Name = "previewRichTextBox";
            this.previewRichTextBox.ReadOnly = true;
            this.previewRichTextBox.Size = new System.Drawing.Size(223, 0);
            this.previewRichTextBox.TabIndex = 6;
            this.previewRichTextBox.Text = "Where are you coming?";
            // 
            // previewPanel
            // 
            this.previewPanel.Controls.Add(this.toLabel);
            this.previewPanel.Controls.Add(this.fromLabel);
            this.previewPanel.Controls.Add(this.label2);
            this.previewPanel.Controls.Add(this.label3);
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.previewPanel.Location = new System.Drawing.Point(3, 96);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(223, 40);
            this.previewPanel.TabIndex = 0;
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(24, 16);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(432, 23);
            this.toLabel.TabIndex = 4;
            this.toLabel.Text = "440000000005";
            // 
            // fromLabel
            // 
            this.fromLabel.Location = new System.Drawing.Point(40, 0);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(416, 16);
            this.fromLabel.TabIndex = 3;
            this.fromLabel.Text = "Pat Sample";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "To:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 23);
            this.label3.TabIndex = 0;
            this.label3.Text = "From:";
            // 
            // errorPanel
            // 
            this.errorPanel.BackColor = System.Drawing.SystemColors.Info;
            this.errorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorPanel.Controls.Add(this.label4);
            this.errorPanel.Controls.Add(this.errorLabel);
            this.errorPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.errorPanel.Location = new System.Drawing.Point(3, 16);
            this.errorPanel.Name = "errorPanel";
            this.errorPanel.Size = new System.Drawing.Size(223, 80);
            this.errorPanel.TabIndex = 4;
            this.errorPanel.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.Location = new System.Drawing.Point(0, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(456, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "This message could not be sent. Please correct the error then resend the message.";
            // 
            // errorLabel
            // 
            this.errorLabel.Location = new System.Drawing.Point(0, 32);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(456, 40);
            this.errorLabel.TabIndex = 1;
            this.errorLabel.Text = "dsgfddsgfsdgfdsgfdsgsfdggggggggggggggggggggggggggggggggggggggggggggggggggfdasfasdfdsafdasfadsfdsafasfdsadsgfddsgfsdgfdsgfdsgsfdggggggggggggggggggg" +
                "ggggggggggggggggggggggggggfdasfasdfdsafdasfadsfdsafasfdsa";
            // 
            // sandBarManager1
            // 
            this.sandBarManager1.BottomContainer = this.bottomSandBarDock;
            this.sandBarManager1.LeftContainer = this.leftSandBarDock;
            this.sandBarManager1.OwnerForm = this;
            this.sandBarManager1.RightContainer = this.rightSandBarDock;
            this.sandBarManager1.TopContainer = this.topSandBarDock;
            // 
            // bottomSandBarDock
            // 
            this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomSandBarDock.Location = new System.Drawing.Point(0, 545);
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            this.bottomSandBarDock.Size = new System.Drawing.Size(824, 0);
            this.bottomSandBarDock.TabIndex = 14;
            // 
            // leftSandBarDock
            // 
            this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandBarDock.Location = new System.Drawing.Point(0, 80);
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            this.leftSandBarDock.Size = new System.Drawing.Size(0, 465);
            this.leftSandBarDock.TabIndex = 12;
            // 
            // rightSandBarDock
            // 
            this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandBarDock.Location = new System.Drawing.Point(824, 80);
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            this.rightSandBarDock.Size = new System.Drawing.Size(0, 465);
            this.rightSandBarDock.TabIndex = 13;
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.menuBar1);
            this.topSandBarDock.Controls.Add(this.toolBar1);
            this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            this.topSandBarDock.Size = new System.Drawing.Size(824, 80);
            this.topSandBarDock.TabIndex = 15;
            // 
            // menuBar1
            // 
            this.menuBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5,
            this.contextMenuTree,
            this.contextMenuList});
            this.menuBar1.Guid = new System.Guid("8e23dc0d-c394-493e-b947-368c3aba6915");
            this.menuBar1.Location = new System.Drawing.Point(2, 0);
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.Size = new System.Drawing.Size(822, 24);
            this.menuBar1.TabIndex = 0;
            this.menuBar1.Tearable = false;
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.newMenuItem,
            this.menuItem10,
            this.menuItem13,
            this.menuItem14,
            this.menuItem18});
            this.menuItem1.Text = "&File";
            // 
            // newMenuItem
            // 
            this.newMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.menuItem6,
            this.menuItem7});
            this.newMenuItem.Text = "&New";
            // 
            // menuItem6
            // 
            this.menuItem6.Icon = ((System.Drawing.Icon)(resources.GetObject("menuItem6.Icon")));
            this.menuItem6.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuItem6.Text = "New &Contact...";
            this.menuItem6.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Icon = ((System.Drawing.Icon)(resources.GetObject("menuItem7.Icon")));
            this.menuItem7.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
            this.menuItem7.Text = "New &Group...";
            this.menuItem7.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem7_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.BeginGroup = true;
            this.menuItem10.Icon = ((System.Drawing.Icon)(resources.GetObject("menuItem10.Icon")));
            this.menuItem10.Text = "&Properties";
            this.menuItem10.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem10_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.BeginGroup = true;
            this.menuItem13.Text = "&Import...";
            this.menuItem13.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem13_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Text = "&Export...";
            this.menuItem14.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem14_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.BeginGroup = true;
            this.menuItem18.Text = "&Close";
            this.menuItem18.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem18_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.menuItem60,
            this.menuItem11,
            this.menuItem20});
            this.menuItem2.Text = "&Edit";
            // 
            // menuItem60
            // 
            this.menuItem60.Text = "Edit &Contact";
            this.menuItem60.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem60_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Text = "Edit &Group";
            this.menuItem11.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem11_Click_1);
            // 
            // menuItem20
            // 
            this.menuItem20.BeginGroup = true;
            this.menuItem20.Icon = ((System.Drawing.Icon)(resources.GetObject("menuItem20.Icon")));
            this.menuItem20.Text = "&Delete";
            this.menuItem20.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem20_Click_1);
            // 
            // menuItem3
            // 
            this.menuItem3.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.menuItemViewToolbar,
            this.menuItemViewStatusBar,
            this.menuItemViewGroups,
            this.MenuShowSmall,
            this.MenuShowLarge,
            this.MenuShowList,
            this.MenuShowDetail,
            this.menuSortBy,
            this.menuItem36});
            this.menuItem3.Text = "&View";
            // 
            // menuItemViewToolbar
            // 
            this.menuItemViewToolbar.Checked = true;
            this.menuItemViewToolbar.Text = "&Toolbar";
            this.menuItemViewToolbar.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemViewToolbar_Click);
            // 
            // menuItemViewStatusBar
            // 
            this.menuItemViewStatusBar.Checked = true;
            this.menuItemViewStatusBar.Text = "&Status Bar";
            this.menuItemViewStatusBar.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemViewStatusBar_Click);
            // 
            // menuItemViewGroups
            // 
            this.menuItemViewGroups.Checked = true;
            this.menuItemViewGroups.Text = "&Groups";
            this.menuItemViewGroups.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemViewGroups_Click);
            // 
            // MenuShowSmall
            // 
            this.MenuShowSmall.BeginGroup = true;
            this.MenuShowSmall.Text = "S&mall Icons";
            this.MenuShowSmall.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemSmallIcon_Click);
            // 
            // MenuShowLarge
            // 
            this.MenuShowLarge.Text = "L&arge Icons";
            this.MenuShowLarge.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemLargeIcon_Click);
            // 
            // MenuShowList
            // 
            this.MenuShowList.Text = "&List";
            this.MenuShowList.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemList_Click);
            // 
            // MenuShowDetail
            // 
            this.MenuShowDetail.Checked = true;
            this.MenuShowDetail.Text = "&Details";
            this.MenuShowDetail.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemDetail_Click);
            // 
            // menuSortBy
            // 
            this.menuSortBy.BeginGroup = true;
            this.menuSortBy.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.MenuSortName,
            this.menuSortLastName,
            this.MenuSortNickName,
            this.MenuSortMobile,
            this.menuSortEmail,
            this.MenuSortField1,
            this.MenuSortField2,
            this.MenuSortField3,
            this.MenuSortField4,
            this.MenuSortField5,
            this.MenuOrderAsc,
            this.MenuOrderDes});
            this.menuSortBy.Text = "S&ort By";
            // 
            // MenuSortName
            // 
            this.MenuSortName.Checked = true;
            this.MenuSortName.Text = "First Name";
            this.MenuSortName.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortName_Click);
            // 
            // menuSortLastName
            // 
            this.menuSortLastName.Text = "Last Name";
            this.menuSortLastName.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuSortLastName_Activate);
            // 
            // MenuSortNickName
            // 
            this.MenuSortNickName.Text = "Nick Name";
            this.MenuSortNickName.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortNickName_Click);
            // 
            // MenuSortMobile
            // 
            this.MenuSortMobile.Text = "Mobile";
            this.MenuSortMobile.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortMobile_Click);
            // 
            // menuSortEmail
            // 
            this.menuSortEmail.Text = "Email";
            this.menuSortEmail.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuSortEmail_Activate);
            // 
            // MenuSortField1
            // 
            this.MenuSortField1.Text = "CustomField1";
            this.MenuSortField1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortField1_Click);
            // 
            // MenuSortField2
            // 
            this.MenuSortField2.Text = "CustomField2";
            this.MenuSortField2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortField2_Click);
            // 
            // MenuSortField3
            // 
            this.MenuSortField3.Text = "CustomField3";
            this.MenuSortField3.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortField3_Click);
            // 
            // MenuSortField4
            // 
            this.MenuSortField4.Text = "CustomField4";
            this.MenuSortField4.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortField4_Click);
            // 
            // MenuSortField5
            // 
            this.MenuSortField5.Text = "CustomField5";
            this.MenuSortField5.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuSortField5_Click);
            // 
            // MenuOrderAsc
            // 
            this.MenuOrderAsc.BeginGroup = true;
            this.MenuOrderAsc.Checked = true;
            this.MenuOrderAsc.Text = "Ascending";
            this.MenuOrderAsc.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuOrderAsc_Click);
            // 
            // MenuOrderDes
            // 
            this.MenuOrderDes.Text = "Descending";
            this.MenuOrderDes.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.MenuOrderDes_Click);
            // 
            // menuItem36
            // 
            this.menuItem36.BeginGroup = true;
            this.menuItem36.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.menuItem36.Text = "&Refresh";
            this.menuItem36.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem36_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.menuItem37});
            this.menuItem4.Text = "&Tools";
            // 
            // menuItem37
            // 
            this.menuItem37.Icon = ((System.Drawing.Icon)(resources.GetObject("menuItem37.Icon")));
            this.menuItem37.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.menuItem37.Text = "&New SMS Message";
            this.menuItem37.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem37_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.menuItem39});
            this.menuItem5.Text = "&Help";
            // 
            // menuItem39
            // 
            this.menuItem39.Icon = ((System.Drawing.Icon)(resources.GetObject("menuItem39.Icon")));
            this.menuItem39.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.menuItem39.Text = "&Contents And Index";
            this.menuItem39.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem39_Click);
            // 
            // contextMenuTree
            // 
            this.contextMenuTree.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.TCMenu_NewContact,
            this.TCMenu_NewGroup,
            this.TCMenu_EditGroup,
            this.TCMenu_GroupDelete,
            this.TCMenu_GroupProperty,
            this.TCMenu_SendSMS});
            this.contextMenuTree.Text = "(contextMenuTree)";
            this.contextMenuTree.Visible = false;
            // 
            // TCMenu_NewContact
            // 
            this.TCMenu_NewContact.Text = "New Contact";
            this.TCMenu_NewContact.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem42_Click);
            // 
            // TCMenu_NewGroup
            // 
            this.TCMenu_NewGroup.Text = "New Group";
            this.TCMenu_NewGroup.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem8_Click_1);
            // 
            // TCMenu_EditGroup
            // 
            this.TCMenu_EditGroup.BeginGroup = true;
            this.TCMenu_EditGroup.Text = "Edit ";
            this.TCMenu_EditGroup.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.TCMenu_EditGroup_Click);
            // 
            // TCMenu_GroupDelete
            // 
            this.TCMenu_GroupDelete.Text = "Delete";
            this.TCMenu_GroupDelete.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem46_Click);
            // 
            // TCMenu_GroupProperty
            // 
            this.TCMenu_GroupProperty.Text = "Edit Group";
            this.TCMenu_GroupProperty.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem47_Click);
            // 
            // TCMenu_SendSMS
            // 
            this.TCMenu_SendSMS.BeginGroup = true;
            this.TCMenu_SendSMS.Text = "Send SMS";
            this.TCMenu_SendSMS.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.TCMenu_SendSMS_Click);
            // 
            // contextMenuList
            // 
            this.contextMenuList.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.LCmenu_NewContact,
            this.LCMenu_EditContact,
            this.LCMenu_SendSMS,
            this.LCMenu_DeleteContact,
            this.LCMenu_ContactProperty,
            this.menuItem22});
            this.contextMenuList.Text = "(contextMenuList)";
            this.contextMenuList.Visible = false;
            // 
            // LCmenu_NewContact
            // 
            this.LCmenu_NewContact.Text = "New Contact";
            this.LCmenu_NewContact.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem50_Click);
            // 
            // LCMenu_EditContact
            // 
            this.LCMenu_EditContact.BeginGroup = true;
            this.LCMenu_EditContact.Text = "Edit";
            this.LCMenu_EditContact.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.LCMenu_EditContact_Click);
            // 
            // LCMenu_SendSMS
            // 
            this.LCMenu_SendSMS.BeginGroup = true;
            this.LCMenu_SendSMS.Text = "Send SMS";
            this.LCMenu_SendSMS.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem29_Click);
            // 
            // LCMenu_DeleteContact
            // 
            this.LCMenu_DeleteContact.BeginGroup = true;
            this.LCMenu_DeleteContact.Text = "Delete";
            this.LCMenu_DeleteContact.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem56_Click);
            // 
            // LCMenu_ContactProperty
            // 
            this.LCMenu_ContactProperty.Text = "Edit Group";
            this.LCMenu_ContactProperty.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem57_Click);
            // 
            // menuItem22
            // 
            this.menuItem22.BeginGroup = true;
            this.menuItem22.Text = "Show Message";
            this.menuItem22.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem22_Click_1);
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.tbBtnNewContact,
            this.tbBtnNewGroup,
            this.tbBtnProp,
            this.tbBtnDelete,
            this.tbBtnFind,
            this.tbBtnAction,
            this.helpButtonItem});
            this.toolBar1.DockLine = 1;
            this.toolBar1.Guid = new System.Guid("aa94d092-640e-4358-b4f9-e25b0eb8852a");
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(2, 24);
            this.toolBar1.Movable = false;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Size = new System.Drawing.Size(822, 56);
            this.toolBar1.Stretch = true;
            this.toolBar1.TabIndex = 1;
            this.toolBar1.Tearable = false;
            this.toolBar1.TextAlign = TD.SandBar.ToolBarTextAlign.Right;
            this.toolBar1.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // tbBtnNewContact
            // 
            this.tbBtnNewContact.IconSize = new System.Drawing.Size(32, 32);
            this.tbBtnNewContact.ImageIndex = 10;
            this.tbBtnNewContact.Text = "New Contact";
            this.tbBtnNewContact.ToolTipText = "New Contact";
            // 
            // tbBtnNewGroup
            // 
            this.tbBtnNewGroup.BeginGroup = true;
            this.tbBtnNewGroup.ImageIndex = 11;
            this.tbBtnNewGroup.Text = "New Group";
            this.tbBtnNewGroup.ToolTipText = "New Group";
            // 
            // tbBtnProp
            // 
            this.tbBtnProp.BeginGroup = true;
            this.tbBtnProp.ImageIndex = 13;
            this.tbBtnProp.Text = "Edit Group";
            this.tbBtnProp.ToolTipText = "Edit Group";
            // 
            // tbBtnDelete
            // 
            this.tbBtnDelete.BeginGroup = true;
            this.tbBtnDelete.ImageIndex = 8;
            this.tbBtnDelete.Text = "Delete";
            this.tbBtnDelete.ToolTipText = "Delete";
            // 
            // tbBtnFind
            // 
            this.tbBtnFind.BeginGroup = true;
            this.tbBtnFind.ImageIndex = 9;
            this.tbBtnFind.Text = "Find Contacts";
            this.tbBtnFind.ToolTipText = "Find Contacts";
            // 
            // tbBtnAction
            // 
            this.tbBtnAction.BeginGroup = true;
            this.tbBtnAction.ImageIndex = 12;
            this.tbBtnAction.Text = "New SMS";
            this.tbBtnAction.ToolTipText = "New SMS Message";
            // 
            // helpButtonItem
            // 
            this.helpButtonItem.BeginGroup = true;
            this.helpButtonItem.ImageIndex = 14;
            this.helpButtonItem.Text = "Help";
            this.helpButtonItem.ToolTipText = "Help";
            // 
            // pager
            // 
            this.pager.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pager.Location = new System.Drawing.Point(204, 483);
            this.pager.Name = "pager";
            this.pager.Size = new System.Drawing.Size(620, 40);
            this.pager.TabIndex = 12;
            this.pager.Visible = false;
            // 
            // frmAddressBook
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(824, 545);
            this.Controls.Add(this.previewGroupBox1);
            this.Controls.Add(this.MsgPresplitter);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.ContactInoutsplitter);
            this.Controls.Add(this.recipientsListView);
            this.Controls.Add(this.pager);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAddressBook";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contacts";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAddressBook_Closing);
            this.Load += new System.EventHandler(this.frmAddressBook_Load);
            ((System.ComponentModel.ISupportInitialize)(this.listCountPanel)).EndInit();
            this.panel1.ResumeLayout(false);
            this.previewGroupBox1.ResumeLayout(false);
            this.previewPanel.ResumeLayout(false);
            this.errorPanel.ResumeLayout(false);
            this.topSandBarDock.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		
		/// <summary>
		/// File &gt; New Contact (Ctrl+N); the same import check runs again inside OnNewContact and
		/// OnEditContact.
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			// A true result is treated as an import running on another terminal; every guarded
			// handler below shows the same message and does nothing else in that case.
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				OnNewContact();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
			
		}

		private void menuItem18_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				Common.ShowContactForm();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}		
		}

		/// <summary>
		/// File &gt; New Group; the contact node is reloaded and reselected after the dialog
		/// whether or not it was confirmed.
		/// </summary>
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				Common.ShowGroupForm(this);		
				LoadContactNode();
				SelectContactNode();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}		
			
		}

		private void menuItem40_Click(object sender, System.EventArgs e)
		{
			Common.ShowGroupForm(this);
		}

		/// <summary>
		/// Deletes what is selected in the list. With no group selected, or a group whose tag is 0,
		/// the recipients are deleted outright; inside any other group the user chooses between
		/// removing them from that group only (mode 2) and deleting them outright (mode 1).
		/// </summary>
		private void OnDelete()
		{
			// Switching OFF Local Data Sync Timer
			App.Instance.SmsPressForm.LocalDataSync_Timer.Enabled=false; 
			// The finally block turns the sync timer back on even on the early returns below.
			try
			{
				TreeNode ContactNode=null;
				TreeView		 tv;
				tv = this.GetTreeViewObject();

				int SelCount = this.recipientsListView.SelectedItems.Count;
				int SelNodeTag;

				// Only warns when the list itself has focus; an empty selection reached from
				// elsewhere falls through to the checks below.
				if ( this.recipientsListView.ContainsFocus && this.recipientsListView.SelectedItems.Count <= 0 )
				{
					App.Instance.UserWarning(this, "Please select group/contact to be deleted.");
					return;
				}

				// SelNodeTag is assigned only when a node is selected, because || stops at the
				// null test; a Tag that is not an integer throws FormatException here.
				if ( tv.SelectedNode == null || ( SelNodeTag = int.Parse(tv.SelectedNode.Tag.ToString()) ) == 0)
				{
					this.Cursor = Cursors.WaitCursor;
					this.DeleteSelectedRecipients(tv);
					if(this.nodesDeleted)
					{
						this.LoadContactNode();
					}
					this.Cursor = Cursors.Default;
					return;
				}

				ContactNode = tv.SelectedNode;

				// The dialog gets this form so it can refer back to it; its iContactRemoveMode is
				// read after it closes, and any value other than 1 or 2 leaves everything
				// unchanged.
				Melbevik.SmsPress.Forms.AskContactRemovalMode frmContactRemoveMode = new Melbevik.SmsPress.Forms.AskContactRemovalMode();
				frmContactRemoveMode.frmAddressBookForm = this;

				frmContactRemoveMode.ShowDialog();

				int ContactRemoveMode = 0;
				ContactRemoveMode=frmContactRemoveMode.iContactRemoveMode;
				switch( ContactRemoveMode )
				{
					case 2:

						this.Cursor = Cursors.WaitCursor;

						IDbConnection Conn;
						IDbCommand DelCmd;
						// Both lists are built with a trailing comma that TrimEnd removes:
						// contacts 4 and 7 give "4,7," and then "4,7" inside the IN clause.
						StringBuilder Ids = new StringBuilder();
						StringBuilder GroupIds = new StringBuilder();

						Conn = DatabaseManager.Instance.CreateDbConnection();
						DelCmd = DatabaseManager.Instance.CreateCommand();
						DelCmd.Connection = Conn;
						DelCmd.CommandType = CommandType.Text;

						foreach(RecipientListViewItem	lvItem in this.recipientsListView.SelectedItems)
						{
							// Distribution items in the list are groups nested in the selected
							// group, so their links live in t_distributiongroup rather than
							// t_groupcontacts.
							if( lvItem.Recipient.GetRecipientType() == Recipient.RecipientType.Distribution )
							{
								GroupIds.Append( lvItem.Recipient.ID + ",");
							}
							else
							{
								Ids.Append( lvItem.Recipient.ID + ",");
							}
							// Without a pager the row is taken straight out of the list; with one,
							// the pager is told so its own item store drops the row as well.
							if( this.pager == null )
							{
								lvItem.Remove();
							}
							else
							{
								this.pager.DeleteItem(lvItem);
							}
						}

						if ( GroupIds.ToString().Length > 0 )
						{
							// Removes only the parent-to-child links from the selected group; the
							// nested groups themselves are not deleted.
							DelCmd.CommandText="delete from t_distributiongroup where parentgroup_id=" 
								+ int.Parse(tv.SelectedNode.Tag.ToString()) +
								" and group_id in ("+ GroupIds.ToString().TrimEnd(',') +")";
							DelCmd.ExecuteNonQuery();
							
						}

						if ( Ids.ToString().Length > 0 )
						{
							// Removes only the memberships in the selected group; the contact
							// records stay and remain visible under other groups.
							DelCmd.CommandText="delete from t_groupcontacts where group_id=" 
								+ int.Parse(tv.SelectedNode.Tag.ToString()) +
								" and contact_id in ("+ Ids.ToString().TrimEnd(',') +")";
							DelCmd.ExecuteNonQuery();
							
						}

						if( this.pager != null )
						{
							this.pager.Refresh();
						}
	
						DelCmd.Dispose();
						DatabaseManager.Instance.CloseDbConnection(Conn);
						// Subtracts SelCount, which counts nested groups as well as contacts, from
						// the number shown in the selected node's text.
						this.UpdateItemCount(tv, SelCount, ContactNode);
						this.Cursor = Cursors.Default;
						break;
					case 1:
						// Full deletion; the contact node is reloaded afterwards so all group
						// counts are rebuilt.
						this.DeleteSelectedRecipients(tv);
						this.LoadContactNode();
						break;
					default:
						break;
				}
			}
			finally
			{
				// Switching ON Local Data Sync Timer
				App.Instance.SmsPressForm.LocalDataSync_Timer.Enabled=App.nw;
			}
		}

		/// <summary>
		/// Asks RecipientManager to remove and delete the selected recipients and, on success,
		/// refreshes the counts shown in tree node text. SelCount is read before that call so it
		/// reflects the selection the user confirmed.
		/// </summary>
		private void DeleteSelectedRecipients(TreeView tv)
		{
			TreeNode ContactNode=null;
			int SelCount = this.recipientsListView.SelectedItems.Count;

			if ( recipientManager.RemoveAndDeleteRecipients() ) 
			{
				TreeNode xxNode=null;
				this.nodesDeleted = true;
				// Exact type test: the plain address book keeps its contacts under the first root
				// node, while a derived form uses the second child of the first root.
				if( this.GetType() == typeof(frmAddressBook) )
				{
					xxNode	  = tv.Nodes[0];
					ContactNode		= tv.Nodes[0];
				}
				else
				{
					xxNode			= tv.Nodes[0].Nodes[1];
					ContactNode		= tv.Nodes[0].Nodes[1];
				}

				// Recounts every group from the database first, then subtracts the deleted number
				// from the contact node's own count.
				this.UpdateGroupNodeCount(tv, ContactNode);
				this.UpdateItemCount(tv, SelCount, xxNode);
			}
			else
			{
				this.nodesDeleted = false;
			}
		}

		/// <summary>
		/// Returns one row per group with the number of selected contacts in it; with nothing
		/// selected it returns an empty DataTable with no columns and never touches the database.
		/// </summary>
		private DataTable GetSelectedContactTable()
		{
			string Ids="";
			DataTable tb = new DataTable();
			foreach (ListViewItem lstItem in this.recipientsListView.SelectedItems)
			{
				RecipientListViewItem item = (RecipientListViewItem) lstItem;
				// Comma goes before every ID but the first, so IDs 3 and 9 give "3,9" with no
				// trailing comma.
				if ( Ids != "" )
				{
					Ids += ",";
				}
				Ids += item.Recipient.ID.ToString();
			}
			if ( Ids!="" )
			{
				string sql = "select group_id,count(contact_id) as cnt" 
					+ " from t_groupcontacts where contact_id in ("+ Ids +") group by group_id";
				IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
				DbDataAdapter da=DatabaseManager.Instance.CreateDataAdapter(sql, conn);
				DataSet ds=new DataSet();
				da.Fill(ds);
				tb=ds.Tables[0];
				da.Dispose();
				DatabaseManager.Instance.CloseDbConnection(conn);

			}
			return tb;
		}

		/// <summary>
		/// Recounts members per group from t_groupcontacts and rewrites the "(n)" suffix in
		/// matching node text under ContactNode. Nodes are found by Common.GetTreeNode from the
		/// group_id value; nodes not found are skipped.
		/// </summary>
		private void UpdateGroupNodeCount(System.Windows.Forms.TreeView tv, TreeNode ContactNode)
		{
			string sql = "select group_id,count(contact_id) as cnt" 
				+ " from t_groupcontacts group by group_id";
			IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
			DbDataAdapter da=DatabaseManager.Instance.CreateDataAdapter(sql, conn);
			DataTable gContactTable=new DataTable();
			da.Fill(gContactTable);
			da.Dispose();
			DatabaseManager.Instance.CloseDbConnection(conn);

			// BeginUpdate and EndUpdate keep the tree from repainting once per rewritten node.
			tv.BeginUpdate();
			for ( int yy=0; yy<gContactTable.Rows.Count; yy++)
			{
				int ContactCount = System.Convert.ToInt32(
					gContactTable.Rows[yy]["cnt"].ToString() );
				TreeNode node=Common.GetTreeNode(ContactNode, gContactTable.Rows[yy]["group_id"].ToString());
				if ( node != null)
				{
					string str = node.Text;
					// Only text already ending in ")" is rewritten: "Friends (5)" with a count of
					// 3 becomes "Friends (3)", and with a count of 0 the space before "(" is cut
					// too, giving "Friends".
					if ( str.EndsWith(")") )
					{
						if ( ContactCount > 0 )
						{
							str = str.Substring(0,str.IndexOf("(")) + "(" + ContactCount + ")";
						}
						else
						{
							str = str.Substring(0,str.IndexOf("(")-1);
						}
						node.Text=str;
					}
				}

			}
			tv.EndUpdate();
		}




		/// <summary>
		/// Reads the number inside the node's "(n)" suffix, subtracts selCount and writes the text
		/// back; text without the suffix is left unchanged and the count stays 0.
		/// </summary>
		protected void UpdateItemCount(TreeView tv, int selCount, TreeNode SelNode)
		{
			int ContactCount=0;
			tv.BeginUpdate();
			string str = SelNode.Text;
			if ( str.EndsWith(")") )
			{
				// For "Friends (5)", "(" is at 8, so the digits start at 9 and run 10 - 9 = 1
				// character, giving 5; with selCount 2 the text becomes "Friends (3)", and with
				// selCount 5 or more it becomes "Friends".
				int iBoutPos = str.IndexOf("(") + 1;
				int iBoutLength = str.IndexOf(")") - iBoutPos;
				ContactCount = System.Convert.ToInt32(str.Substring(iBoutPos,iBoutLength));
				ContactCount = ContactCount - selCount;
				if ( ContactCount > 0 )
				{
					str =  str.Substring(0,str.IndexOf("(")) + "(" + ContactCount + ")";
				}
				else
				{
					str =  str.Substring(0,str.IndexOf("(")-1);
				}
				SelNode.Text=str;
			}
			tv.EndUpdate();

			// Exact type match, so the main form's info label and status panel are updated only
			// when this code runs as SmsPressForm.
			if ( this.GetType() == typeof(SmsPressForm) )
			{
				App.Instance.SmsPressForm.infoLabel.Text = SelNode.Text;
				App.Instance.SmsPressForm.mainStatusBarPanel.Text = ContactCount.ToString() + "items";
			}
		}


		/// <summary>
		/// Opens an empty group dialog for a new group; on OK the tree is cleared and rebuilt and
		/// the derived-form hooks reload and reselect the contact node.
		/// </summary>
		protected void OnEditGroup()
		{
			frmGroupDetails frmGroup = new frmGroupDetails();
			frmGroup.RecipientsList = this.recipientsList;
			DialogResult dlgResult = frmGroup.ShowDialog(this);
			if (dlgResult == DialogResult.OK) 
			{
				treeView1.Nodes.Clear();
				objCTreeView.PopulateTree(treeView1);
				this.LoadContactNode();
				this.SelectContactNode();
			}
		}

		

		private void OnUpdateRecipients() 
		{
		}


		protected void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
				TreeView		 tv;
				tv = this.GetTreeViewObject();			
		}

		/// <summary>
		/// Opens the find dialog and, if it reports that the address book changed, rebuilds the
		/// tree and reloads the list for the group that was selected before.
		/// </summary>
		protected void DoFind()
		{
			frmFindControl find=new frmFindControl();
			find.ShowDialog();
			if ( find.IsAddressBookUpdated )
			{
				int yy=0;

				if( this.treeView1.SelectedNode != null)
				{
					// The selected group's tag is captured before PopulateTree rebuilds the nodes,
					// since the old node objects are gone afterwards.
					yy=int.Parse(treeView1.SelectedNode.Tag.ToString().Trim());
				}

				objCTreeView.PopulateTree(this.treeView1);
				// Only the direct children of the first root are searched, so a group nested
				// deeper is not reselected.
				foreach ( TreeNode node in treeView1.Nodes[0].Nodes )
				{
					if ( int.Parse(node.Tag.ToString().Trim()) == yy)
					{
						treeView1.SelectedNode = node;
						break;
					}
				}
				if ( treeView1.SelectedNode != null )
				{
					// Tags 0 and 1 both load with 0; any larger tag loads that group's recipients.
					if ( yy > 1)
					{
						recipientManager.LoadRecipients(yy);
					}
					else
					{
						recipientManager.LoadRecipients(0);
					}
				}
				else
				{
					recipientManager.LoadRecipients(0);
				}
			}
		}

		/// <summary>
		/// Opens the message editor for the selected list rows and then shows the sender form.
		/// </summary>
		protected void SendSMS()
		{
			// When Common.BulkRecipientsSelected returns true for this selection count, nothing is
			// opened.
			if( Common.BulkRecipientsSelected(1000,0,this.recipientsListView.SelectedItems.Count) )
				return;

			// The Recipient objects of the selected rows are gathered into a new list, so rows
			// deselected later do not change what the editor received.
			ArrayList recipients=new ArrayList();
			foreach (ListViewItem lstItem in this.recipientsListView.SelectedItems)
			{
				RecipientListViewItem item = (RecipientListViewItem) lstItem;
				Recipient recipient = item.Recipient;
				recipients.Add(recipient);				
			}
			SendMessageForm editMessageForm=new SendMessageForm();
			editMessageForm.recipientsList=recipients;
			editMessageForm.OnUpdateRecipients();
			editMessageForm.ShowDialog();
			// Runs after the modal editor closes, whatever the user chose in it.
			MessageMTSender.Instance.ShowSenderForm();
			
		}

		public void OnNewContact()
		{
			TreeView tv = this.GetTreeViewObject();
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				this.OnEditContact(tv, null);
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}
		/// <summary>
		/// A null contactRecipient means a new contact: it is saved through RecipientManager and,
		/// if a group other than tag "0" is selected, linked to that group in t_groupcontacts. A
		/// non-null one is updated in place.
		/// </summary>
		protected void OnEditContact(TreeView tv, ContactRecipient contactRecipient) 
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				ContactPropertiesDialog contactDetails = new ContactPropertiesDialog();			
				contactDetails.ContactRecipient = contactRecipient;
				DialogResult dlgResult = contactDetails.ShowDialog(this);
				if (dlgResult == DialogResult.OK) 
				{
					// Adding new contact
					if (contactRecipient == null) 
					{
						// saving in container (linked list)
						bool b = recipientManager.AddAndSaveRecipient(contactDetails.ContactRecipient);
						if ( !b ) { return; }
						// Tag comparison is on the string "0"; under that node, or with no node
						// selected, the new contact is saved without any group link.
						if ( tv.SelectedNode != null && tv.SelectedNode.Tag.ToString() != "0" )
						{
							TreeNode xNode = tv.SelectedNode;
							// saving in the persistance
							IDbConnection Conn = DatabaseManager.Instance.CreateDbConnection();
							string strQuery;
							// The contact's ID is read only after AddAndSaveRecipient has returned
							// true, and the group ID is parsed from the selected node's tag.
							strQuery = "insert into t_groupcontacts(group_id,contact_id) values("
								+ int.Parse(tv.SelectedNode.Tag.ToString()) + "," + contactDetails.ContactRecipient.ID.ToString() +")";
							IDbCommand SelCmd = DatabaseManager.Instance.CreateCommand(strQuery, Conn);
							SelCmd.CommandType = CommandType.Text;
							SelCmd.ExecuteNonQuery();
							SelCmd.Dispose();
							DatabaseManager.Instance.CloseDbConnection(Conn);
						}				
						return;
					}
		
					// updating existing contact
					bool bNew = recipientManager.UpdateAndSaveRecipient(contactDetails.ContactRecipient);
					if ( !bNew ) { return; }
				}
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}

		
			
		}

		private void menuItem24_Click(object sender, System.EventArgs e)
		{
			Common.ShowSearchForm();
		}

		/// <summary>
		/// File &gt; Import: CmdImport is passed as the inner command to CmdGetMutex together with
		/// the "Import" name, the app's import mutex key, a message naming this machine and 600;
		/// executing the outer command is all this handler does.
		/// </summary>
		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			ICmd cmdImport = new CmdImport(this);
			ICmd cmdMutex = new CmdGetMutex("Import", App.Instance.mutex_IMPORT_Key, true, "Import process is active on another machine " + App.Instance.MachineName, cmdImport,600);
			cmdMutex.Execute();
		}

		/// <summary>
		/// Shows the import wizard and, only on OK, rebuilds this tree, reloads and reselects the
		/// contact node and reloads the list with 0.
		/// </summary>
		public void ShowImportWizard()
		{
			frmImportWizard dlgImport = new frmImportWizard();
			if (dlgImport.ShowDialog() == DialogResult.OK) {
				objCTreeView.PopulateTree(this.treeView1);	
				this.LoadContactNode();
				this.SelectContactNode();
				recipientManager.LoadRecipients(0);
			}
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			frmExportWizard dlgExport = new frmExportWizard();
			dlgExport.ShowDialog();
		}

		private void LoadAllFolders()
		{
			ContactManager.Instance.LoadAllFolders();
		}

		/// <summary>
		/// Sets up menus, the toolbar renderer, the tree and the two managers. The tree is
		/// populated before ContactManager and RecipientManager are created, and the list gets its
		/// column sorter before being switched to DockStyle.Fill.
		/// </summary>
		private void frmAddressBook_Load(object sender, System.EventArgs e)
		{
			
			// Send SMS entries follow the user's activation state from the start; later selection
			// changes keep applying the same rule.
			this.EnableActivationItems(App.Instance.User.IsProductActivated);
			this.EnableViewGroupsMenu();

			// The renderer is made active before its colours are set; the same first colour also
			// fills the owner-drawn status panel.
			TD.SandBar.Office2003Renderer render= new TD.SandBar.Office2003Renderer();
			this.sandBarManager1.SetActiveRenderer(render);

			render.BackgroundGradientColor1  = System.Drawing.Color.FromArgb(181,174,198);
			render.BackgroundGradientColor2  = System.Drawing.Color.FromArgb(222,219,231);

			render.ToolBarGradientColor1  = System.Drawing.Color.FromArgb(181,174,198);
			render.ToolBarGradientColor2  = System.Drawing.Color.FromArgb(222,219,231);
			
			render.ActionsButtonColor  = System.Drawing.Color.FromArgb(129,5,11);

			objCTreeView = new CTreeView();			
			objCTreeView.PopulateTree(this.treeView1);
			ContactManager.Instance.Initialize(this, this.treeView1, this.recipientsListView);		
			
			// From here on, LoadRecipients fills recipientsListView through the pager given here.
			recipientManager = new RecipientManager(this, this.recipientsListView, this.pager);
		

			((TD.SandBar.ToolbarItemBase)this.MenuSortField1).Text = MergeFieldManager.Instance.GetCustomField(0).Name;
			((TD.SandBar.ToolbarItemBase)this.MenuSortField2).Text = MergeFieldManager.Instance.GetCustomField(1).Name;
			((TD.SandBar.ToolbarItemBase)this.MenuSortField3).Text = MergeFieldManager.Instance.GetCustomField(2).Name;
			((TD.SandBar.ToolbarItemBase)this.MenuSortField4).Text = MergeFieldManager.Instance.GetCustomField(3).Name;
			((TD.SandBar.ToolbarItemBase)this.MenuSortField5).Text = MergeFieldManager.Instance.GetCustomField(4).Name;

			// Ascending or Descending order on the basis of subitem selection
			this.recipientsListView.ListViewItemSorter = this.TheColumnSorter;

			// set the listview dock value here.
			// initially it was set to left to make the panels work
			this.recipientsListView.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Compared by type name, so only SmsPressForm hides the Groups toggle; every other type
		/// shows it.
		/// </summary>
		private void EnableViewGroupsMenu()
		{
			if(this.GetType().Name == "SmsPressForm")
			{
				this.menuItemViewGroups.Visible=false;
			}
			else
			{
				this.menuItemViewGroups.Visible=true;
			}

		}

		private void menuItem43_Click(object sender, System.EventArgs e)
		{
			Common.ShowContactForm();
		}

		private void menuItem44_Click(object sender, System.EventArgs e)
		{
			Common.ShowGroupForm(this);
		}

		private void menuItem49_Click(object sender, System.EventArgs e)
		{
			Common.ShowSearchForm();
		}

		private void menuItem51_Click(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// The list context-menu Delete; it has no import check of its own, unlike the edit paths.
		/// </summary>
		private void menuItem56_Click(object sender, System.EventArgs e)
		{
			this.OnDelete();
		}

		private void menuItem59_Click(object sender, System.EventArgs e)
		{
			Common.ShowSearchForm();
		}

		private void menuItem53_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem54_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem19_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem20_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem22_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("All Contacts in the currently active group will be selected.\nYou can either delete the selected contacts or copy them.");
		}

		/// <summary>
		/// Edit &gt; Edit Contact goes through ShowProperty, which repeats the import check before
		/// Edit_Contact.
		/// </summary>
		private void menuItem60_Click(object sender, System.EventArgs e)
		{
			this.ShowProperty();
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Tree context-menu Delete. The tree is chosen by exact type name, and DeleteGroup repeats
		/// the import check before asking for confirmation.
		/// </summary>
		private void menuItem46_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				TreeView		 tv = null;
				if(this.GetType().Name == "SmsPressForm" )
				{
					SmsPressForm smsPressForm = (SmsPressForm) this;
					tv = smsPressForm.foldersTreeView;
				}
				if(this.GetType().Name == "frmAddressBook" )
				{
					tv = treeView1;
				}
				this.DeleteGroup(tv);
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		/// <summary>
		/// Deletes the selected tree group after confirmation. The node with tag 0 is refused with
		/// a warning, and with no node selected nothing happens, warning first only when the tree
		/// has focus.
		/// </summary>
		protected void DeleteGroup( TreeView	tv )
		{
			// Switching OFF Local Data Sync Timer
			App.Instance.SmsPressForm.LocalDataSync_Timer.Enabled=false; 
			try
			{
				if ( tv.ContainsFocus && tv.SelectedNode == null )
				{
					App.Instance.UserWarning(this, "Please select group/contact to be deleted.");
					return;
				}
				if ( tv.SelectedNode == null ) { return; }
				if ( int.Parse(tv.SelectedNode.Tag.ToString()) == 0 )
				{
					App.Instance.UserWarning(this, "Please select group/contact to be deleted.");
					return;
				}
			
				if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
				{
					DialogResult dlgResult = App.Instance.UserYesNo(this, "Are you sure you want to delete selected group?");
				
					if(dlgResult == DialogResult.Yes)
					{
						// The group's row is deleted through DistributionRecipient and its node is
						// removed from this tree; the main form's tree is repopulated only when
						// this is the plain address book.
						DistributionRecipient distRecipient = new DistributionRecipient(int.Parse(tv.SelectedNode.Tag.ToString()));
						distRecipient.Delete();
						tv.SelectedNode.Remove();
						tv.Refresh();
						App.Instance.UserInfo(this, "Group Deleted successfully.");
						distRecipient = null;
						if(this.GetType().Name == "frmAddressBook" )
						{
							objCTreeView.PopulateTree(App.Instance.SmsPressForm.treeView1);	
							App.Instance.SmsPressForm.LoadContactNode();
						}
					}
				}
				else
				{
					MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

				}
			}
			finally
			{
				// Switching ON Local Data Sync Timer
				App.Instance.SmsPressForm.LocalDataSync_Timer.Enabled=App.nw;
			}
		}



		/// <summary>
		/// A right-click refreshes the enabled state of the list menus before the attached context
		/// menu opens.
		/// </summary>
		private void recipientsListView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MouseButtons mouseButtons = e.Button;
			if (mouseButtons == MouseButtons.Right)
			{
				this.CheckRecipient();
				this.DisableContextMenus();
				return;
			}
		}

		/// <summary>
		/// Every selection change recomputes menu states and rewrites the status-bar count.
		/// </summary>
		private void recipientsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.CheckRecipient();
			this.DisableContextMenus();

			this.OnFolderContactCountChanged(this.recipientsListView);
		}

		private void recipientsListView_GotFocus(object objSender, System.EventArgs ea)
		{
			// Make sure that 2 items are not highlighted simultaneously.
			foreach (ListViewItem item in this.recipientsListView.Items) 
			{
				item.BackColor = Color.White;
			}		
		}

		/// <summary>
		/// Double-click opens the first selected row for editing, group or contact.
		/// </summary>
		private void recipientsListView_DoubleClick(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				this.Edit_Contact();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		/// <summary>
		/// Delete on the list is refused with "Access Denied." for a network user whose RoleCode is
		/// "msg"; any other user reaches OnDelete.
		/// </summary>
		private void recipientsListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) 
			{
				case Keys.Delete:
					if ( App.Instance.NetworkUser!= null && App.Instance.NetworkUser.RoleCode == "msg" )
					{
						App.Instance.UserInfo(this, "Access Denied.");
						break;
					}
					this.OnDelete();
					break;
					
			}
		}

		/// <summary>
		/// Clicking the sorted column flips between ascending (0) and descending (1); clicking
		/// another column sorts it ascending. The order menu checks are set before SortList because
		/// SortList reads the order back from MenuOrderDes.Checked.
		/// </summary>
		private void recipientsListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{	
			try
			{
				this.CurrentSortColumnNo = e.Column;
				// Check if the user clicked on the same column to change the sort direction
				if ( this.TheColumnSorter.CurrentColumn == e.Column )
				{
					if ( this.TheColumnSorter.SortingOrder == 0 )
					{
						this.TheColumnSorter.SortingOrder = 1;
						this.MenuOrderDes.Checked= true;
						this.MenuOrderAsc.Checked=false;
					}
					else
					{
						this.TheColumnSorter.SortingOrder = 0;
						this.MenuOrderAsc.Checked= true;
						this.MenuOrderDes.Checked=false;
					}
				}
				else
				{
					this.TheColumnSorter.CurrentColumn = e.Column;
					this.TheColumnSorter.SortingOrder = 0;
					this.MenuOrderAsc.Checked= true;
					this.MenuOrderDes.Checked=false;
				}
				// The column index is also the index of the matching Sort By menu item, which
				// SortList checks.
				this.SortList(e.Column);
				
				// Updating header with specifc arrow for current sorting mode
				App.SetSortArrow(recipientsListView, e.Column, this.TheColumnSorter.SortingOrder);
		
			}
			catch(Exception)
			{
				// On any failure the list falls back to sorting by the first column in whatever
				// order the sorter holds.
				this.TheColumnSorter.CurrentColumn = 0;
				this.recipientsListView.Sort();
			}
		}

		/// <summary>
		/// Right-clicking empty tree space removes the context menu so none appears; right-clicking
		/// a node reattaches it and selects that node, which runs AfterSelect and reloads the list.
		/// </summary>
		protected void HandleRightClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{ 
			this.DisableContextMenus();

			TreeView t = (TreeView) sender;
			if ( t.GetNodeAt(e.X, e.Y) == null )
			{
				t.ContextMenu = null;
				return;
			}
			t.ContextMenu=this.old_contextMenuTree;

			t.SelectedNode = t.GetNodeAt(e.X, e.Y);			
		}

		/// <summary>
		/// Icon and list views allow sorting by first name only, so HideSortColumn(0) disables the
		/// other sort items and re-sorts by column 0.
		/// </summary>
		private void menuItemSmallIcon_Click(object sender, System.EventArgs e)
		{
			this.MenuShowSmall.Checked=true;
			this.MenuShowLarge.Checked=false;
			this.MenuShowList.Checked=false;
			this.MenuShowDetail.Checked=false;
			this.HideSortColumn(0);
			Common.ChangeListView(this.recipientsListView, "small");
		}

		/// <summary>
		/// Mode 0 disables Sort By items 1 to 9 (Last Name through the fifth custom field) and
		/// sorts by column 0; any other mode only re-enables them, leaving the current sort.
		/// </summary>
		private void HideSortColumn( int Mode )
		{
			this.MenuSortName.Checked=true;
			for ( int loopCtr=1; loopCtr < 10; loopCtr++ )
			{
				if ( Mode == 0 )	// All other views except details view
				{
					this.menuSortBy.Checked=false;
					this.menuSortBy.MenuItems[loopCtr].Enabled=false;
				}
				else	// Details View
				{
					this.menuSortBy.MenuItems[loopCtr].Enabled=true;
				}
			}
			if ( Mode == 0 )
			{
				this.SortList(0);
			}
		}


		private void menuItemLargeIcon_Click(object sender, System.EventArgs e)
		{
			this.MenuShowSmall.Checked=false;
			this.MenuShowLarge.Checked=true;
			this.MenuShowList.Checked=false;
			this.MenuShowDetail.Checked=false;
			this.HideSortColumn(0);
			Common.ChangeListView(this.recipientsListView, "large");		
		}

		private void menuItemList_Click(object sender, System.EventArgs e)
		{
			this.MenuShowSmall.Checked=false;
			this.MenuShowLarge.Checked=false;
			this.MenuShowList.Checked=true;
			this.MenuShowDetail.Checked=false;
			this.HideSortColumn(0);
			Common.ChangeListView(this.recipientsListView, "list");		
		}


		/// <summary>
		/// Details view re-enables the sort items without re-sorting.
		/// </summary>
		private void menuItemDetail_Click(object sender, System.EventArgs e)
		{
			this.MenuShowSmall.Checked=false;
			this.MenuShowLarge.Checked=false;
			this.MenuShowList.Checked=false;
			this.MenuShowDetail.Checked=true;
			this.HideSortColumn(1);
			Common.ChangeListView(this.recipientsListView, "detail");
		}

		private void menuItem47_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				TreeView tv = this.GetTreeViewObject();
				this.Edit_Group(tv);
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		/// <summary>
		/// The list menu's "Edit Group" item calls Edit_Contact, which opens the group dialog when
		/// the first selected row is a group and the contact dialog otherwise.
		/// </summary>
		private void menuItem57_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				this.Edit_Contact();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		private void menuItem41_Click(object sender, System.EventArgs e)
		{
			Common.DoSendSMS();
		}

		private void menuItem30_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The three View toggles flip their check mark and the matching control's visibility
		/// together, so the two always agree.
		/// </summary>
		private void menuItemViewToolbar_Click(object sender, System.EventArgs e)
		{
			if(this.menuItemViewToolbar.Checked)
			{
				this.menuItemViewToolbar.Checked=false;
				this.toolBar1.Visible=false;
			}
			else
			{
				this.menuItemViewToolbar.Checked=true;
				this.toolBar1.Visible=true;
			}
		}

		private void menuItemViewStatusBar_Click(object sender, System.EventArgs e)
		{
			if(this.menuItemViewStatusBar.Checked)
			{
				this.menuItemViewStatusBar.Checked=false;
				this.statusBar1.Visible=false;
			}
			else
			{
				this.menuItemViewStatusBar.Checked=true;
				this.statusBar1.Visible=true;
			}
		}

		private void menuItemViewGroups_Click(object sender, System.EventArgs e)
		{
			if(this.menuItemViewGroups.Checked)
			{
				this.menuItemViewGroups.Checked=false;
				this.treeView1.Visible=false;
			}
			else
			{
				this.menuItemViewGroups.Checked=true;
				this.treeView1.Visible=true;
			}
		}

		private void menuItem38_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem37_Click(object sender, System.EventArgs e)
		{
			this.SendSMS();
		}

		private void menuItem29_Click(object sender, System.EventArgs e)
		{
			this.SendSMS();
		}

		private void menuItem50_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				this.OnNewContact();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		private void menuItem42_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				this.OnNewContact();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		/// <summary>
		/// Tree context-menu New Group: on OK this tree is repopulated, then the plain address book
		/// also refreshes the main form's tree, while a derived form reloads its own contact node.
		/// </summary>
		protected void menuItem8_Click_1(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				frmGroupDetails f = new frmGroupDetails();
				DialogResult dlgResult = f.ShowDialog(this);
				if (dlgResult == DialogResult.OK)
				{
					objCTreeView.PopulateTree(this.treeView1);
					if( this.GetType().Name=="frmAddressBook")
					{
						objCTreeView.PopulateTree(App.Instance.SmsPressForm.treeView1);
						App.Instance.SmsPressForm.LoadContactNode();							
					}
					else
					{
						this.LoadContactNode();
						this.SelectContactNode();
					}
				}
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		/// <summary>
		/// Empty here; called after tree rebuilds so a derived form can override it to reload its
		/// contact node.
		/// </summary>
		public virtual void LoadContactNode()
		{
		}

		/// <summary>
		/// Empty here; paired with LoadContactNode so a derived form can reselect its contact node
		/// after a rebuild.
		/// </summary>
		public virtual void SelectContactNode()
		{
		}

		/// <summary>
		/// Edits only the first selected row: a distribution row opens the group dialog by its ID,
		/// anything else is cast to ContactRecipient and passed to OnEditContact.
		/// </summary>
		private void Edit_Contact()
		{
			
			if (this.recipientsListView.SelectedItems.Count <= 0) 
			{
				App.Instance.UserWarning(this, "Please select group/contact to be modified");
				return;
			}
			RecipientListViewItem item = (RecipientListViewItem) this.recipientsListView.SelectedItems[0];
			DialogResult dlgResult;
			if (item.Recipient.GetRecipientType() == Recipient.RecipientType.Distribution) 
			{
				frmGroupDetails groupDetails = new frmGroupDetails(item.Recipient.ID);
				// The dialog result is stored in this form's DialogResult and read back on the
				// next line.
				this.DialogResult = groupDetails.ShowDialog(this);
				if (this.DialogResult == DialogResult.OK) 
				{
					if ( this.treeView1.SelectedNode != null )
					{
						// The list is reloaded from the selected node's tag before Nodes.Clear
						// removes that node.
						recipientManager.LoadRecipients(int.Parse(this.treeView1.SelectedNode.Tag.ToString()));
						treeView1.Nodes.Clear();
						objCTreeView.PopulateTree(treeView1);
						treeView1.Refresh();
					}
					else
					{
						recipientManager.LoadRecipients(0);
					}
				}
			}
			else 
			{
				item = (RecipientListViewItem) this.recipientsListView.SelectedItems[0];
				ContactRecipient contactRecipient = (ContactRecipient) item.Recipient;
				this.OnEditContact(this.treeView1, contactRecipient);
			}
			
		}



		private void ShowProperty()
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				this.Edit_Contact();		
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}

		}

		private void treeView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			HandleTreeViewKeyDown(sender, e);
		}

		/// <summary>
		/// Delete on the tree is refused for a network user whose RoleCode is "msg"; otherwise the
		/// selected group goes through DeleteGroup.
		/// </summary>
		private void HandleTreeViewKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TreeView t = (TreeView) sender;
			switch (e.KeyCode) 
			{
					
				case Keys.Delete:
					if ( App.Instance.NetworkUser!= null && App.Instance.NetworkUser.RoleCode == "msg" )
					{
						App.Instance.UserInfo(this, "Access Denied.");
						break;
					}
					this.DeleteGroup(t);
					break;
			}
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			DoOnSelect(sender, e);
		}

		private void treeView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MouseButtons mouseButtons = e.Button;
			if (mouseButtons == MouseButtons.Right) 
			{
				this.HandleRightClick(sender, e);
			}
			if ( this.treeView1.SelectedNode == this.treeView1.GetNodeAt(e.X, e.Y) )
			{
			}
		}

		/// <summary>
		/// Runs after every tree selection: enables group actions unless the node's tag is "0",
		/// reloads the list for the node's tag and updates the item count. Group Send SMS is
		/// further tied to the activation state.
		/// </summary>
		public void DoOnSelect(object sender, TreeViewEventArgs e)
		{
			TreeView t = (TreeView) sender;
			if ( t.SelectedNode.Tag.ToString() =="0")
			{
				this.old_TCMenu_EditGroup.Enabled=false;
				this.old_TCMenu_GroupDelete.Enabled=false;
				this.old_TCMenu_GroupProperty.Enabled=false;
				this.menuItem10.Enabled = false;
				this.old_TCMenu_SendSMS.Enabled=false;
				this.tbBtnProp.Enabled=false;
			}
			else
			{
				this.old_TCMenu_EditGroup.Enabled=true;
				this.old_TCMenu_GroupDelete.Enabled=true;
				this.old_TCMenu_GroupProperty.Enabled=true;
				if ( ! App.Instance.User.IsProductActivated )
					this.old_TCMenu_SendSMS.Enabled=false;
				else
					this.old_TCMenu_SendSMS.Enabled=true;

				this.menuItem10.Enabled = true;
				this.tbBtnProp.Enabled=true;
			}
			// Any tag that is not an integer throws here, since int.Parse is used directly.
			recipientManager.LoadRecipients(int.Parse(
				e.Node.Tag.ToString()
				));
			// The plain address book writes the count to its own status bar; a derived form passes
			// the total to SmsPressForm.OnFolderDocumentCountChanged.
			if( this.GetType().Name == "frmAddressBook" )
			{
				this.OnFolderContactCountChanged(this.recipientsListView);
			}
			else
			{
				SmsPressForm f = (SmsPressForm) this;
				int iTotalRecordsInFolder;
				// pager.Count() is used whenever a pager exists, the list's own item count
				// otherwise.
				if ( this.pager != null )
				{
					iTotalRecordsInFolder = pager.Count();
				}
				else
				{
					iTotalRecordsInFolder = this.recipientsListView.Items.Count;
				}
				f.OnFolderDocumentCountChanged(iTotalRecordsInFolder);
			}
			this.DisableContextMenus();

		}


		private void LCMenu_EditContact_Click(object sender, System.EventArgs e)
		{
			this.Edit_Contact();
		}


		private void TCMenu_EditGroup_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				TreeView tv = this.GetTreeViewObject();
				this.Edit_Group(tv);
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		/// <summary>
		/// Opens the group dialog for the selected node. It needs the tree to have focus and
		/// refuses the node whose text is "Main Identity's Contact". On OK it rebuilds the tree,
		/// reloads the list and reselects the edited group among the first root's children.
		/// </summary>
		private void Edit_Group( TreeView tv )
		{
			if ( !tv.ContainsFocus )
			{
				App.Instance.UserWarning(this, "Please select group/contact to be modified");
				return;
			}
			if ( tv.SelectedNode == null )
			{
				App.Instance.UserWarning(this, "Please select group/contact to be modified");
				return;
			}
			if ( tv.SelectedNode.Text=="Main Identity's Contact")
			{
				App.Instance.UserInfo(this, "You are not allowed to modified main contact folder.");
				return;
			}
			int iID=0;
			// Read before the tree is cleared, because the reselect and the reload below both need
			// the ID after the old node is gone.
			iID = int.Parse(tv.SelectedNode.Tag.ToString());
			frmGroupDetails groupDetails = new frmGroupDetails(iID);
			this.DialogResult = groupDetails.ShowDialog(this);
			if (this.DialogResult == DialogResult.OK) 
			{
				treeView1.Nodes.Clear();
				objCTreeView.PopulateTree(treeView1);
				tv.Refresh();
				recipientManager.LoadRecipients(iID);
				foreach ( TreeNode node in treeView1.Nodes[0].Nodes )
				{
					if ( int.Parse(node.Tag.ToString()) == iID )
					{
						treeView1.SelectedNode = node;
						break;
					}
				}
				// The plain address book pushes the change to the main form's tree; a derived form
				// reloads its own contact node through the virtual hook.
				if( this.GetType().Name == "frmAddressBook" )
				{
					objCTreeView.PopulateTree(App.Instance.SmsPressForm.treeView1);	
					App.Instance.SmsPressForm.LoadContactNode();
				}
				else
				{
					this.LoadContactNode();
				}
			}
		}

		/// <summary>
		/// File &gt; Properties: the import check runs here, and again in ShowProperty if a contact
		/// is chosen.
		/// </summary>
		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				this.Property();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		private void menuItem20_Click_1(object sender, System.EventArgs e)
		{
			TreeView tv = GetTreeViewObject();
			if ( tv == null) { return; }
			this.DoDelete(tv);
		}

		/// <summary>
		/// Decides between deleting list rows and deleting the selected tree group, based on which
		/// control has focus.
		/// </summary>
		protected void DoDelete(TreeView tv)
		{

			// If the group no contact was selected then delete
			// the group, otherwise delete the contact
			if ( !tv.ContainsFocus && this.recipientsListView.SelectedItems.Count >= 1 )
			{
				// Only the first selected row decides the path: if it is a contact, OnDelete
				// handles every selected row.
				RecipientListViewItem item = (RecipientListViewItem) this.recipientsListView.SelectedItems[0];
				if ( item.Recipient.GetRecipientType() == Recipient.RecipientType.Contact )
				{
					this.OnDelete();
				}
				else
				{
					// A group row is matched to a top-level child of the first root by exact
					// display text, and only the first match is deleted after confirmation.
					foreach (TreeNode n in tv.Nodes[0].Nodes)
					{
						if ( n.Text == this.recipientsListView.SelectedItems[0].Text )
						{
							DialogResult dlg = App.Instance.UserYesNo(this, "Are you sure you want to delete selected contacts?");
							if ( dlg == DialogResult.Yes )
							{
								DistributionRecipient distRecipient = new DistributionRecipient(int.Parse(n.Tag.ToString()));
								distRecipient.Delete();
								recipientManager.LoadRecipients(int.Parse(tv.SelectedNode.Tag.ToString()));
								this.recipientsListView.Refresh();
								n.Remove();
								this.LoadContactNode();
								break;
							}
						}
					}
				}
			}
			else
			{
				// Without a list selection, a delete happens only when the tree has focus;
				// otherwise the user is warned.
				if ( tv.ContainsFocus )
				{
					this.DeleteGroup(tv);
				}
				else
				{
					App.Instance.UserWarning(this, "Please select group/contact to be deleted.");
				}
			}
		
		}

		/// <summary>
		/// When the list has focus and a selection, the first row is edited through ShowProperty,
		/// which opens the group dialog for a group row; otherwise the selected tree group is
		/// edited, which needs the tree to have focus.
		/// </summary>
		protected void Property()
		{
			if (this.recipientsListView.ContainsFocus && this.recipientsListView.SelectedItems.Count >= 1 )
			{
				if ( this.recipientsListView.SelectedItems[0].ImageIndex != 6 )
				{
					ShowProperty();
				}
				else
				{
					TreeView tv = this.GetTreeViewObject();
					if ( tv == null) { return; }
					if ( this.recipientsListView.ContainsFocus )
					{
						this.ShowProperty();
					}
					else
					{
						App.Instance.UserWarning(this, "Please select group/contact first.");
					}
				}
			}
			else
			{
				TreeView tv = this.GetTreeViewObject();
				if ( tv == null) { return; }
				if ( tv.ContainsFocus )
				{
					this.Edit_Group(tv);
				}
				else
				{
					App.Instance.UserWarning(this, "Please select group/contact first.");
				}
			}
		}

		private void MenuSortName_Click(object sender, System.EventArgs e)
		{
			this.SortList(0);
		}

		/// <summary>
		/// Checks the Sort By item at ColumnIndex and unchecks the other nine, sets the sorter's
		/// column, takes the order from the Descending menu check and re-sorts. Items 0 to 9 must
		/// stay in column order: first name 0, last name 1, nick name 2, mobile 3, email 4, custom
		/// fields 5 to 9.
		/// </summary>
		private void SortList(int ColumnIndex)
		{
			for ( int cntr=0; cntr < 10; cntr++ )
			{
				if ( cntr == ColumnIndex )
				{
					this.TheColumnSorter.CurrentColumn = cntr;
					((TD.SandBar.ButtonItemBase)this.menuSortBy.MenuItems[cntr]).Checked = true;
				}
				else
				{
					((TD.SandBar.ButtonItemBase)this.menuSortBy.MenuItems[cntr]).Checked = false;
				}
			}
			this.recipientsListView.Sorting = SortOrder.None;
			if ( ((TD.SandBar.ButtonItemBase)this.MenuOrderDes).Checked )
			{
				this.TheColumnSorter.SortingOrder = 1;
			}
			else
			{
				this.TheColumnSorter.SortingOrder = 0;
			}
			// Any exception from sorting is swallowed, leaving the rows in their previous order.
			try
			{				
				this.recipientsListView.Sort();
				this.recipientsListView.Refresh();
			}
			catch ( Exception )
			{}
		}

		private void MenuSortNickName_Click(object sender, System.EventArgs e)
		{
			this.SortList(2);
		}

		/// <summary>
		/// Both order handlers change only the direction and keep the sorter's current column.
		/// </summary>
		private void MenuOrderAsc_Click(object sender, System.EventArgs e)
		{
			try
			{				
				this.MenuOrderAsc.Checked=true;
				this.MenuOrderDes.Checked=false;
				this.TheColumnSorter.SortingOrder = 0;
				this.recipientsListView.Sort();
				this.recipientsListView.Refresh();
			}
			catch ( Exception )
			{}
		}

		private void MenuOrderDes_Click(object sender, System.EventArgs e)
		{
			try
			{				
				this.MenuOrderAsc.Checked=false;
				this.MenuOrderDes.Checked=true;
				this.TheColumnSorter.SortingOrder = 1;
				this.recipientsListView.Sort();
				this.recipientsListView.Refresh();
			}
			catch ( Exception )
			{}
		}

		private void MenuSortMobile_Click(object sender, System.EventArgs e)
		{
			this.SortList(3);
		}

		/// <summary>
		/// View &gt; Refresh (F5) reloads the selected group; with no node selected, or a tag that
		/// does not parse, the catch falls back to 0.
		/// </summary>
		private void menuItem36_Click(object sender, System.EventArgs e)
		{
			int iID = 0;
			TreeView tv = this.GetTreeViewObject();
			try
			{
				iID = int.Parse(tv.SelectedNode.Tag.ToString());
			}
			catch (Exception )
			{
				iID = 0;
			}
			recipientManager.LoadRecipients(iID);
		}

		/// <summary>
		/// Quick search runs only after a key whose KeyValue is in 65 to 90, 97 to 122 or 48 to 57,
		/// so keys such as Backspace leave the selection as it is. It selects and greys only the
		/// first row whose text in CurrentSortColumnNo starts with the trimmed, lower-cased search
		/// text.
		/// </summary>
		private void tbSearch_KeyUp(object objSender, System.Windows.Forms.KeyEventArgs kea)
		{
			if ( (kea.KeyValue >= 65 && kea.KeyValue <= 90 )
				|| (kea.KeyValue >= 97 && kea.KeyValue <= 122 )
				|| (kea.KeyValue >= 48 && kea.KeyValue <= 57) )
			{
				// Focusing the list first runs its GotFocus handler, which whitens the rows before
				// the new match is greyed; focus then returns to the search box so typing
				// continues.
				this.recipientsListView.Focus();
				foreach (ListViewItem li in this.recipientsListView.Items )
				{
					li.Selected=false;
				}
				foreach (ListViewItem li in this.recipientsListView.Items )
				{
					string strl = li.SubItems[CurrentSortColumnNo].Text.ToLower();
					// An empty search box matches the first row, because every string starts with
					// "".
					if ( strl.StartsWith(tbSearch.Text.Trim().ToLower()))
					{
						li.Selected=true;
						li.BackColor=Color.LightGray;
						break;
					}
				}
				tbSearch.Focus();
			}

		}

		/// <summary>
		/// The five custom-field sort items map to columns 5 to 9, whose menu text Load set from
		/// MergeFieldManager custom fields 0 to 4.
		/// </summary>
		private void MenuSortField1_Click(object sender, System.EventArgs e)
		{
			this.SortList(5);
		}

		private void MenuSortField2_Click(object sender, System.EventArgs e)
		{
			this.SortList(6);
		}

		private void MenuSortField3_Click(object sender, System.EventArgs e)
		{
			this.SortList(7);
		}

		private void MenuSortField4_Click(object sender, System.EventArgs e)
		{
			this.SortList(8);
		}

		private void MenuSortField5_Click(object sender, System.EventArgs e)
		{
			this.SortList(9);
		}

		private void menuItem11_Click_1(object sender, System.EventArgs e)
		{
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				TreeView tv = this.GetTreeViewObject();
				this.Edit_Group(tv);
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

			}
		}

		/// <summary>
		/// Sets list-related menu states from the selection count: more than one row allows delete
		/// but not edit; none disables edit, properties and delete; exactly one allows both. List
		/// Send SMS follows the activation state only.
		/// </summary>
		private void CheckRecipient()
		{
			if ( ! App.Instance.User.IsProductActivated )
				this.LCMenu_SendSMS.Enabled = false;
			else
				this.LCMenu_SendSMS.Enabled = true;

			if ( this.recipientsListView.SelectedItems.Count > 1)
			{
				this.old_LCMenu_ContactProperty.Enabled=false;
				this.tbBtnProp.Enabled=false;
				this.old_LCMenu_EditContact.Enabled=false;
				this.menuItem10.Enabled = false;
				this.old_LCMenu_DeleteContact.Enabled=true;
			}
			else if ( this.recipientsListView.SelectedItems.Count <= 0)
			{
				this.old_LCMenu_ContactProperty.Enabled=false;
				this.tbBtnProp.Enabled=false;
				this.old_LCMenu_EditContact.Enabled=false;
				this.old_LCMenu_DeleteContact.Enabled=false;
				this.menuItem10.Enabled = false;
			}
			else
			{
				// With exactly one row the old list "Edit Group" item is hidden, not disabled, and
				// the other branches only change Enabled.
				this.old_LCMenu_ContactProperty.Visible=false;
				this.tbBtnProp.Enabled=true;
				this.old_LCMenu_EditContact.Enabled=true;
				this.old_LCMenu_DeleteContact.Enabled=true;

				this.menuItem10.Enabled = true;
			}
		}

		private void TCMenu_SendSMS_Click(object sender, System.EventArgs e)
		{
			TreeView tv = GetTreeViewObject();
			DoSendGroupSMS(tv);
		}

		/// <summary>
		/// Sends to the selected tree group as one DistributionRecipient; for no selection or a tag
		/// of 0 or 1 nothing happens at all.
		/// </summary>
		private void DoSendGroupSMS(TreeView tv)
		{
			ArrayList recipientsList = new ArrayList();
			if ( tv.SelectedNode != null && int.Parse(tv.SelectedNode.Tag.ToString()) > 1 )
			{
				Recipient recipient =new DistributionRecipient(
					int.Parse(tv.SelectedNode.Tag.ToString()), false);
				recipientsList.Add(recipient);				
				SendMessageForm editMessageForm=new SendMessageForm();
				editMessageForm.recipientsList=recipientsList;
				editMessageForm.OnUpdateRecipients();
				editMessageForm.ShowDialog();
				MessageMTSender.Instance.ShowSenderForm();
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(System.Configuration.ConfigurationSettings.AppSettings["LastMessageContent"]);
		}

		private void menuItem39_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this,App.Instance.HelpFilePath,HelpNavigator.TableOfContents);
		}

		/// <summary>
		/// Show Message toggles a three-part layout: when checked, the contact list docks left and
		/// the list, message list and preview each get a quarter of the form width (an 824-pixel
		/// form gives 206 each); when cleared, the list fills the space again.
		/// </summary>
		private void menuItem22_Click_1(object sender, EventArgs e)
		{
			if(this.menuItem22.Checked)
			{
				this.menuItem22.Checked=false;
			}
			else
			{
				this.menuItem22.Checked=true;
			}

			if(this.menuItem22.Checked)
			{
				this.recipientsListView.Dock = System.Windows.Forms.DockStyle.Left;
				this.recipientsListView.Width = this.Width/4;
				this.listView1.Width  = this.Width/4;
				this.previewGroupBox1.Width  = this.Width/4;

				this.listView1.Visible=true;
				this.previewGroupBox1.Visible=true;
				this.ContactInoutsplitter.Visible=true;
			}
			else
			{
				this.recipientsListView.Dock = DockStyle.Fill;
				this.listView1.Visible=false;
				this.previewGroupBox1.Visible=false;
				this.ContactInoutsplitter.Visible=false;
			}

		}
		
		/// <summary>
		/// Prefers the pager's count when there is a pager, so the figure can exceed the rows on
		/// screen. Counts 0 and 1 give the singular word: 0 shows "0 Item", 1 shows "1 Item", 2
		/// shows "2 Items".
		/// </summary>
		private void OnFolderContactCountChanged( ListView lstView )
		{
			int iTotalRecordsInFolder;
			if ( this.pager != null )
			{
				iTotalRecordsInFolder = pager.Count();
			}
			else
			{
				iTotalRecordsInFolder = lstView.Items.Count;
			}
			switch (iTotalRecordsInFolder)
			{
				case 0:
				case 1:
					this.statusBar1.Panels[0].Text = iTotalRecordsInFolder+ " Item";
					break;
				default:
					this.statusBar1.Panels[0].Text = iTotalRecordsInFolder+ " Items";
					break;
			}
		}

		/// <summary>
		/// Rows whose first cell is "In" or "Out" act as headers and clear the preview; any other
		/// row fills From and To from its first two cells, while the body text is a fixed string
		/// rather than a value from the row.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView lstView1 = (ListView) sender;
			if(lstView1.SelectedItems.Count > 0)
			{
				if (lstView1.SelectedItems[0].SubItems[0].Text != "In" &&  lstView1.SelectedItems[0].SubItems[0].Text != "Out"  )
				{
					this.fromLabel.Text = lstView1.SelectedItems[0].SubItems[0].Text;
					this.toLabel.Text = lstView1.SelectedItems[0].SubItems[1].Text;
					this.previewRichTextBox.Text = "Hello, how can I help you?";
				}
				else
				{
					this.fromLabel.Text = "";
					this.toLabel.Text = "";
					this.previewRichTextBox.Text = "";
				}
								
			}
		}

		/// <summary>
		/// Chosen by exact type name: SmsPressForm uses its foldersTreeView, this form uses
		/// treeView1, and any other type gets null, which callers such as menuItem20_Click_1 test
		/// for.
		/// </summary>
		private TreeView GetTreeViewObject()
		{
			TreeView tv = null;
			if(this.GetType().Name == "SmsPressForm" )
			{
				SmsPressForm smsPressForm = (SmsPressForm) this;
				tv = smsPressForm.foldersTreeView;
			}
			if(this.GetType().Name == "frmAddressBook" )
			{
				tv = treeView1;
			}
			if ( tv == null ) { return null; }
			return tv;
		}


		/// <summary>
		/// The SandBar toolbar's single handler, dispatching by which button was pressed. New
		/// Contact and New Group check the import state here; Delete, Properties and New SMS go
		/// straight to their shared routines.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{
			TreeView tv = GetTreeViewObject();
			if ( e.Item == this.tbBtnNewContact )
			{
				if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
				{
					this.OnNewContact();
				}
				else
				{
					MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

				}
			}
			else if ( e.Item == this.tbBtnNewGroup )
			{
				// The New Group button goes through OnEditGroup, which rebuilds the tree with
				// Nodes.Clear first, unlike the tree menu's New Group.
				if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
				{
					this.OnEditGroup();
				}
				else
				{
					MessageBox.Show("Data Import process is active on another terminal, Retry after some time");			

				}
			}
			else if ( e.Item == this.tbBtnFind )
			{
				this.DoFind();
			}
			else if ( e.Item == this.tbBtnDelete )
			{
				this.DoDelete(tv);
			}
			else if ( e.Item == this.tbBtnProp )
			{
				this.Property();
			}
			else if ( e.Item == this.tbBtnAction )
			{
				this.SendSMS();
			}
			else if(e.Item == this.helpButtonItem )
			{
				Help.ShowHelp(this,App.Instance.HelpFilePath,HelpNavigator.TableOfContents);
			}
		}

		/// <summary>
		/// The status panel is owner-drawn: the whole panel is filled with the renderer's first
		/// gradient colour, then its text is drawn in black inside the same bounds.
		/// </summary>
		private void statusBar1_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
		{
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(181,174,198)))
			{
				sbdevent.Graphics.FillRectangle(brush, sbdevent.Bounds);
			}

			sbdevent.Graphics.DrawString(sbdevent.Panel.Text, sbdevent.Font, Brushes.Black, sbdevent.Bounds);
		}

		/// <summary>
		/// Enables or disables every Send SMS entry at once: Tools menu, toolbar button, both
		/// SandBar context items and both WinForms context items.
		/// </summary>
		protected void EnableActivationItems(bool activated)
		{
			((TD.SandBar.ToolbarItemBase)this.menuItem37).Enabled = activated;
			((TD.SandBar.ToolbarItemBase)this.tbBtnAction).Enabled = activated;

			((TD.SandBar.ToolbarItemBase)this.TCMenu_SendSMS).Enabled = activated;
			((TD.SandBar.ToolbarItemBase)this.LCMenu_SendSMS).Enabled = activated;

			this.old_TCMenu_SendSMS.Enabled = activated;
			this.old_LCMenu_SendSMS.Enabled = activated;
		}

		/// <summary>
		/// Applies only when App.nw is true. It disables every File item, the Edit menu and the
		/// four editing toolbar buttons, then re-enables the File menu and Close, so File opens
		/// with only Close usable.
		/// </summary>
		protected void DisableContactMenus()
		{
			if ( !App.nw )
				return;

			for ( int cntr=0; cntr < ((TD.SandBar.MenuItemBase)this.menuItem1).MenuItems.Count ;cntr++ )
			{
				((TD.SandBar.MenuItemBase)this.menuItem1).MenuItems[cntr].Enabled=false;
			}
			((TD.SandBar.ToolbarItemBase)this.menuItem2).Enabled=false;

			((TD.SandBar.ToolbarItemBase)this.tbBtnNewContact).Enabled=false;
			((TD.SandBar.ToolbarItemBase)this.tbBtnNewGroup).Enabled=false;
			((TD.SandBar.ToolbarItemBase)this.tbBtnProp).Enabled=false;
			((TD.SandBar.ToolbarItemBase)this.tbBtnDelete).Enabled=false;

			((TD.SandBar.ToolbarItemBase)this.menuItem1).Enabled=true;
			((TD.SandBar.ToolbarItemBase)this.menuItem18).Enabled=true;			

			this.DisableContextMenus();
		}

		/// <summary>
		/// Applies only when App.nw is true and the network user is absent or has RoleCode "msg".
		/// It disables every item of both WinForms context menus, then re-enables the two Send SMS
		/// items whatever the activation state.
		/// </summary>
		protected void DisableContextMenus()
		{
			if ( !App.nw )
				return;

			if ( App.Instance.NetworkUser!= null && App.Instance.NetworkUser.RoleCode != "msg" )
				return;
			
			for ( int cntr=0; cntr < this.old_contextMenuTree.MenuItems.Count ;cntr++ )
			{
				this.old_contextMenuTree.MenuItems[cntr].Enabled =false;
			}
			for ( int cntr=0; cntr < this.old_contextMenuList.MenuItems.Count ;cntr++ )
			{
				this.old_contextMenuList.MenuItems[cntr].Enabled =false;
			}

			this.old_TCMenu_SendSMS.Enabled = true; 
			this.old_LCMenu_SendSMS.Enabled = true; 		
		}

		/// <summary>
		/// Returns the five top-level menus followed by the two hidden context-menu holders, in the
		/// same order as the menu bar.
		/// </summary>
		public ToolbarItemBase[] GetAddressMenu()
		{
			return new ToolbarItemBase[7] { 
				this.menuItem1, this.menuItem2, this.menuItem3,
				this.menuItem4, this.menuItem5,this.contextMenuTree,
				this.contextMenuList};
		}

		/// <summary>
		/// When the stand-alone address book closes, the main form's tree is repopulated and its
		/// contact node reloaded so that groups changed here appear there.
		/// </summary>
		private void frmAddressBook_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// not as the program exits: Mono's Application.Exit raises Closing here too, once it has closed the main window
			if(this.GetType().Name == "frmAddressBook" && !App.inexit)
			{
				objCTreeView.PopulateTree(App.Instance.SmsPressForm.treeView1);	
				App.Instance.SmsPressForm.LoadContactNode();
			}		
		}

		private void menuSortLastName_Activate(object sender, System.EventArgs e)
		{
			this.SortList(1);
		}

		private void menuSortEmail_Activate(object sender, System.EventArgs e)
		{
			this.SortList(4);
		}
	}
}
