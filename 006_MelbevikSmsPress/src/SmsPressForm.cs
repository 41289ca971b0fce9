/*
 * Runs the main window of an SMS messaging desktop client: a folder tree on the left, a message
 * list with a preview pane on the right, and the menus and toolbar above them. The static Main
 * checks the process, configuration, database and upgrade state, then calls StartApp, which shows
 * a splash screen, builds this form, runs activation and login dialogs and starts the message
 * loop. Selecting a tree node drives the rest: folder nodes load documents into the list, apply
 * the saved sort and refresh the preview, while contact and status nodes swap in other controls.
 * Four Windows Forms timers share the enableTimers flag; each tick clears it while its work runs,
 * so a tick that arrives meanwhile does nothing. Dialogs that other machines might open at the
 * same time are wrapped in CmdGetMutex commands keyed by App.Instance mutex keys.
 */
namespace Melbevik.SmsPress
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;
    using SortOrder = System.Windows.Forms.SortOrder;
    using Melbevik;
    using Melbevik.SmsPress.Rpc;
    using ListViewXP_Style;
    using TD.SandBar;
    using Melbevik.Core.Model;

    /// <summary>
    /// The form derives from the address-book form, so the contact tree, the recipients list, the
    /// second menu bar and toolbar, and handlers such as DoOnSelect, DeleteGroup and
    /// HandleRightClick come from the base class. This class shows either its own message controls
    /// or those contact controls, depending on the node selected in foldersTreeView.
    /// </summary>
    public class SmsPressForm : frmAddressBook
	{		
		
		/// <summary>
		/// Lets SortDocumentsListView post itself back to the list view's thread with BeginInvoke
		/// when it is called from another thread.
		/// </summary>
		private delegate void SortDocumentsListViewDelegate(int ColumnIndex, SortOrder sortorder);
		/// <summary>
		/// Lets LoadFolderDocuments re-post itself to the UI thread with the folder as its single
		/// argument.
		/// </summary>
		private delegate void LoadFolderDocumentsDelegate(Folder folder);
		public delegate void UpdateContactNodeCallback();
		/// <summary>
		/// A clone of the base form's contact tree root, hung under the root of foldersTreeView.
		/// LoadContactNode removes the previous clone and adds a fresh one every time it runs, so
		/// this field always points at the copy that is currently in the tree.
		/// </summary>
		public TreeNode ContactNode=null;
        
        /// <summary>
        /// Signature of RetreiveDeliveryStatus, so that DoStatusReceive can run it on a thread-pool
        /// thread through BeginInvoke.
        /// </summary>
        public delegate void FetchStatusDelegate();

        /// <summary>
        /// Created in the constructor. If an earlier constructor step throws, this stays null and
        /// DoStatusReceive fails on its first call.
        /// </summary>
        private FetchStatusDelegate m_fetchStatusDelegate;
        public delegate void ContactCleanupDelegate();
        /// <summary>
        /// Wraps DoContactCleanUp. StartContactCleanUp fires it with BeginInvoke and never calls
        /// EndInvoke, so the cleanup runs in the background.
        /// </summary>
        private ContactCleanupDelegate m_ContactCleanupDelegate;


        /// <summary>
        /// Static because StartApp shows it before the form exists, and mainForm_Load closes it and
        /// sets it back to null once loading is done.
        /// </summary>
        static Form splashForm;
        private StatusBar mainStatusBar;
        private Panel infoPanel;
        private GroupBox foldersGroupBox;
		public TreeView foldersTreeView;
		private Panel foldersPanel;
		private Splitter horizontalSplitter;
        private Splitter verticalSplitter;
        private ImageList foldersImageList;
        private Panel previewPanel;
        private GroupBox previewGroupBox;
        private ListViewXP documentsListView;
        private Panel documentsPanel;
        private ImageList toolBarImageList;
        private Label label1;
        private Label label2;		
		private Label fromLabel;
		private Label toLabel;
		private bool SummaryShown=false;
        public System.Windows.Forms.Label infoLabel;
        private ImageList messagesImageList;
        private System.Windows.Forms.Panel errorPanel;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.RichTextBox previewRichTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ImageList ContactimageList;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Guards the one-time restore of the saved window size and position on the first Activated
        /// event. Later activations skip the restore.
        /// </summary>
        bool ActivateEventProcessed = false;
        /// <summary>
        /// Null until the first activation. The Closing handler saves the window state only when
        /// this was created.
        /// </summary>
        private StateManager stateManager = null;
        private System.Windows.Forms.Timer AutoSend_REceive;
        private System.Windows.Forms.Timer Sync_Timer;
        public System.Windows.Forms.Timer LocalDataSync_Timer;
        private System.Windows.Forms.ContextMenu old_newMenu;
        private System.Windows.Forms.MenuItem old_menuItem27;
        public System.Windows.Forms.StatusBarPanel mainStatusBarPanel;
        
        private System.Windows.Forms.ImageList toolBarImageListNew;

        #region Split Window

        private TD.SandBar.SandBarManager sandBarManager1;
        private TD.SandBar.ToolBarContainer leftSandBarDock;
        private TD.SandBar.ToolBarContainer rightSandBarDock;
        private TD.SandBar.ToolBarContainer bottomSandBarDock;
        private TD.SandBar.ToolBarContainer topSandBarDock;
        private TD.SandBar.MenuBarItem fileMenuItem;
        private TD.SandBar.MenuButtonItem newMenuItem;
        private TD.SandBar.MenuButtonItem newSMSMessageMenuItem;
        private TD.SandBar.MenuButtonItem newFolderMenuItem;
        private TD.SandBar.MenuButtonItem openMenuItem;
        private TD.SandBar.MenuButtonItem closeMenuItem;
        private TD.SandBar.MenuButtonItem importMenuItem;
        private TD.SandBar.MenuButtonItem exportMenuItem;
        private TD.SandBar.MenuButtonItem printPreviewMenuItem;
        private TD.SandBar.MenuButtonItem printMenuItem;
        private TD.SandBar.MenuButtonItem exitMenuItem;
        private TD.SandBar.MenuBarItem editMenuItem;
        private TD.SandBar.MenuButtonItem undoMenuItem;
        private TD.SandBar.MenuButtonItem cutMenuItem;
        private TD.SandBar.MenuButtonItem copyMenuItem;
        private TD.SandBar.MenuButtonItem pasteMenuItem;
        private TD.SandBar.MenuButtonItem selectAllMenuItem;
        private TD.SandBar.MenuButtonItem deleteMenuItem;
        private TD.SandBar.MenuButtonItem moveToFolderMenuItem;
        private TD.SandBar.MenuButtonItem copyToFolderMenuItem;
        private TD.SandBar.MenuButtonItem empyDeletedItemsFolderMenuItem;
        private TD.SandBar.MenuBarItem viewMenuItem;
        private TD.SandBar.MenuButtonItem toolBarMenuItem;
        private TD.SandBar.MenuButtonItem statusBarMenuItem;
        private TD.SandBar.MenuBarItem toolsMenuItem;
        private TD.SandBar.MenuButtonItem sendSMSMessagesMenuItem;
        private TD.SandBar.MenuButtonItem organiseContactsMenuItem;
        private TD.SandBar.MenuButtonItem renameCustomMergeFieldsMenuItem;
        private TD.SandBar.MenuButtonItem findMenuItem;
        private TD.SandBar.MenuButtonItem organiseMessageTemplates;
        private TD.SandBar.MenuButtonItem messageShotWizardMenuItem;
        private TD.SandBar.MenuButtonItem signaturemenuItem;
        private TD.SandBar.MenuButtonItem menuItem25;
        private TD.SandBar.MenuButtonItem activateProductOnlineMenuItem;
        private TD.SandBar.MenuButtonItem changeActivateProductOnlineMenuItem;
        private TD.SandBar.MenuButtonItem checkCreditsOnlineMenuItem;
        private TD.SandBar.MenuButtonItem buyCreditsOnlineMenuItem;
        private TD.SandBar.MenuButtonItem messageSendingReportsMenuItem;
        private TD.SandBar.MenuButtonItem optionsMenuItem;
        private TD.SandBar.MenuButtonItem dbSettingMenuItem;
        private TD.SandBar.MenuBarItem actionsMenuItem;
        private TD.SandBar.MenuButtonItem forwardMenuItem;
        private TD.SandBar.MenuBarItem helpMenuItem;
        private TD.SandBar.MenuButtonItem contentsMenuItem;
        private TD.SandBar.MenuButtonItem searchForHelpOnMenuItem;
        private TD.SandBar.MenuButtonItem aboutMenuItem;
        private TD.SandBar.ButtonItem deleteToolBarButton;
        private TD.SandBar.ButtonItem forwardToolBarButton;
        private TD.SandBar.ButtonItem sendToolBarButton;
        private TD.SandBar.ButtonItem addressBookToolBarButton;
        private TD.SandBar.ButtonItem messageShotWizardToolBarButton;
        private TD.SandBar.MenuBar menuBar;
        private TD.SandBar.DropDownMenuItem newToolBarButton;
        private TD.SandBar.ButtonItem newToolBarBtn;
        private TD.SandBar.ButtonItem optionToolBarButton;
        private TD.SandBar.ButtonItem templateToolbarButton;
        private TD.SandBar.ButtonItem helpToolbarButton;

        private TD.SandBar.ButtonItem creditsToolbarButton;
        #endregion
    	private System.Windows.Forms.ContextMenu FolderMenu;
		private System.Windows.Forms.MenuItem NewFolderMenu;
		private System.Windows.Forms.MenuItem RenameMenu;
        private System.Windows.Forms.MenuItem DeleteMenu;      
        private MenuButtonItem OrderMONumberMenuItem;
        private MenuButtonItem menuReplyItem;
        private ButtonItem ReplyToolbarButtonItem;
        private TD.SandBar.ToolBar mainToolBar;
        private MenuButtonItem mnuSMSEmail;
        private System.Windows.Forms.Timer RuleSync_Timer;
        private static System.Threading.Thread syncThread;
        private MenuButtonItem mnuDiagnostics;
        private MenuButtonItem mnuAutoUpgrade;
        private MenuButtonItem mnuViewRefresh;
        private PrintDialog printSMSDialog;
        private SmsPrintDocument printSMSDocument;
        private Label lblTime;
        private Panel panelStatus;
        private CtrlDeliveryStatus ctrlDeliveryStatus1;
        private MenuButtonItem mnuAutoOptout;
        private MenuButtonItem mnuWapSite;
        private MenuButtonItem menuButtonItem1;
        private MenuButtonItem mnuUsers;
        private MenuButtonItem mnuDepartments;
        private MenuButtonItem mnuMessageView;
        public MenuButtonItem mnuSelfView;
        public MenuButtonItem mnuTeamView;
        public MenuButtonItem mnuAllView;
        private ButtonItem LogOffToolBoxItem;
        private MenuButtonItem LogOffMenuItem;
        private DeliveryStatusControl statcontrol;

        /// <summary>
        /// Shared gate for all timer work. It stays false until mainForm_Load has finished. Every
        /// tick handler checks it, clears it while working and sets it back in a finally block, so
        /// a tick never starts while another tick's work is running.
        /// </summary>
        private bool enableTimers = false;
        /// <summary>
        /// Counts the one-minute AutoSend_REceive ticks while automatic checking is on. A send runs
        /// when the count is a multiple of Check_After_Minute. With 5, sends happen on counts 0, 5,
        /// 10 and so on: the first tick, then every fifth minute.
        /// </summary>
        private int AutoSendReceiveCounter = 0;
        /// <summary>
        /// Counts every AutoSend_REceive tick. Delivery status is fetched when the count is a
        /// multiple of 5, or on every tick while the last fetch was not done by this instance.
        /// </summary>
        private int StatusReceiptCounter = 0;
        private System.Windows.Forms.Label lblNWUserName;
        /// <summary>
        /// Static because StartApp sets it before the form loads. mainForm_Load then uses it under
        /// App.nw to decide whether the activation-dependent menus stay enabled.
        /// </summary>
        private static bool IsNetworkLogin = false;
        /// <summary>
        /// Created on the first call to UpdateReceiptStatus and then reused, so the status bar
        /// never gains a second message panel.
        /// </summary>
        private StatusBarPanel msgStatusPanel = null;
        
        /// <summary>
        /// Holds the position in documentsPanel.Controls at which the summary control was last
        /// added.
        /// </summary>
        private int SummaryIndex = -1;
        /// <summary>
        /// Number of days by which the next upgrade check is pushed back after the user declines an
        /// upgrade or none is found.
        /// </summary>
        private static int upgradeIntervalDays = 7;
        /// <summary>
        /// Built on first use by ShowHomePage and then kept, so later visits to the home page reuse
        /// the same control.
        /// </summary>
        private MessageSummary summary = null;
        int sortColumn = 2;
		SortOrder sortorder = SortOrder.Ascending;
        /// <summary>
        /// Written on the pool thread by RetreiveDeliveryStatus and read on the UI thread by the
        /// tick handler. While it is false, the tick handler retries the status fetch on every tick
        /// instead of every fifth tick.
        /// </summary>
        bool IsDeliveryStatusUpdateDoneByMe = false;
        private MessageRule frmRule = null;
        /// <summary>
        /// Set when StartApp has already shown the activation wizard, so that mainForm_Load does
        /// not show it a second time in the same run.
        /// </summary>
        private static bool IsProdAlreadyShown = false;
        private System.Collections.Specialized.NameValueCollection TimerState = new System.Collections.Specialized.NameValueCollection();

		/// <summary>
		/// Builds the controls, checks the stored activation credentials against the server, then
		/// initialises the application singletons in a fixed order: App first, then the database
		/// and config upgrades, then the folder and merge-field managers.
		/// </summary>
		public SmsPressForm()
		{		
			// Must come first: every later step, including FolderManager.Initialize, uses the
			// controls it creates.
			InitializeComponent();
			
			// make the treeview fit the form
			this.foldersTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			
            // The window title is changed only when App.nw is set; otherwise it keeps the title
            // set in InitializeComponent.
            if (App.nw)
            {
                this.Text = "e-txt NW";
            }
            try
            {
                try
                {
                    // The default "defval" makes a missing key detectable, so a blank, missing or
                    // defaulted value skips the server check entirely.
                    string act_key = RegistryManager.Instance.GetStringValue("ActivationKey", "defval", "");
                    if (act_key != null && act_key != string.Empty && act_key != "defval")
                    {
                        // The key is split into parts; the username and password are read from
                        // parts 1 and 2, so a key needs at least three parts to be checked. A
                        // server rejection deletes the stored key inside ValidateUserOnServer. The
                        // empty catch lets the form build even when this step fails.
                        string[] value = Common.getvaluesfromActivationKey(act_key, true);
                        if (value.Length > 2)
                        {
                            string username = value[1];
                            string password = value[2];
                            ValidateUserOnServer(username, password, act_key);
                        }
                    }
                }
                catch
                { 

                }
                // App is initialised with this form before anything else, because the upgrade and
                // manager steps below follow it.
                App.Instance.Initialize(this);

                UpgradeVersion upgradeVersion = new UpgradeVersion();
                upgradeVersion.DoDBUpgrade();
                upgradeVersion.DoConfigUpgrade();

                // FolderManager keeps the tree and the list view. Later calls such as
                // LoadAllFolders, DeleteDocuments and AppendUnreadItems act directly on these two
                // controls.
                FolderManager.Instance.Initialize(this, this.foldersTreeView, this.documentsListView);
                MergeFieldManager.Instance.Initialize();
                // Both delegates are created last. If any earlier step throws, the catch below
                // still lets the form open, but without them.
                m_fetchStatusDelegate = new FetchStatusDelegate(RetreiveDeliveryStatus);
                m_ContactCleanupDelegate = new ContactCleanupDelegate(DoContactCleanUp);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, and the partly initialised form is still returned
                // to StartApp.
                App.Instance.UserError(this, ex.Message);
            }	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the timers, image lists and other designer components,
			// so disposing it also stops the timers.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SmsPressForm));
            this.old_newMenu = new System.Windows.Forms.ContextMenu();
            this.old_menuItem27 = new System.Windows.Forms.MenuItem();
            this.toolBarImageListNew = new System.Windows.Forms.ImageList(this.components);
            this.toolBarImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainStatusBar = new System.Windows.Forms.StatusBar();
            this.mainStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.infoPanel = new System.Windows.Forms.Panel();
            this.lblNWUserName = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.foldersGroupBox = new System.Windows.Forms.GroupBox();
            this.foldersTreeView = new System.Windows.Forms.TreeView();
            this.foldersImageList = new System.Windows.Forms.ImageList(this.components);
            this.foldersPanel = new System.Windows.Forms.Panel();
            this.ContactimageList = new System.Windows.Forms.ImageList(this.components);
            this.verticalSplitter = new System.Windows.Forms.Splitter();
            this.documentsPanel = new System.Windows.Forms.Panel();
            this.previewGroupBox = new System.Windows.Forms.GroupBox();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.ctrlDeliveryStatus1 = new CtrlDeliveryStatus();
            this.previewRichTextBox = new System.Windows.Forms.RichTextBox();
            this.errorPanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.errorLabel = new System.Windows.Forms.Label();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.lblTime = new System.Windows.Forms.Label();
            this.toLabel = new System.Windows.Forms.Label();
            this.fromLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.horizontalSplitter = new System.Windows.Forms.Splitter();
            this.documentsListView = new ListViewXP_Style.ListViewXP();
            this.messagesImageList = new System.Windows.Forms.ImageList(this.components);
            this.AutoSend_REceive = new System.Windows.Forms.Timer(this.components);
            this.Sync_Timer = new System.Windows.Forms.Timer(this.components);
            this.LocalDataSync_Timer = new System.Windows.Forms.Timer(this.components);
            this.sandBarManager1 = new TD.SandBar.SandBarManager();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.menuBar = new TD.SandBar.MenuBar();
            this.fileMenuItem = new TD.SandBar.MenuBarItem();
            this.newMenuItem = new TD.SandBar.MenuButtonItem();
            this.newSMSMessageMenuItem = new TD.SandBar.MenuButtonItem();
            this.newFolderMenuItem = new TD.SandBar.MenuButtonItem();
            this.openMenuItem = new TD.SandBar.MenuButtonItem();
            this.closeMenuItem = new TD.SandBar.MenuButtonItem();
            this.importMenuItem = new TD.SandBar.MenuButtonItem();
            this.exportMenuItem = new TD.SandBar.MenuButtonItem();
            this.printPreviewMenuItem = new TD.SandBar.MenuButtonItem();
            this.printMenuItem = new TD.SandBar.MenuButtonItem();
            this.LogOffMenuItem = new TD.SandBar.MenuButtonItem();
            this.exitMenuItem = new TD.SandBar.MenuButtonItem();
            this.editMenuItem = new TD.SandBar.MenuBarItem();
            this.undoMenuItem = new TD.SandBar.MenuButtonItem();
            this.cutMenuItem = new TD.SandBar.MenuButtonItem();
            this.copyMenuItem = new TD.SandBar.MenuButtonItem();
            this.pasteMenuItem = new TD.SandBar.MenuButtonItem();
            this.selectAllMenuItem = new TD.SandBar.MenuButtonItem();
            this.deleteMenuItem = new TD.SandBar.MenuButtonItem();
            this.moveToFolderMenuItem = new TD.SandBar.MenuButtonItem();
            this.copyToFolderMenuItem = new TD.SandBar.MenuButtonItem();
            this.empyDeletedItemsFolderMenuItem = new TD.SandBar.MenuButtonItem();
            this.viewMenuItem = new TD.SandBar.MenuBarItem();
            this.toolBarMenuItem = new TD.SandBar.MenuButtonItem();
            this.statusBarMenuItem = new TD.SandBar.MenuButtonItem();
            this.mnuViewRefresh = new TD.SandBar.MenuButtonItem();
            this.mnuMessageView = new TD.SandBar.MenuButtonItem();
            this.mnuSelfView = new TD.SandBar.MenuButtonItem();
            this.mnuTeamView = new TD.SandBar.MenuButtonItem();
            this.mnuAllView = new TD.SandBar.MenuButtonItem();
            this.toolsMenuItem = new TD.SandBar.MenuBarItem();
            this.sendSMSMessagesMenuItem = new TD.SandBar.MenuButtonItem();
            this.organiseContactsMenuItem = new TD.SandBar.MenuButtonItem();
            this.renameCustomMergeFieldsMenuItem = new TD.SandBar.MenuButtonItem();
            this.findMenuItem = new TD.SandBar.MenuButtonItem();
            this.organiseMessageTemplates = new TD.SandBar.MenuButtonItem();
            this.messageShotWizardMenuItem = new TD.SandBar.MenuButtonItem();
            this.signaturemenuItem = new TD.SandBar.MenuButtonItem();
            this.menuItem25 = new TD.SandBar.MenuButtonItem();
            this.mnuSMSEmail = new TD.SandBar.MenuButtonItem();
            this.mnuAutoOptout = new TD.SandBar.MenuButtonItem();
            this.menuReplyItem = new TD.SandBar.MenuButtonItem();
            this.forwardMenuItem = new TD.SandBar.MenuButtonItem();
            this.messageSendingReportsMenuItem = new TD.SandBar.MenuButtonItem();
            this.optionsMenuItem = new TD.SandBar.MenuButtonItem();
            this.dbSettingMenuItem = new TD.SandBar.MenuButtonItem();
            this.mnuWapSite = new TD.SandBar.MenuButtonItem();
            this.menuButtonItem1 = new TD.SandBar.MenuButtonItem();
            this.mnuUsers = new TD.SandBar.MenuButtonItem();
            this.mnuDepartments = new TD.SandBar.MenuButtonItem();
            this.actionsMenuItem = new TD.SandBar.MenuBarItem();
            this.OrderMONumberMenuItem = new TD.SandBar.MenuButtonItem();
            this.activateProductOnlineMenuItem = new TD.SandBar.MenuButtonItem();
            this.changeActivateProductOnlineMenuItem = new TD.SandBar.MenuButtonItem();
            this.checkCreditsOnlineMenuItem = new TD.SandBar.MenuButtonItem();
            this.buyCreditsOnlineMenuItem = new TD.SandBar.MenuButtonItem();
            this.helpMenuItem = new TD.SandBar.MenuBarItem();
            this.contentsMenuItem = new TD.SandBar.MenuButtonItem();
            this.searchForHelpOnMenuItem = new TD.SandBar.MenuButtonItem();
            this.mnuDiagnostics = new TD.SandBar.MenuButtonItem();
            this.mnuAutoUpgrade = new TD.SandBar.MenuButtonItem();
            this.aboutMenuItem = new TD.SandBar.MenuButtonItem();
            this.mainToolBar = new TD.SandBar.ToolBar();
            this.newToolBarBtn = new TD.SandBar.ButtonItem();
            this.deleteToolBarButton = new TD.SandBar.ButtonItem();
            this.forwardToolBarButton = new TD.SandBar.ButtonItem();
            this.ReplyToolbarButtonItem = new TD.SandBar.ButtonItem();
            this.sendToolBarButton = new TD.SandBar.ButtonItem();
            this.addressBookToolBarButton = new TD.SandBar.ButtonItem();
            this.messageShotWizardToolBarButton = new TD.SandBar.ButtonItem();
            this.optionToolBarButton = new TD.SandBar.ButtonItem();
            this.templateToolbarButton = new TD.SandBar.ButtonItem();
            this.creditsToolbarButton = new TD.SandBar.ButtonItem();
            this.helpToolbarButton = new TD.SandBar.ButtonItem();
            this.LogOffToolBoxItem = new TD.SandBar.ButtonItem();
            this.newToolBarButton = new TD.SandBar.DropDownMenuItem();
            this.FolderMenu = new System.Windows.Forms.ContextMenu();
            this.NewFolderMenu = new System.Windows.Forms.MenuItem();
            this.RenameMenu = new System.Windows.Forms.MenuItem();
            this.DeleteMenu = new System.Windows.Forms.MenuItem();
            this.RuleSync_Timer = new System.Windows.Forms.Timer(this.components);
            this.printSMSDialog = new System.Windows.Forms.PrintDialog();
            this.printSMSDocument = new Melbevik.SmsPress.SmsPrintDocument(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mainStatusBarPanel)).BeginInit();
            this.infoPanel.SuspendLayout();
            this.foldersGroupBox.SuspendLayout();
            this.documentsPanel.SuspendLayout();
            this.previewGroupBox.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.errorPanel.SuspendLayout();
            this.previewPanel.SuspendLayout();
            this.topSandBarDock.SuspendLayout();
            this.SuspendLayout();
            // 
            // old_newMenu
            // 
            this.old_newMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.old_menuItem27});
            // 
            // old_menuItem27
            // 
            this.old_menuItem27.Index = 0;
            this.old_menuItem27.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.old_menuItem27.Text = "New Message...";
            this.old_menuItem27.Click += new System.EventHandler(this.menuItem27_Click);
            // 
            // toolBarImageListNew
            // 
            this.toolBarImageListNew.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.toolBarImageListNew.ImageSize = new System.Drawing.Size(32, 32);
            this.toolBarImageListNew.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageListNew.ImageStream")));
            this.toolBarImageListNew.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolBarImageList
            // 
            this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageList.ImageStream")));
            this.toolBarImageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // mainStatusBar
            // 
            this.mainStatusBar.Location = new System.Drawing.Point(0, 491);
            this.mainStatusBar.Name = "mainStatusBar";
            this.mainStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.mainStatusBarPanel});
            this.mainStatusBar.ShowPanels = true;
            this.mainStatusBar.Size = new System.Drawing.Size(902, 22);
            this.mainStatusBar.SizingGrip = false;
            this.mainStatusBar.TabIndex = 1;
            this.mainStatusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.mainStatusBar_DrawItem);
            // 
            // mainStatusBarPanel
            // 
            this.mainStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.mainStatusBarPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.mainStatusBarPanel.Width = 902;
            // 
            // infoPanel
            // 
            this.infoPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(239)))));
            this.infoPanel.Controls.Add(this.lblNWUserName);
            this.infoPanel.Controls.Add(this.infoLabel);
            this.infoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel.Location = new System.Drawing.Point(0, 80);
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Size = new System.Drawing.Size(902, 33);
            this.infoPanel.TabIndex = 1;
            // 
            // lblNWUserName
            // 
            this.lblNWUserName.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblNWUserName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblNWUserName.ForeColor = System.Drawing.Color.Firebrick;
            this.lblNWUserName.Location = new System.Drawing.Point(638, 0);
            this.lblNWUserName.Name = "lblNWUserName";
            this.lblNWUserName.Size = new System.Drawing.Size(264, 33);
            this.lblNWUserName.TabIndex = 3;
            this.lblNWUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(235)))), ((int)(((byte)(239)))));
            this.infoLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.ForeColor = System.Drawing.Color.Firebrick;
            this.infoLabel.Location = new System.Drawing.Point(0, 8);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(632, 23);
            this.infoLabel.TabIndex = 2;
            this.infoLabel.Text = "Inbox";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // foldersGroupBox
            // 
            this.foldersGroupBox.Controls.Add(this.foldersTreeView);
            this.foldersGroupBox.Controls.Add(this.foldersPanel);
            this.foldersGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.foldersGroupBox.Location = new System.Drawing.Point(0, 113);
            this.foldersGroupBox.Name = "foldersGroupBox";
            this.foldersGroupBox.Size = new System.Drawing.Size(200, 378);
            this.foldersGroupBox.TabIndex = 0;
            this.foldersGroupBox.TabStop = false;
            this.foldersGroupBox.Enter += new System.EventHandler(this.foldersGroupBox_Enter);
            // 
            // foldersTreeView
            // 
            this.foldersTreeView.AllowDrop = true;
            this.foldersTreeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.foldersTreeView.HideSelection = false;
            this.foldersTreeView.ImageList = this.foldersImageList;
            this.foldersTreeView.Location = new System.Drawing.Point(3, 24);
            this.foldersTreeView.Name = "foldersTreeView";
            this.foldersTreeView.Size = new System.Drawing.Size(194, 351);
            this.foldersTreeView.TabIndex = 1;
            this.foldersTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.foldersTreeView_KeyDown);
            this.foldersTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.foldersTreeView_MouseDown);
            this.foldersTreeView.Click += new System.EventHandler(this.foldersTreeView_Click);
            this.foldersTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.foldersTreeView_DragOver);
            this.foldersTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.foldersTreeView_AfterSelect);
            this.foldersTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.foldersTreeView_DragEnter);
            this.foldersTreeView.DragLeave += new System.EventHandler(this.foldersTreeView_DragLeave);
            this.foldersTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.foldersTreeView_DragDrop);
            // 
            // foldersImageList
            // 
            this.foldersImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.foldersImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.foldersImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("foldersImageList.ImageStream")));
            this.foldersImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // foldersPanel
            // 
            this.foldersPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.foldersPanel.Location = new System.Drawing.Point(3, 16);
            this.foldersPanel.Name = "foldersPanel";
            this.foldersPanel.Size = new System.Drawing.Size(194, 8);
            this.foldersPanel.TabIndex = 0;
            // 
            // ContactimageList
            // 
            this.ContactimageList.ImageSize = new System.Drawing.Size(16, 16);
            this.ContactimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ContactimageList.ImageStream")));
            this.ContactimageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // verticalSplitter
            // 
            this.verticalSplitter.Location = new System.Drawing.Point(200, 113);
            this.verticalSplitter.Name = "verticalSplitter";
            this.verticalSplitter.Size = new System.Drawing.Size(3, 378);
            this.verticalSplitter.TabIndex = 4;
            this.verticalSplitter.TabStop = false;
            // 
            // documentsPanel
            // 
            this.documentsPanel.Controls.Add(this.previewGroupBox);
            this.documentsPanel.Controls.Add(this.horizontalSplitter);
            this.documentsPanel.Controls.Add(this.documentsListView);
            this.documentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsPanel.DockPadding.Top = 6;
            this.documentsPanel.Location = new System.Drawing.Point(203, 113);
            this.documentsPanel.Name = "documentsPanel";
            this.documentsPanel.Size = new System.Drawing.Size(699, 378);
            this.documentsPanel.TabIndex = 5;
            // 
            // previewGroupBox
            // 
            this.previewGroupBox.Controls.Add(this.panelStatus);
            this.previewGroupBox.Controls.Add(this.previewRichTextBox);
            this.previewGroupBox.Controls.Add(this.errorPanel);
            this.previewGroupBox.Controls.Add(this.previewPanel);
            this.previewGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewGroupBox.Location = new System.Drawing.Point(0, 163);
            this.previewGroupBox.Name = "previewGroupBox";
            this.previewGroupBox.Size = new System.Drawing.Size(699, 215);
            this.previewGroupBox.TabIndex = 3;
            this.previewGroupBox.TabStop = false;
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.ctrlDeliveryStatus1);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStatus.Location = new System.Drawing.Point(3, 108);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(693, 104);
            this.panelStatus.TabIndex = 7;
            // 
            // ctrlDeliveryStatus1
            // 
            this.ctrlDeliveryStatus1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDeliveryStatus1.Location = new System.Drawing.Point(0, 0);
            this.ctrlDeliveryStatus1.Name = "ctrlDeliveryStatus1";
            this.ctrlDeliveryStatus1.Size = new System.Drawing.Size(693, 104);
            this.ctrlDeliveryStatus1.TabIndex = 0;
            // 
            // previewRichTextBox
            // 
            this.previewRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewRichTextBox.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewRichTextBox.Location = new System.Drawing.Point(3, 136);
            this.previewRichTextBox.Name = "previewRichTextBox";
            this.previewRichTextBox.ReadOnly = true;
            this.previewRichTextBox.Size = new System.Drawing.Size(693, 76);
            this.previewRichTextBox.TabIndex = 6;
            this.previewRichTextBox.Text = "";
            this.previewRichTextBox.Leave += new System.EventHandler(this.previewRichTextBox_Leave);
            this.previewRichTextBox.Enter += new System.EventHandler(this.previewRichTextBox_Enter);
            // 
            // errorPanel
            // 
            this.errorPanel.BackColor = System.Drawing.SystemColors.Info;
            this.errorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorPanel.Controls.Add(this.label4);
            this.errorPanel.Controls.Add(this.errorLabel);
            this.errorPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.errorPanel.Location = new System.Drawing.Point(3, 56);
            this.errorPanel.Name = "errorPanel";
            this.errorPanel.Size = new System.Drawing.Size(693, 80);
            this.errorPanel.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.errorLabel.Text = "dsgfddsgfsdgfdsgfdsgsfdggggggggggggggggggggggggggggggggggggggggggggggggggfdasfasdfdsafdasfadsfdsafasfdsadsgfddsgfsdgfdsgfdsgsfdggggggggggggggggggggggggggggggggggggggggggggggggggfdasfasdfdsafdasfadsfdsafasfdsa";
            // 
            // previewPanel
            // 
            this.previewPanel.Controls.Add(this.lblTime);
            this.previewPanel.Controls.Add(this.toLabel);
            this.previewPanel.Controls.Add(this.fromLabel);
            this.previewPanel.Controls.Add(this.label2);
            this.previewPanel.Controls.Add(this.label1);
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.previewPanel.Location = new System.Drawing.Point(3, 16);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(693, 40);
            this.previewPanel.TabIndex = 0;
            // 
            // lblTime
            // 
            this.lblTime.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblTime.Location = new System.Drawing.Point(509, 0);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(184, 40);
            this.lblTime.TabIndex = 5;
            this.lblTime.Text = "Time:";
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(24, 16);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(432, 23);
            this.toLabel.TabIndex = 4;
            this.toLabel.Text = "label4";
            // 
            // fromLabel
            // 
            this.fromLabel.Location = new System.Drawing.Point(40, 0);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(416, 16);
            this.fromLabel.TabIndex = 3;
            this.fromLabel.Text = "label4";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "To:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "From:";
            // 
            // horizontalSplitter
            // 
            this.horizontalSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.horizontalSplitter.Location = new System.Drawing.Point(0, 160);
            this.horizontalSplitter.Name = "horizontalSplitter";
            this.horizontalSplitter.Size = new System.Drawing.Size(699, 3);
            this.horizontalSplitter.TabIndex = 1;
            this.horizontalSplitter.TabStop = false;
            // 
            // documentsListView
            // 
            this.documentsListView.Dock = System.Windows.Forms.DockStyle.Top;
            this.documentsListView.FullRowSelect = true;
            this.documentsListView.GridLines = true;
            this.documentsListView.HideSelection = false;
            this.documentsListView.Location = new System.Drawing.Point(0, 6);
            this.documentsListView.Name = "documentsListView";
            this.documentsListView.Size = new System.Drawing.Size(699, 154);
            this.documentsListView.SmallImageList = this.messagesImageList;
            this.documentsListView.TabIndex = 2;
            this.documentsListView.View = System.Windows.Forms.View.Details;
            this.documentsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.documentsListView_KeyDown);
            this.documentsListView.DoubleClick += new System.EventHandler(this.documentsListView_DoubleClick);
            this.documentsListView.SelectedIndexChanged += new System.EventHandler(this.documentsListView_SelectedIndexChanged);
            this.documentsListView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.documentsListView_QueryContinueDrag);
            this.documentsListView.Layout += new System.Windows.Forms.LayoutEventHandler(this.documentsListView_Layout);
            this.documentsListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.documentsListView_ColumnClick);
            this.documentsListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.documentsListView_ItemDrag);
            // 
            // messagesImageList
            // 
            this.messagesImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.messagesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("messagesImageList.ImageStream")));
            this.messagesImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // AutoSend_REceive
            // 
            this.AutoSend_REceive.Tick += new System.EventHandler(this.AutoSend_REceive_Tick);
            // 
            // Sync_Timer
            // 
            this.Sync_Timer.Enabled = true;
            this.Sync_Timer.Interval = 60000;
            this.Sync_Timer.Tick += new System.EventHandler(this.Sync_Timer_Tick);
            // 
            // LocalDataSync_Timer
            // 
            this.LocalDataSync_Timer.Enabled = true;
            this.LocalDataSync_Timer.Interval = 30000;
            this.LocalDataSync_Timer.Tick += new System.EventHandler(this.LocalDataSync_Timer_Tick);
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
            this.bottomSandBarDock.Location = new System.Drawing.Point(0, 513);
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            this.bottomSandBarDock.Size = new System.Drawing.Size(902, 0);
            this.bottomSandBarDock.TabIndex = 8;
            // 
            // leftSandBarDock
            // 
            this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandBarDock.Location = new System.Drawing.Point(0, 80);
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            this.leftSandBarDock.Size = new System.Drawing.Size(0, 433);
            this.leftSandBarDock.TabIndex = 6;
            // 
            // rightSandBarDock
            // 
            this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandBarDock.Location = new System.Drawing.Point(902, 80);
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            this.rightSandBarDock.Size = new System.Drawing.Size(0, 433);
            this.rightSandBarDock.TabIndex = 7;
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.menuBar);
            this.topSandBarDock.Controls.Add(this.mainToolBar);
            this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            this.topSandBarDock.Size = new System.Drawing.Size(902, 80);
            this.topSandBarDock.TabIndex = 9;
            // 
            // menuBar
            // 
            this.menuBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.viewMenuItem,
            this.toolsMenuItem,
            this.actionsMenuItem,
            this.helpMenuItem});
            this.menuBar.Guid = new System.Guid("76531f8c-440d-4b91-821a-99bf995e203b");
            this.menuBar.Location = new System.Drawing.Point(2, 0);
            this.menuBar.Name = "menuBar";
            this.menuBar.Size = new System.Drawing.Size(900, 24);
            this.menuBar.TabIndex = 0;
            this.menuBar.Tearable = false;
            this.menuBar.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.menuBar1_ButtonClick);
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.newMenuItem,
            this.openMenuItem,
            this.closeMenuItem,
            this.importMenuItem,
            this.exportMenuItem,
            this.printPreviewMenuItem,
            this.printMenuItem,
            this.LogOffMenuItem,
            this.exitMenuItem});
            this.fileMenuItem.Text = "&File";
            // 
            // newMenuItem
            // 
            this.newMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.newSMSMessageMenuItem,
            this.newFolderMenuItem});
            this.newMenuItem.Text = "&New";
            // 
            // newSMSMessageMenuItem
            // 
            this.newSMSMessageMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("newSMSMessageMenuItem.Icon")));
            this.newSMSMessageMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.newSMSMessageMenuItem.Text = "&SMS Message...";
            this.newSMSMessageMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.newSmsMessageMenuItem_Click);
            // 
            // newFolderMenuItem
            // 
            this.newFolderMenuItem.BeginGroup = true;
            this.newFolderMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftE;
            this.newFolderMenuItem.Text = "&Folder...";
            this.newFolderMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.newFolderMenuItem_Click);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Enabled = false;
            this.openMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.openMenuItem.Text = "&Open";
            this.openMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openMenuItem_Click);
            // 
            // closeMenuItem
            // 
            this.closeMenuItem.Enabled = false;
            this.closeMenuItem.Text = "&Close";
            this.closeMenuItem.Visible = false;
            // 
            // importMenuItem
            // 
            this.importMenuItem.BeginGroup = true;
            this.importMenuItem.Enabled = false;
            this.importMenuItem.Text = "&Import...";
            this.importMenuItem.Visible = false;
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Enabled = false;
            this.exportMenuItem.Text = "&Export...";
            this.exportMenuItem.Visible = false;
            // 
            // printPreviewMenuItem
            // 
            this.printPreviewMenuItem.BeginGroup = true;
            this.printPreviewMenuItem.Enabled = false;
            this.printPreviewMenuItem.Text = "Print Pre&view...";
            this.printPreviewMenuItem.Visible = false;
            // 
            // printMenuItem
            // 
            this.printMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.printMenuItem.Text = "&Print...";
            this.printMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.printMenuItem_Activate);
            // 
            // LogOffMenuItem
            // 
            this.LogOffMenuItem.BeginGroup = true;
            this.LogOffMenuItem.Text = "&Log Off";
            this.LogOffMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.LogOffMenuItem_Activate);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.exitMenuItem_Click);
            // 
            // editMenuItem
            // 
            this.editMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.undoMenuItem,
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.selectAllMenuItem,
            this.deleteMenuItem,
            this.moveToFolderMenuItem,
            this.copyToFolderMenuItem,
            this.empyDeletedItemsFolderMenuItem});
            this.editMenuItem.Text = "&Edit";
            // 
            // undoMenuItem
            // 
            this.undoMenuItem.Enabled = false;
            this.undoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.undoMenuItem.Text = "&Undo";
            // 
            // cutMenuItem
            // 
            this.cutMenuItem.BeginGroup = true;
            this.cutMenuItem.Enabled = false;
            this.cutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.cutMenuItem.Text = "Cu&t";
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Enabled = false;
            this.copyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.copyMenuItem.Text = "&Copy";
            this.copyMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.copyMenuItem_Activate);
            // 
            // pasteMenuItem
            // 
            this.pasteMenuItem.Enabled = false;
            this.pasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.pasteMenuItem.Text = "&Paste";
            // 
            // selectAllMenuItem
            // 
            this.selectAllMenuItem.BeginGroup = true;
            this.selectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.selectAllMenuItem.Text = "Select A&ll";
            this.selectAllMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.selectAllMenuItem_Click);
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.BeginGroup = true;
            this.deleteMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("deleteMenuItem.Icon")));
            this.deleteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.deleteMenuItem.Text = "&Delete";
            this.deleteMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.deleteMenuItem_Click);
            // 
            // moveToFolderMenuItem
            // 
            this.moveToFolderMenuItem.Enabled = false;
            this.moveToFolderMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
            this.moveToFolderMenuItem.Text = "&Move to Folder...";
            // 
            // copyToFolderMenuItem
            // 
            this.copyToFolderMenuItem.Enabled = false;
            this.copyToFolderMenuItem.Text = "Cop&y to Folder...";
            // 
            // empyDeletedItemsFolderMenuItem
            // 
            this.empyDeletedItemsFolderMenuItem.BeginGroup = true;
            this.empyDeletedItemsFolderMenuItem.Text = "&Empty Deleted Items Folder";
            this.empyDeletedItemsFolderMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.empyDeletedItemsFolderMenuItem_Click);
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.toolBarMenuItem,
            this.statusBarMenuItem,
            this.mnuViewRefresh,
            this.mnuMessageView});
            this.viewMenuItem.Text = "&View";
            // 
            // toolBarMenuItem
            // 
            this.toolBarMenuItem.Checked = true;
            this.toolBarMenuItem.Text = "&Toolbar";
            this.toolBarMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.toolBarMenuItem_Click);
            // 
            // statusBarMenuItem
            // 
            this.statusBarMenuItem.Checked = true;
            this.statusBarMenuItem.Text = "&Status Bar";
            this.statusBarMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.statusBarMenuItem_Click);
            // 
            // mnuViewRefresh
            // 
            this.mnuViewRefresh.BeginGroup = true;
            this.mnuViewRefresh.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.mnuViewRefresh.Text = "&Refresh";
            this.mnuViewRefresh.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuViewRefresh_Activate);
            // 
            // mnuMessageView
            // 
            this.mnuMessageView.BeginGroup = true;
            this.mnuMessageView.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.mnuSelfView,
            this.mnuTeamView,
            this.mnuAllView});
            this.mnuMessageView.Text = "Message View";
            // 
            // mnuSelfView
            // 
            this.mnuSelfView.Enabled = false;
            this.mnuSelfView.Tag = "sview";
            this.mnuSelfView.Text = "Self View";
            this.mnuSelfView.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuSelfView_Activate);
            // 
            // mnuTeamView
            // 
            this.mnuTeamView.Enabled = false;
            this.mnuTeamView.Tag = "tview";
            this.mnuTeamView.Text = "Department View";
            // 
            // mnuAllView
            // 
            this.mnuAllView.Enabled = false;
            this.mnuAllView.Tag = "aview";
            this.mnuAllView.Text = "Organization View";
            this.mnuAllView.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuAllView_Activate);
            // 
            // toolsMenuItem
            // 
            this.toolsMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.sendSMSMessagesMenuItem,
            this.organiseContactsMenuItem,
            this.renameCustomMergeFieldsMenuItem,
            this.findMenuItem,
            this.organiseMessageTemplates,
            this.messageShotWizardMenuItem,
            this.signaturemenuItem,
            this.menuItem25,
            this.mnuSMSEmail,
            this.mnuAutoOptout,
            this.menuReplyItem,
            this.forwardMenuItem,
            this.messageSendingReportsMenuItem,
            this.optionsMenuItem,
            this.dbSettingMenuItem,
            this.mnuWapSite,
            this.menuButtonItem1});
            this.toolsMenuItem.Text = "&Tools";
            // 
            // sendSMSMessagesMenuItem
            // 
            this.sendSMSMessagesMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("sendSMSMessagesMenuItem.Icon")));
            this.sendSMSMessagesMenuItem.Text = "&Send && Receive Messages...";
            this.sendSMSMessagesMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.sendSMSMessagesMenuItem_Click);
            // 
            // organiseContactsMenuItem
            // 
            this.organiseContactsMenuItem.BeginGroup = true;
            this.organiseContactsMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("organiseContactsMenuItem.Icon")));
            this.organiseContactsMenuItem.Text = "Organise &Contacts...";
            this.organiseContactsMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.organiseContactsMenuItem_Click);
            // 
            // renameCustomMergeFieldsMenuItem
            // 
            this.renameCustomMergeFieldsMenuItem.Text = "R&ename Custom Merge Fields...";
            this.renameCustomMergeFieldsMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.renameCustomMergeFieldsMenuItem_Click);
            // 
            // findMenuItem
            // 
            this.findMenuItem.BeginGroup = true;
            this.findMenuItem.Enabled = false;
            this.findMenuItem.Text = "&Find...";
            // 
            // organiseMessageTemplates
            // 
            this.organiseMessageTemplates.BeginGroup = true;
            this.organiseMessageTemplates.Icon = ((System.Drawing.Icon)(resources.GetObject("organiseMessageTemplates.Icon")));
            this.organiseMessageTemplates.Text = "Organise Message &Templates...";
            this.organiseMessageTemplates.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.organiseMessageTemplates_Click);
            // 
            // messageShotWizardMenuItem
            // 
            this.messageShotWizardMenuItem.BeginGroup = true;
            this.messageShotWizardMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("messageShotWizardMenuItem.Icon")));
            this.messageShotWizardMenuItem.Text = "&Message Shot Wizard...";
            this.messageShotWizardMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.messageShotWizardMenuItem_Click);
            // 
            // signaturemenuItem
            // 
            this.signaturemenuItem.BeginGroup = true;
            this.signaturemenuItem.Text = "S&ignature";
            this.signaturemenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.signaturemenuItem_Click);
            // 
            // menuItem25
            // 
            this.menuItem25.BeginGroup = true;
            this.menuItem25.Text = "Mess&age Rules...";
            this.menuItem25.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItem25_Click);
            // 
            // mnuSMSEmail
            // 
            this.mnuSMSEmail.Text = "SMS via Email...";
            this.mnuSMSEmail.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuSMSEmail_Activate);
            // 
            // mnuAutoOptout
            // 
            this.mnuAutoOptout.Text = "&Auto Optout Contacts Criteria";
            this.mnuAutoOptout.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuAutoOptout_Activate);
            // 
            // menuReplyItem
            // 
            this.menuReplyItem.BeginGroup = true;
            this.menuReplyItem.Icon = ((System.Drawing.Icon)(resources.GetObject("menuReplyItem.Icon")));
            this.menuReplyItem.Text = "Reply...";
            this.menuReplyItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuReplyItem_Activate);
            // 
            // forwardMenuItem
            // 
            this.forwardMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("forwardMenuItem.Icon")));
            this.forwardMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.forwardMenuItem.Text = "&Forward...";
            this.forwardMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.forwardMenuItem_Click);
            // 
            // messageSendingReportsMenuItem
            // 
            this.messageSendingReportsMenuItem.BeginGroup = true;
            this.messageSendingReportsMenuItem.Enabled = false;
            this.messageSendingReportsMenuItem.Text = "Message Sending &Reports...";
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.BeginGroup = true;
            this.optionsMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("optionsMenuItem.Icon")));
            this.optionsMenuItem.Text = "&Options...";
            this.optionsMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.optionsMenuItem_Click);
            // 
            // dbSettingMenuItem
            // 
            this.dbSettingMenuItem.BeginGroup = true;
            this.dbSettingMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("dbSettingMenuItem.Icon")));
            this.dbSettingMenuItem.Text = "&Database Settings";
            this.dbSettingMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.dbSettingMenuItem_Click);
            // 
            // mnuWapSite
            // 
            this.mnuWapSite.BeginGroup = true;
            this.mnuWapSite.Text = "My WAP Site";
            this.mnuWapSite.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuWapSite_Activate);
            // 
            // menuButtonItem1
            // 
            this.menuButtonItem1.BeginGroup = true;
            this.menuButtonItem1.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.mnuUsers,
            this.mnuDepartments});
            this.menuButtonItem1.Text = "MultiUser Settings";
            // 
            // mnuUsers
            // 
            this.mnuUsers.Text = "Users";
            this.mnuUsers.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuUsers_Activate);
            // 
            // mnuDepartments
            // 
            this.mnuDepartments.Text = "Departments";
            this.mnuDepartments.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuDepartments_Activate);
            // 
            // actionsMenuItem
            // 
            this.actionsMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.OrderMONumberMenuItem,
            this.activateProductOnlineMenuItem,
            this.changeActivateProductOnlineMenuItem,
            this.checkCreditsOnlineMenuItem,
            this.buyCreditsOnlineMenuItem});
            this.actionsMenuItem.Text = "&Actions";
            // 
            // OrderMONumberMenuItem
            // 
            this.OrderMONumberMenuItem.BeginGroup = true;
            this.OrderMONumberMenuItem.Text = "Get &Inbound Number...";
            this.OrderMONumberMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.OrderMONumberMenuItem_Click);
            // 
            // activateProductOnlineMenuItem
            // 
            this.activateProductOnlineMenuItem.BeginGroup = true;
            this.activateProductOnlineMenuItem.Text = "&Activate Product Online...";
            this.activateProductOnlineMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.activateProductOnlineMenuItem_Click);
            // 
            // changeActivateProductOnlineMenuItem
            // 
            this.changeActivateProductOnlineMenuItem.Text = "Change Your Activation &Details Online...";
            this.changeActivateProductOnlineMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.changeActivateProductOnlineMenuItem_Click);
            // 
            // checkCreditsOnlineMenuItem
            // 
            this.checkCreditsOnlineMenuItem.Text = "Chec&k Message Credits Online...";
            this.checkCreditsOnlineMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.checkCreditsOnlineMenuItem_Click);
            // 
            // buyCreditsOnlineMenuItem
            // 
            this.buyCreditsOnlineMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("buyCreditsOnlineMenuItem.Icon")));
            this.buyCreditsOnlineMenuItem.Text = "&Buy Message Credits Online...";
            this.buyCreditsOnlineMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.buyCreditsOnlineMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.contentsMenuItem,
            this.searchForHelpOnMenuItem,
            this.mnuDiagnostics,
            this.mnuAutoUpgrade,
            this.aboutMenuItem});
            this.helpMenuItem.Text = "&Help";
            // 
            // contentsMenuItem
            // 
            this.contentsMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("contentsMenuItem.Icon")));
            this.contentsMenuItem.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.contentsMenuItem.Text = "&Contents...";
            this.contentsMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.contentsMenuItem_Click);
            // 
            // searchForHelpOnMenuItem
            // 
            this.searchForHelpOnMenuItem.Text = "&Search for Help On...";
            this.searchForHelpOnMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.searchForHelpOnMenuItem_Click);
            // 
            // mnuDiagnostics
            // 
            this.mnuDiagnostics.BeginGroup = true;
            this.mnuDiagnostics.Text = "Diagnostics";
            this.mnuDiagnostics.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuDiagnostics_Activate);
            // 
            // mnuAutoUpgrade
            // 
            this.mnuAutoUpgrade.BeginGroup = true;
            this.mnuAutoUpgrade.Text = "Auto &Upgrade";
            this.mnuAutoUpgrade.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuAutoUpgrade_Activate);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.BeginGroup = true;
            this.aboutMenuItem.Text = "&About e-txt";
            this.aboutMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.aboutMenuItem_Click);
            // 
            // mainToolBar
            // 
            this.mainToolBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.newToolBarBtn,
            this.deleteToolBarButton,
            this.forwardToolBarButton,
            this.ReplyToolbarButtonItem,
            this.sendToolBarButton,
            this.addressBookToolBarButton,
            this.messageShotWizardToolBarButton,
            this.optionToolBarButton,
            this.templateToolbarButton,
            this.creditsToolbarButton,
            this.helpToolbarButton,
            this.LogOffToolBoxItem});
            this.mainToolBar.DockLine = 1;
            this.mainToolBar.Guid = new System.Guid("7900508f-443d-48b5-a665-3ab0fdb67104");
            this.mainToolBar.ImageList = this.toolBarImageListNew;
            this.mainToolBar.Location = new System.Drawing.Point(2, 24);
            this.mainToolBar.Name = "mainToolBar";
            this.mainToolBar.Size = new System.Drawing.Size(900, 56);
            this.mainToolBar.Stretch = true;
            this.mainToolBar.TabIndex = 1;
            this.mainToolBar.Tearable = false;
            this.mainToolBar.TextAlign = TD.SandBar.ToolBarTextAlign.Right;
            this.mainToolBar.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.mainToolBar_ButtonClick);
            // 
            // newToolBarBtn
            // 
            this.newToolBarBtn.ImageIndex = 0;
            this.newToolBarBtn.Text = "New SMS";
            this.newToolBarBtn.ToolTipText = "New SMS";
            // 
            // deleteToolBarButton
            // 
            this.deleteToolBarButton.ImageIndex = 1;
            this.deleteToolBarButton.Text = "Delete";
            this.deleteToolBarButton.ToolTipText = "Delete";
            // 
            // forwardToolBarButton
            // 
            this.forwardToolBarButton.BeginGroup = true;
            this.forwardToolBarButton.ImageIndex = 2;
            this.forwardToolBarButton.Text = "Forward";
            this.forwardToolBarButton.ToolTipText = "Forward";
            // 
            // ReplyToolbarButtonItem
            // 
            this.ReplyToolbarButtonItem.ImageIndex = 13;
            this.ReplyToolbarButtonItem.Text = "Reply";
            // 
            // sendToolBarButton
            // 
            this.sendToolBarButton.BeginGroup = true;
            this.sendToolBarButton.ImageIndex = 3;
            this.sendToolBarButton.Text = "Send/Recv.";
            this.sendToolBarButton.ToolTipText = "&Send && Receive Messages";
            // 
            // addressBookToolBarButton
            // 
            this.addressBookToolBarButton.BeginGroup = true;
            this.addressBookToolBarButton.ImageIndex = 5;
            this.addressBookToolBarButton.Text = "Contacts";
            this.addressBookToolBarButton.ToolTipText = "Organise Contacts";
            // 
            // messageShotWizardToolBarButton
            // 
            this.messageShotWizardToolBarButton.BeginGroup = true;
            this.messageShotWizardToolBarButton.ImageIndex = 7;
            this.messageShotWizardToolBarButton.Text = "Wizard";
            this.messageShotWizardToolBarButton.ToolTipText = "Message Shot Wizard";
            // 
            // optionToolBarButton
            // 
            this.optionToolBarButton.BeginGroup = true;
            this.optionToolBarButton.ImageIndex = 10;
            this.optionToolBarButton.Text = "Options";
            this.optionToolBarButton.ToolTipText = "Options";
            // 
            // templateToolbarButton
            // 
            this.templateToolbarButton.ImageIndex = 11;
            this.templateToolbarButton.Text = "Templates";
            this.templateToolbarButton.ToolTipText = "Templates";
            // 
            // creditsToolbarButton
            // 
            this.creditsToolbarButton.ImageIndex = 12;
            this.creditsToolbarButton.Text = "Credits";
            this.creditsToolbarButton.ToolTipText = "Credits";
            // 
            // helpToolbarButton
            // 
            this.helpToolbarButton.ImageIndex = 8;
            this.helpToolbarButton.Text = "Help";
            this.helpToolbarButton.ToolTipText = "Help";
            // 
            // LogOffToolBoxItem
            // 
            this.LogOffToolBoxItem.ImageIndex = 14;
            this.LogOffToolBoxItem.Tag = "logoff";
            this.LogOffToolBoxItem.Text = "Log Off";
            // 
            // newToolBarButton
            // 
            this.newToolBarButton.ImageIndex = 0;
            this.newToolBarButton.Text = "New SMS";
            this.newToolBarButton.ToolTipText = "New SMS Message";
            // 
            // FolderMenu
            // 
            this.FolderMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.NewFolderMenu,
            this.RenameMenu,
            this.DeleteMenu});
            // 
            // NewFolderMenu
            // 
            this.NewFolderMenu.Index = 0;
            this.NewFolderMenu.Text = "&New Folder...";
            this.NewFolderMenu.Click += new System.EventHandler(this.newFolderMenuItem_Click);
            // 
            // RenameMenu
            // 
            this.RenameMenu.Index = 1;
            this.RenameMenu.Text = "&Rename Folder...";
            this.RenameMenu.Click += new System.EventHandler(this.RenameMenu_Click);
            // 
            // DeleteMenu
            // 
            this.DeleteMenu.Index = 2;
            this.DeleteMenu.Text = "Delete Folder...";
            this.DeleteMenu.Click += new System.EventHandler(this.DeleteMenu_Click);
            // 
            // RuleSync_Timer
            // 
            this.RuleSync_Timer.Enabled = true;
            this.RuleSync_Timer.Interval = 300000;
            this.RuleSync_Timer.Tick += new System.EventHandler(this.RuleSync_Timer_Tick);
            // 
            // printSMSDocument
            // 
            this.printSMSDocument.Font = null;
            this.printSMSDocument.SmsDocument = null;
            // 
            // SmsPressForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(902, 513);
            this.Controls.Add(this.documentsPanel);
            this.Controls.Add(this.verticalSplitter);
            this.Controls.Add(this.foldersGroupBox);
            this.Controls.Add(this.infoPanel);
            this.Controls.Add(this.mainStatusBar);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SmsPressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "e-txt";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SmsPressForm_Closing);
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.Activated += new System.EventHandler(this.SmsPressForm_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.mainStatusBarPanel)).EndInit();
            this.infoPanel.ResumeLayout(false);
            this.foldersGroupBox.ResumeLayout(false);
            this.documentsPanel.ResumeLayout(false);
            this.previewGroupBox.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.errorPanel.ResumeLayout(false);
            this.previewPanel.ResumeLayout(false);
            this.topSandBarDock.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            // Exits when another process with the same name is already running. Application.Exit
            // here only returns, because no message loop has been started yet.
            Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            string processName = currentProcess.ProcessName;
            if (System.Diagnostics.Process.GetProcessesByName(processName).Length > 1)
            {
                Application.Exit();
                return;
            }
            // The file name is resolved against the current working directory, not the
            // executable's folder, so starting from another directory fails this check.
            if (!File.Exists("e-txt.exe.config"))
            {
                MessageBox.Show("Configuration file missing. Application will not start. \nContact Melbevik for more information.","e-txt");
                Application.Exit();
                return;
            }

            // Becomes true only on the first run under App.nw. It then picks a setup message
            // instead of a connection error if the database cannot be reached.
            bool IncorrectDBPasswordHit = false;

            // FirstInstall is "0" until this block has run once. Under App.nw that first run moves
            // the plain DBPassword app setting into the settings file in encrypted form, then sets
            // the flag to "1" so the move never repeats.
            string firstinstall = ConfigurationSettings.AppSettings["FirstInstall"];
            if (App.nw)
            {
                string oldPass = ConfigurationSettings.AppSettings["DBPassword"];
                if (firstinstall == "0")
                {
                    IncorrectDBPasswordHit = true;
                    if (oldPass != null && oldPass.Length > 0)
                    {
                        RegistryManager.Instance.writeIntoFile("DBPassword", App.Encrypt(oldPass));
                    }
                    RegistryManager.Instance.writeIntoFile("FirstInstall", "1");
                }
            }
            else
            {
                // Outside App.nw there is nothing to migrate, so the flag is simply set.
                RegistryManager.Instance.writeIntoFile("FirstInstall", "1");
            }
            
			// Installed before any form is shown, so exceptions on the UI thread go to this
			// handler instead of the default dialog.
			CustomExceptionHandler eh = new CustomExceptionHandler();
			Application.ThreadException+=new ThreadExceptionEventHandler(eh.OnThreadException);
			
			ixmeVan.AutoUpgrade autoUpgrade = null;

			try
			{
                #region Registry Mdac Version Check
                // Returns without starting anything if the data access components are too old.
                if (!App.CheckCompatibleMDACVersion())
                {
                    MessageBox.Show("To run Etxt Successully,MDAC version 2.7 or greater should be installed on your machine. Please install the lastest MDAC from http://msdn.microsoft.com/data/default.aspx \n\r Please click OK to close the application","Etxt");
                    return;
                }
                #endregion

			    // A failed connection opens the database settings dialog and then ends the
			    // process. The new settings take effect only on the next start.
			    if (!DatabaseManager.Instance.connectionsuccess)
                {
                    if (IncorrectDBPasswordHit)
                    {
                        MessageBox.Show("Please configure e-txt application with your database server settings.", "e-txt - Database Connection", MessageBoxButtons.OK);
                    }
                    else
                    {
                        MessageBox.Show("Unable to connect e-txt database. Please check whether your database server is RUNNING. Your database login password may have got changed. e-txt cannot start without valid database.", "e-txt - Database Connection Error", MessageBoxButtons.OK);
                    }
                    DatabaseSetting dialog = new DatabaseSetting();
                    dialog.ShowDialog();
                    return;
                }
                AppDomain current = System.AppDomain.CurrentDomain;
                // Seeds the service base URLs and resets the database file's attributes before the
                // version check reads the database.
                MakeChangesToConfigFile();
                ChangeDBAttribute();
                // True when the database version is higher than the executable's. The upgrade is
                // then started without a prompt, and StartApp is not called on this path.
                if (CheckForValidDBVersion())
                {
                    App.Instance.UserInfo(null, "e-txt has detected that you are using an older exe with new database version.\nHence e-txt is upgrading to the latest version.");
                    autoUpgrade = ixmeVan.AutoUpgrade.Create(RegistryManager.Instance.GetStringValue("UpgradePath", "http://localhost/", "") + "?");
                    autoUpgrade.IsUpgradeAvailable(true);
                }
                else
                {
                    string lastupdatetime = RegistryManager.Instance.GetStringValue("LastUpgrade", "", "");
                    // The upgrade server is asked only when the postponement stored in LastUpgrade
                    // has passed and an internet connection is detected.
                    if (CheckForUpgrade() && InternetConnection.DetermineConnectedState())
                    {
                        string version = "";
                        autoUpgrade = ixmeVan.AutoUpgrade.Create(RegistryManager.Instance.GetStringValue("UpgradePath", "http://localhost/", "") + "?");
                        // Finds the manifest entry for the main executable so its version can be
                        // shown in the prompt. If there is no such entry the prompt shows an empty
                        // version.
                        for (int i = 0; i < autoUpgrade.ManifestFiles.Count; i++)
                        {
                            ixmeVan.AutoUpgrade.File file = autoUpgrade.ManifestFiles[i];
                            if (file.Name == "e-txt.exe")
                            {
                                version = file.Version;
                            }
                        }
                        // The false call only tests whether an upgrade exists. Every branch that
                        // calls it with true goes on to upgrade and does not call StartApp.
                        if (autoUpgrade.IsUpgradeAvailable(false))
                        {
                            // A stored value equal to DateTime.MinValue ticks, the string "0",
                            // starts the upgrade without asking.
                            if (lastupdatetime == DateTime.MinValue.Ticks.ToString())
                            {
                                SetLastUpgradeTime(0);
                                autoUpgrade.IsUpgradeAvailable(true);
                            }
                            else
                            {
                                // Yes clears the postponement and upgrades. No postpones the next
                                // check by upgradeIntervalDays and starts the application.
                                DialogResult dialogResult = MessageBox.Show("A new version(" + version + ") of e-txt is available. \nWould u like to download the upgrade?", "e-txt AutoUpgrade Prompt", MessageBoxButtons.YesNo);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    SetLastUpgradeTime(0);
                                    autoUpgrade.IsUpgradeAvailable(true);
                                }
                                else
                                {
                                    SetLastUpgradeTime(upgradeIntervalDays);
                                    StartApp();
                                }
                            }
                        }
                        else
                        {
                            // No upgrade found: the next check is pushed back by
                            // upgradeIntervalDays before the app starts.
                            SetLastUpgradeTime(upgradeIntervalDays);
                            StartApp();
                        }
                    }
                    else
                    {
                        StartApp();
                    }
                }
			}
                
			catch (Exception exp)
			{
				// Any exception that escapes the startup sequence, including ones from StartApp,
				// is shown here, and Main then returns.
				App.Instance.UserError(null,exp.Message);
			}
			finally
			{
				autoUpgrade =null;
			}
		}

        /// <summary>
        /// Stores in LastUpgrade the earliest moment the next upgrade check may run. An interval of
        /// 0 stores an empty string, which CheckForUpgrade treats as due at once. An interval of 7
        /// stores the ticks of the current local time plus seven days.
        /// </summary>
        static void SetLastUpgradeTime(int interval)
        {
            if (interval == 0)
            {
                RegistryManager.Instance.WriteValue("LastUpgrade", "", "");
                return;
            }
            DateTime dt=new DateTime(DateTime.Now.Ticks);
            dt=dt.AddDays(interval);
            RegistryManager.Instance.WriteValue("LastUpgrade",dt.Ticks.ToString(),"");
        }

		/// <summary>
		/// Shows the exception's message, source and stack trace in a plain message box.
		/// </summary>
		static private void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
            Exception e = (Exception)args.ExceptionObject;
			
			MessageBox.Show("In global Handler " + e.Message +"\n"+e.Source +"\n"+e.StackTrace);
		}

        /// <summary>
        /// Handles UI-thread exceptions. It stops timer work first, then restarts the application
        /// for SQL error number 11, and closes the main form for every other exception.
        /// </summary>
        static private void GlobalExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs args)
        {

            Exception Ex = args.Exception;


            // The innermost exception is the one tested, so an SqlException wrapped in other
            // exceptions still takes the SQL branch.
            Exception baseEx = Ex.GetBaseException();
            App.Instance.SmsPressForm.DisableTimers();
            if (baseEx.GetType().ToString() == "System.Data.SqlClient.SqlException")
            {
                SqlException SqlEx = (SqlException)baseEx;

                // Only this error number leads to the restart message; every other SQL error takes
                // the fatal-error path below.
                if (SqlEx.Number == 11)
                {
                    MessageBox.Show("Your database is no longer available.Click OK to check your database settings");
                    App.Restart();
                }
                else
                {
                    MessageBox.Show("Fatal Error : " + Ex.Message + "\n\n" + Ex.Source + "\n" + Ex.StackTrace + "\n Your Application will close");

                    // An exception thrown while closing is swallowed, so the handler itself never
                    // throws.
                    try
                    {
                        App.Instance.SmsPressForm.Close();
                    }
                    catch (Exception E)
                    {
                    }
                }

            }
            else
            {
                MessageBox.Show("Fatal Error : " + Ex.Message + "\n\n" + Ex.Source + "\n" + Ex.StackTrace + "\n Your Application will close");

                try
                {
                    App.Instance.SmsPressForm.Close();
                }
                catch (Exception E)
                {
                }
            }

        }

        /// <summary>
        /// Builds the database file path from the startup folder and the RelativePath setting,
        /// which defaults to "Database", and sets its attributes to Archive only. This replaces
        /// every other attribute flag. Any failure, such as a missing file, is ignored.
        /// </summary>
        static void ChangeDBAttribute()
        {
            try
            {
                string path = Application.StartupPath + "\\" + RegistryManager.Instance.GetStringValue("RelativePath", (string)null, "Database");
                File.SetAttributes(path, FileAttributes.Archive);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Writes the default base URL and service URL only when the stored value is empty.
        /// Existing values are never overwritten.
        /// </summary>
        static void MakeChangesToConfigFile()
        {

            if (RegistryManager.Instance.GetStringValue("baseURL", "", "") == "")
            {
                RegistryManager.Instance.WriteValue("baseURL", "https://dmp.example/", "");

            }

            if (RegistryManager.Instance.GetStringValue("baseServiceURL", "", "") == "")
            {

                RegistryManager.Instance.WriteValue("baseServiceURL", "https://dmp.example/services/", "");
            }

        }

        /// <summary>
        /// LastUpgrade holds the ticks of the earliest next check. An empty or missing value means
        /// a check is due now. A stored value that is earlier than the current time, including "0",
        /// also means a check is due.
        /// </summary>
        private static bool CheckForUpgrade()
        {

            string lastupdatetime = RegistryManager.Instance.GetStringValue("LastUpgrade", "", "");
            DateTime dt = DateTime.MinValue;
            if (lastupdatetime == null || lastupdatetime == "")
            {
                return true;
            }
            // A value that is not numeric makes long.Parse throw. That exception reaches the catch
            // block in Main.
            long ltmp = long.Parse(lastupdatetime);
            DateTime dt2 = new DateTime(DateTime.Now.Ticks);
            if (ltmp < dt2.Ticks)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false on any failure. Only the two credential exceptions also rewrite the stored
        /// activation key; any other failure, such as no connection, leaves it as it is.
        /// </summary>
        static bool ValidateUserOnServer(string userName, string password, string actkey)
        {
            bool bvalid = true;

            try
            {
                UserAuthenticate(userName, password);
            }
            catch (UserNonExistentException un)
            {
                bvalid = false;
                UNPWDInvalid(un, actkey);
            }

            catch (UserPasswordInvalidException un)
            {
                bvalid = false;
                UNPWDInvalid(un, actkey);

            }
            catch (Exception ue)
            {
                bvalid = false;
            }

            return bvalid;

        }





        /// <summary>
        /// Both credential exceptions get the same DelAndWriteIntoFile call on the ActivationKey
        /// entry. An exception of any other type changes nothing.
        /// </summary>
        private static void UNPWDInvalid(Exception exp, string actkey)
        {

            if (exp is UserNonExistentException)
            {
                RegistryManager.Instance.DelAndWriteIntoFile("ActivationKey", actkey, true);

            }

            else if (exp is UserPasswordInvalidException)
            {
                RegistryManager.Instance.DelAndWriteIntoFile("ActivationKey", actkey, true);
            }


        }
        /// <summary>
        /// Success is signalled by Invoke returning normally. A rejection arrives as one of the
        /// typed exceptions that ValidateUserOnServer catches.
        /// </summary>
        static void UserAuthenticate(string un, string pwd)
        {
            InternetConnection _IConn = new InternetConnection(null);
            RpcUserAuthenticate _RpcUserAuth = new RpcUserAuthenticate(null, _IConn);
            _RpcUserAuth.SetInputParameters(un, pwd);
            _RpcUserAuth.Invoke();
        }

        # region startapp and its functions

        /// <summary>
        /// Runs after Main's checks. It shows the splash, builds the main form, handles activation
        /// and login depending on App.nw, loads preferences, then blocks in Application.Run until
        /// the form closes.
        /// </summary>
        private static void StartApp()
        {
            // Splash failures are ignored, because the splash is only cosmetic.
            try
            {
                splashForm = new SplashForm();
                splashForm.Show();
                splashForm.Refresh();

            }
            catch (Exception ex)
            {
            }
            // The form is built before the login dialogs, so its constructor's credential check
            // and folder setup have run before any login prompt appears.
            SmsPressForm dialog = new SmsPressForm();
            


            #region Temporary Activation Key

            // Under App.nw, a stored key with an unactivated user opens the activation wizard. On
            // success the key is written into t_activationkey, and IsProdAlreadyShown keeps
            // mainForm_Load from opening the wizard again.
            if (App.nw)
            {
                try
                {
                    string temp_act_key = RegistryManager.Instance.GetStringValue("ActivationKey", "", "");
                    if (temp_act_key != null && temp_act_key.Trim() != string.Empty && !App.Instance.User.IsProductActivated)
                    {
                        ProductActivationWizardDialog di = new ProductActivationWizardDialog();
                        DialogResult diaresult = di.ShowDialog();
                        IsProdAlreadyShown = true;
                        if (diaresult == DialogResult.Cancel)
                        {

                            Application.Exit();
                        }
                        else
                        {
                            // Single quotes are doubled so the key fits inside the SQL string
                            // literal. For example, ab'c becomes ab''c.
                            DatabaseManager.Instance.ExecSQLNoRec("update t_activationkey set activationkey = '" + temp_act_key.Replace("'", "''") + "'");

                        }
                    }
                }
                catch
                {
                    // Any failure in this block becomes one generic exception, which Main's catch
                    // shows to the user.
                    throw new Exception("Activation Key not updated properly.");
                }
            }

            #endregion


            #region Validate User
            // Login is asked for only once the product is activated. Outside App.nw, Preferences
            // is loaded here because its Authentication_Required flag decides whether the Login
            // dialog appears, and Cancel ends the application.
            if ((App.Instance.User.IsProductActivated))
            {
                if (!App.nw)
                {
                    App.Pref = new Preferences();
                    if (App.Pref.Authentication_Required)
                    {
                        Login l = new Login();
                        DialogResult result1 = l.ShowDialog();
                        if (result1 == DialogResult.Cancel)
                        {
                            Application.Exit();
                            return;
                        }
                    }

                }

                else
                {
                    bool b = false;

                    string actname = RegistryManager.Instance.GetStringValue("ActivationKey", "", "");
                    string tempact_key = null;
                    // b becomes true only when t_activationkey holds a non-empty key. Without it,
                    // no login happens on this path.
                    tempact_key = DatabaseManager.Instance.ExecuteScalar("select activationkey from t_activationkey").ToString();

                    if (tempact_key != null && tempact_key != string.Empty)
                    {
                        b = true;
                    }

                    if (App.Instance.User.IsProductActivated)
                    {

                        if (b)
                        {
                            string islogin;
                            try
                            {
                                // Seeds IsAutoLogin as "false" in the settings file when it is
                                // missing or cannot be read.
                                islogin = RegistryManager.Instance.GetStringValue("IsAutoLogin", "notfound", "");
                                if (islogin == null || islogin.Trim().ToLower() == "notfound")
                                {
                                    RegistryManager.Instance.writeIntoFile("IsAutoLogin", "false");
                                }
                            }
                            catch
                            {
                                RegistryManager.Instance.writeIntoFile("IsAutoLogin", "false");
                            }
                            // The decision below reads IsAutoLogin from the application
                            // configuration. An empty value is treated as missing, and missing or
                            // "false" leads to the interactive NetworkLogin dialog.
                            string isAutoLogin = ConfigurationSettings.AppSettings["IsAutoLogin"];



                            if (isAutoLogin != null && isAutoLogin == string.Empty)
                            {
                                isAutoLogin = null;
                            }

                            if (isAutoLogin == null || isAutoLogin.ToLower().Trim() == "false")
                            {
                                NetworkLogin l = new NetworkLogin();
                                DialogResult result1 = l.ShowDialog();
                                IsNetworkLogin = true;

                                if (result1 == DialogResult.Cancel)
                                {
                                    IsNetworkLogin = false;
                                    Application.Exit();
                                    return;
                                }
                            }

                            else if (isAutoLogin.Trim().ToLower() == "true")
                            {
                                // Automatic login takes the credentials from the configured
                                // activation key. The key must have more than three parts, for
                                // example four, to yield the username from part 1 and the password
                                // from part 2. With fewer parts both stay null, and an
                                // invalid-credentials message is followed by a forced login.
                                string act_key = ConfigurationSettings.AppSettings["ActivationKey"];
                                if (act_key != null && act_key != string.Empty)
                                {
                                    string[] value = Common.getvaluesfromActivationKey(act_key, true);
                                    string username = null;
                                    string password = null;
                                    if (value.Length > 3)
                                    {
                                        username = value[1];
                                        password = value[2];
                                    }

                                    if (username != null && password != null)
                                    {
                                        UserDoc _userDoc = new UserDoc();
                                        // On valid credentials a fresh User is created and the
                                        // network user is loaded by name. A null result ends the
                                        // application with a corrupted-configuration message.
                                        if (_userDoc.checkLogin(username, password))
                                        {
                                            App.Instance.User = new User();
                                            App.Instance.NetworkUser = UserDoc.LoadUser(username);
                                            IsNetworkLogin = true;
                                            if (App.Instance.NetworkUser == null)
                                            {
                                                IsNetworkLogin = false;
                                                App.Instance.UserInfo(null, "This user's configuration information has got corrupted. e-txt will exit. Login again with another username or contact e-txt support!");
                                                Application.Exit();
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // Invalid credentials force the login dialog.
                                            // IsNetworkLogin is set to true after EnforceLogin
                                            // returns.
                                            NetworkLogin.EnforceLogin();
                                            IsNetworkLogin = true;
                                        }
                                    }
                                    else
                                    {
                                        App.Instance.UserInfo(null, "Invalid username/password!");
                                        NetworkLogin.EnforceLogin();
                                        IsNetworkLogin = true;
                                    }
                                }
                                else
                                {
                                    App.Instance.UserInfo(null, "Activation Key not found!");
                                    NetworkLogin.EnforceLogin();
                                    IsNetworkLogin = true;
                                }
                            }
                        }

                    }
                }
            }
            #endregion

            // Both branches create a new Preferences object, replacing any instance built above
            // for the login check.
            if (App.nw)
            {
                App.Pref = new Preferences();
            }
            else
            {
                App.Pref = new Preferences();
            }

            // App.DoGC runs every time the message loop goes idle, for the whole life of the
            // application.
            Application.Idle += new EventHandler(App.DoGC);


            // Blocks until the main form closes. Closing then calls Application.Exit.
            Application.Run(dialog);
        }
        # endregion




        #region Load Folders
        /// <summary>
        /// Rebuilds the folder tree through FolderManager, then refreshes the preview, since
        /// rebuilding can change which message is selected.
        /// </summary>
        private void LoadAllFolders()
		{
			FolderManager.Instance.LoadAllFolders();
			UpdatePreviewPanel();
		}

        /// <summary>
        /// Passes the folder id on to FolderManager. OnNewFolder passes the folder that was
        /// selected before the New Folder dialog opened.
        /// </summary>
        private void LoadAllFolders(int folder_id)
        {
            FolderManager.Instance.LoadAllFolders(folder_id);
            UpdatePreviewPanel();
        }
        #endregion

		#region Utility Methods
		/// <summary>
		/// Can be called from any thread. Off the UI thread it posts itself with BeginInvoke and
		/// returns at once, so the list is filled later and not by the time this call returns.
		/// </summary>
		public void LoadFolderDocuments(Folder folder) 
		{
			if (this.documentsListView.InvokeRequired)
			{
                this.documentsListView.BeginInvoke(new LoadFolderDocumentsDelegate(LoadFolderDocuments), new object[1] { folder });
            }
			else
			{
				// The folder fills the list view itself. The last column is widened afterwards,
				// because the column set can differ between folder types.
				folder.LoadDocuments(this.documentsListView);
                
                documentsListView_AdjustColumnHeaderWidths();
                // The root folder's documents are cleared straight after loading, so selecting the
                // root shows an empty list.
                if (App.Instance.CompareEnum(folder.Type,Folder.FolderType.Root)=="Root")
				{
					this.documentsListView.BeginUpdate();
					this.documentsListView.Items.Clear();
					this.documentsListView.EndUpdate();
				}
				else 
				{
					// Selecting the first item raises SelectedIndexChanged, which calls
					// UpdatePreviewPanel. An empty list raises no event, so the preview is cleared
					// directly instead.
					if (this.documentsListView.Items.Count > 0) 
					{
						this.documentsListView.BeginUpdate();						
						this.documentsListView.Items[0].Selected = true;
						this.documentsListView.EndUpdate();
					}
					else
						this.UpdatePreviewPanel();
				}	
			}
		}

		/// <summary>
		/// Shows the preview panel if there are documents; otherwise, hides the preview panel
		/// </summary>
        public void UpdatePreviewPanel() 
		{
			// Previews only the first selected item, however many are selected.
			if (this.documentsListView.SelectedItems.Count > 0) 
			{
				DocumentListViewItem documentListViewItem = (DocumentListViewItem)this.documentsListView.SelectedItems[0];
				Document document = documentListViewItem.Document;
				// The id passed to the delivery status control. It stays 0, the same value the
				// empty-selection branch passes, for documents in AutoResponse, Outbox or any
				// folder below Outbox.
				int status_id = 0;

				if (documentListViewItem.Document.Folder != null)
				{
					// Reply is enabled only for documents whose folder lies under AutoResponse,
					// and only when the product is activated.
					if ((int)Folder.FolderType.AutoResponse==FolderManager.Instance.GetParentFolderType(documentListViewItem.Document.Folder))
					{
						this.ReplyToolbarButtonItem.Enabled = App.Instance.User.IsProductActivated;
                        this.menuReplyItem.Enabled = App.Instance.User.IsProductActivated;
					}
					else
					{
						this.ReplyToolbarButtonItem.Enabled = false;
                        this.menuReplyItem.Enabled = false;
                        if ((Folder.FolderType.AutoResponse != documentListViewItem.Document.Folder.Type) && (Folder.FolderType.Outbox != documentListViewItem.Document.Folder.Type) && (FolderManager.Instance.GetParentFolderType(documentListViewItem.Document.Folder) != (int)Folder.FolderType.Outbox))
						{
							status_id = document.ID;
						}
					}

					this.foldersTreeView.BeginUpdate();
                    // Unread counts for the document's folder are recalculated on every selection
                    // change. Begin/EndUpdate keeps the tree from redrawing during the update.
                    FolderManager.Instance.AppendUnreadItems(documentListViewItem.Document.Folder);
                    this.foldersTreeView.EndUpdate();
                    this.ctrlDeliveryStatus1.PopulateStatusView(status_id);
				}

                // Preview fills the From, To and time labels and the text box; the form itself is
                // passed in as well.
                document.Preview(this,this.fromLabel,this.toLabel, this.lblTime, this.previewRichTextBox);
			}
			else
			{
                // With nothing selected, the status panel is hidden and every preview field, the
                // error panel and the status control are cleared.
                this.panelStatus.Visible = false;
                
				this.fromLabel.Text = "";
				this.toLabel.Text = "";
                this.lblTime.Text = "";
                this.previewRichTextBox.Text = "";
				this.OnShowErrorPanel(false, null);
                this.ctrlDeliveryStatus1.PopulateStatusView(0);
			}
		}

        #endregion

		#region 
		/// <summary>
		/// Opens the test message form
		/// </summary>
		private void OnNewMessageMTDocument() 
		{
			// The compose dialog is modal. ShowSenderForm runs only after it has closed.
			SendMessageForm dialog = new SendMessageForm();
			
			dialog.ShowDialog(this);

			MessageMTSender.Instance.ShowSenderForm();
		}
		
		
		/// <summary>
		/// Opens the test message form
		/// </summary>
		private void OnEditMessageMTDocument() 
		{
			// Chooses the form by the type of the parent of the folder selected in the tree, not
			// by the folder stored on the document.
			if (this.documentsListView.SelectedItems.Count == 0)
				return;

			DocumentListViewItem documentListViewItem = (DocumentListViewItem)this.documentsListView.SelectedItems[0];
			Document document = documentListViewItem.Document;
            
			Folder activeFolder = ((FolderTreeNode)this.foldersTreeView.SelectedNode).Folder;

			switch ((Folder.FolderType)FolderManager.Instance.GetParentFolderType(activeFolder)) 
			{
				case Folder.FolderType.Outbox:
					MessageMTDocument messageMTDocument = (MessageMTDocument)document;
					// A MessageGUID of "-1" marks an Outbox message as still editable. Any other
					// value means it is already being processed, so editing is refused.
					// documentsListView_ItemDrag uses the same "-1" rule for dragging.
					if (messageMTDocument.MessageGUID != "-1")
					{
						App.Instance.UserInfo(this,"This message is being processed by e-txt server. You are not allowed to modify/delete the message.");
						return;
					}

                    SendMessageForm dialog = new SendMessageForm();
                    dialog.MessageDoc = document;
                    dialog.LoadToTextBox_Details(document.ID);
                    dialog.ShowDialog(this);
                    MessageMTSender.Instance.ShowSenderForm();
                    
                    break;

                // Drafts always reopen in the compose form with their details loaded.
                case Folder.FolderType.Drafts:
                    SendMessageForm dialog1 = new SendMessageForm();
                    dialog1.MessageDoc = document;
                    dialog1.LoadToTextBox_Details(document.ID);
                    dialog1.ShowDialog(this);
                    MessageMTSender.Instance.ShowSenderForm();

                    break;
                    
                
                // In Deleted Items, incoming messages are marked read and shown read-only.
                // Outgoing ones with status New, Read or Done are also shown read-only. All other
                // outgoing messages reopen in the compose form without loading their details.
                case Folder.FolderType.DeletedItems:
                    {
                        if (document is MessageMODocument)
                        {
                            // The status is saved before the unread counts are recalculated, so
                            // the new counts already leave this message out.
                            if (document.Status != MessageMTStatus.StatusType.Read)
                            {
                                document.Status = MessageMTStatus.StatusType.Read;
                                document.Save();
                                FolderManager.Instance.AppendUnreadItems(document.Folder);
                            }
                            ViewMessageForm viewdialog_del = new ViewMessageForm();
                            viewdialog_del.MessageDoc = document;
                            viewdialog_del.ShowDialog(this);
                        }
                        else if (document.Status == MessageMTStatus.StatusType.New || document.Status == MessageMTStatus.StatusType.Read || document.Status == MessageMTStatus.StatusType.Done)
                        {
                            ViewMessageForm viewdialog_del = new ViewMessageForm();
                            viewdialog_del.MessageDoc = document;
                            viewdialog_del.ShowDialog(this);
                        }
                        else
                        {
                            SendMessageForm dialog_del = new SendMessageForm();
                            dialog_del.MessageDoc = document;
                            dialog_del.ShowDialog(this);
                            MessageMTSender.Instance.ShowSenderForm();
                        }
                        
                        break;
                    }
                // Every other folder opens the read-only view, and incoming messages are marked
                // read first.
                default:
                    {
                        if (document is MessageMODocument)
                        {
                            if (document.Status != MessageMTStatus.StatusType.Read)
                            {
                                document.Status = MessageMTStatus.StatusType.Read;
                                document.Save();
                                FolderManager.Instance.AppendUnreadItems(document.Folder);
                            }
                        }

                        ViewMessageForm viewdialog = new ViewMessageForm();
                        viewdialog.MessageDoc = document;
                        viewdialog.ShowDialog(this);
                        break;
                    }
			}
		}

		/// <summary>
		/// Deletes whatever is selected in the list view that FolderManager received at
		/// initialisation. forcePermanent comes from the Shift key in documentsListView_KeyDown.
		/// </summary>
		public bool OnDelete(bool forcePermanent) 
		{
			return FolderManager.Instance.DeleteDocuments(forcePermanent);
		}

        /// <summary>
        /// Builds a new outgoing message from the first selected document, copying its originator
        /// text and content. The recipients are left for the user to fill in.
        /// </summary>
        private void OnForward()
        {
            if (this.documentsListView.SelectedItems.Count > 0)
            {
                DocumentListViewItem documentListViewItem = (DocumentListViewItem)this.documentsListView.SelectedItems[0];
                Document document = documentListViewItem.Document;

                MessageMTDocument messageMTDocument = new MessageMTDocument();
                messageMTDocument.Originator = new Originator(document.Originator.Text);
                messageMTDocument.Content = new Content(document.Content.Text);

                SendMessageForm dialog = new SendMessageForm();
                dialog.MessageDoc = messageMTDocument;
                dialog.ShowDialog(this);
                MessageMTSender.Instance.ShowSenderForm();
            }
        }

        /// <summary>
        /// Collects one recipient per originator across all selected messages. Originators found as
        /// contacts go into recipientList. Numbers with no contact, or whose lookup throws, are
        /// added straight to the dialog's recipient control with their opt-out flag and rule id.
        /// The duplicate check sees only recipientList.
        /// </summary>
        private void OnReply()
        {
            if (this.documentsListView.SelectedItems.Count > 0)
            {
                ArrayList recipientList = new ArrayList();
                MessageMTDocument document = new MessageMTDocument();

                SendMessageForm dialog = new SendMessageForm();

                for (int i = 0; i < this.documentsListView.SelectedItems.Count; i++)
                {
                    DocumentListViewItem documentListViewItem = (DocumentListViewItem)this.documentsListView.SelectedItems[i];
                    Document doc = documentListViewItem.Document;

                    if (!isDuplicateOriginator(doc.Originator.Text, recipientList))
                    {
                        try
                        {
                            ContactRecipient cr = ContactRecipient.GetContactRecipientByMSISDN(doc.Originator.Text);
                            if (cr != null)
                            {
                                recipientList.Add(cr);
                            }
                            else
                            {
                                // The defaults are opt_flag 1 and rule_id 0; CheckifOptout can
                                // replace either through its ref parameters.
                                int opt_flag = 1;
                                int rule_id = 0;
                                dialog.toContacts.CheckifOptout(doc.Originator.Text, "", ref opt_flag, ref rule_id);

                                dialog.toContacts.AddContact(0, "", doc.Originator.Text, 0, opt_flag, 0, 1, null, rule_id);
                            }

                        }

                        catch (Exception e)
                        {
                            int opt_flag = 1;
                            int rule_id = 0;
                            dialog.toContacts.CheckifOptout(doc.Originator.Text, "", ref opt_flag, ref rule_id);

                            dialog.toContacts.AddContact(0, "", doc.Originator.Text, 0, opt_flag, 0, 1, null, rule_id);
                        }
                    }

                }


                document.Recipients = recipientList;
                document.Content = new Content("");
                document.Originator = new Originator("lmnop");


                dialog.MessageDoc = document;


                dialog.ShowDialog(this);

                MessageMTSender.Instance.ShowSenderForm();
            }
        }

        /// <summary>
        /// A linear scan that compares MSISDN text exactly, so "+4712" and "4712" count as
        /// different numbers.
        /// </summary>
        private bool isDuplicateOriginator(string monumber, ArrayList recipList)
        {
            for (int i = 0; i < recipList.Count; i++)
            {
                ContactRecipient chk = (ContactRecipient)recipList[i];
                if (chk.Msisdn.Text == monumber)
                {
                    return true;
                }
            }

            return false;
        }

		#endregion

		#region SMS Messaging Handling Methods
		/// <summary>
		/// Runs the send/receive command on the calling thread. IsAuto is true only when
		/// AutoSend_REceive_Tick starts it.
		/// </summary>
		public void OnSend( bool IsAuto )
		{
			ICmd cmd = new CmdSendReceive( this, IsAuto);
			cmd.Execute();
		}

		#endregion


		#region AddressBook Handling Methods

		private void OnAddressBook()
		{
            System.Windows.Forms.Form dialog = new AddressBookForm();
			dialog.ShowDialog(this );
		}
		#endregion

		#region Merge Field
        /// <summary>
        /// The preview is rebuilt only when the rename dialog is confirmed with OK.
        /// </summary>
        public void OnRenameCustomMergeFields()
        {
            System.Windows.Forms.Form dialog = new RenameCustomMergeFieldsDialog();

            DialogResult result = dialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                this.UpdatePreviewPanel();
            }
        }

        #endregion

		#region Main Menu Handling Methods
		private void OnShowMainToolBar(bool visible)
		{
			if (visible)
				this.mainToolBar.Show();
			else
				this.mainToolBar.Hide();
		}

		private void OnShowMainStatusBar(bool visible)
		{
			if (visible)
				this.mainStatusBar.Show();
			else
				this.mainStatusBar.Hide();
		}


		/// <summary>
		/// When the preview text box has focus, Select All selects its text; otherwise it selects
		/// every message in the list.
		/// </summary>
		private void OnSelectAll()
		{
			if (this.ActiveControl == this.previewRichTextBox)
			{
                this.previewRichTextBox.SelectAll();
            }
			else if (this.documentsListView.Items.Count > 0)
			{
				this.documentsListView.BeginUpdate();
				foreach(ListViewItem i in this.documentsListView.Items)
					i.Selected=true;

				this.documentsListView.EndUpdate();
			}
		}

        private void OnSignature()
        {
            System.Windows.Forms.Form dialog = new frmSignature();

            dialog.ShowDialog();
        }

        private void OnMessageShotWizard()
        {
           System.Windows.Forms.Form dialog = new MessageShotWizardDialog();

            dialog.ShowDialog(this);
        }


		#endregion

		#region Event Handlers


        /// <summary>
        /// Exactly 1 gives "1 Item"; every other count, 0 included, gets "Items".
        /// </summary>
        public void OnFolderDocumentCountChanged(int documentCount)
        {
            string message;

            if (documentCount == 1)
                message = documentCount.ToString() + " Item";
            else
                message = documentCount.ToString() + " Items";

            this.mainStatusBarPanel.Text = message;
        }

        public void OnFolderDocumentCountNotApplicable()
        {
            this.mainStatusBarPanel.Text = "";
        }

		public void OnHelp()
		{
			Help.ShowHelp(this, Melbevik.SmsPress.App.Instance.HelpFilePath, HelpNavigator.TableOfContents);
		}

		public void OnSearchForHelpOn()
		{
			Help.ShowHelp(this, Melbevik.SmsPress.App.Instance.HelpFilePath, HelpNavigator.Find,"");
		}

		public void OnAbout()
		{
            System.Windows.Forms.Form dialog = new AboutDialog();
			dialog.ShowDialog(this);
		}

        /// <summary>
        /// On successful activation the activation-dependent menus are enabled, and the activate
        /// item is disabled so it cannot be used again.
        /// </summary>
        private void OnActivateProduct()
        {
            if (App.Instance.DoProductActivation(this,false))
            {
                EnableProductActivateMenus(App.Instance.User.IsProductActivated);
                this.activateProductOnlineMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Both credit dialogs open only once CheckAndDoProductActivation confirms, or completes,
        /// activation.
        /// </summary>
        private void OnCheckCredits()
        {
            if (App.Instance.CheckAndDoProductActivation(this))
            {
                System.Windows.Forms.Form dialog = new ShowSummary();
                dialog.ShowDialog(this);
            }
            
        }

        private void OnBuyCredits()
        {
            if (App.Instance.CheckAndDoProductActivation(this))
            {
                System.Windows.Forms.Form dialog = new BuyCreditsWizardDialog();
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// A null text keeps the label's previous message and changes only the panel's visibility.
        /// </summary>
        public void OnShowErrorPanel(bool visible, string errorText)
        {
            if (errorText != null)
                this.errorLabel.Text = errorText;
            
            this.errorPanel.Visible = visible;
        }

		/// <summary>
		/// Empties Deleted Items through the list view, then refreshes the preview, because the
		/// selected message may have been removed.
		/// </summary>
		private void OnEmptyDeletedItemsFolder()
		{
			DeletedItemsFolder folder = (DeletedItemsFolder)FolderManager.Instance.GetFixedFolder(Folder.FolderType.DeletedItems);
			
			folder.Empty(this.documentsListView);
			this.UpdatePreviewPanel();
		}

		private void OnOrganiseMessageTemplates()
		{
            EditMessageMTTemplateDialog dialog = new EditMessageMTTemplateDialog();

            dialog.EditMode = EditMessageMTTemplateDialog.EditModeType.Organise;

            dialog.ShowDialog(this);
        }


        #endregion
        /// <summary>
        /// Rebuilds the contact subtree. It remembers the selected contact group by its Tag: "0"
        /// for the root clone, "-1" for no contact selection. It then replaces the old clone with a
        /// fresh one and selects the same group again.
        /// </summary>
        public override void LoadContactNode()
        {
            string contactnode = "-1";
            this.objCTreeView.PopulateTree(treeView1);
            if (ContactNode != null)
            {
                // Only nodes that are neither folder nor status nodes are contact nodes, so only
                // those are remembered.
                if (this.foldersTreeView.SelectedNode != null && this.foldersTreeView.SelectedNode.GetType().Name != "FolderTreeNode" && this.foldersTreeView.SelectedNode.GetType().Name != "StatusNode" && this.foldersTreeView.SelectedNode != null)
                    contactnode = this.foldersTreeView.SelectedNode.Tag.ToString().Trim();
                // from the node it hangs under (Mono's TreeNodeCollection.Remove removes only its own nodes; .NET's any)
                ContactNode.Remove();
            }
            // TreeNode.Clone copies the whole subtree, so the new node also carries every contact
            // group under the base tree's root.
            ContactNode = (System.Windows.Forms.TreeNode)(this.treeView1.Nodes[0].Clone());
            ContactNode.ImageIndex = 7;
            ContactNode.SelectedImageIndex = 7;
            // Image 7 marks the contact root and image 8 every node below it, as set by
            // SetNodeImage.
            foreach (System.Windows.Forms.TreeNode tnode in ContactNode.Nodes)
            { SetNodeImage(tnode); }
            this.foldersTreeView.Nodes[0].Nodes.Add(ContactNode);
            if (contactnode == "0")
            {
                this.foldersTreeView.SelectedNode = ContactNode;
            }
            else if (contactnode != "-1")
            {
                // A group that no longer exists after the rebuild leaves the selection unchanged.
                TreeNode tn = TreeGroupUpdateUtility.FindNode(ContactNode.Nodes, contactnode);
                if (tn != null)
                {
                    this.foldersTreeView.SelectedNode = tn;
                }
            }
        }

        /// <summary>
        /// Selects and expands the current contact clone. It needs LoadContactNode to have run, or
        /// ContactNode is still null.
        /// </summary>
        public override void SelectContactNode()
        {
            this.foldersTreeView.SelectedNode = ContactNode;
            ContactNode.Expand();
        }

        /// <summary>
        /// Gives the node and all of its descendants image index 8 by recursion.
        /// </summary>
        private void SetNodeImage(TreeNode tNode)
        {
            tNode.ImageIndex = 8;
            tNode.SelectedImageIndex = 8;
            if (tNode.Nodes.Count > 0)
            {
                foreach (TreeNode tn in tNode.Nodes)
                {
                    SetNodeImage(tn);
                }
            }
        }

        /// <summary>
        /// Runs once the form is shown. It styles the toolbars, sets menu states, loads folders and
        /// contacts, runs server syncs when online, handles first-time activation and login, then
        /// applies preferences and opens the timer gate.
        /// </summary>
        private void mainForm_Load(object sender, System.EventArgs e)
		{
            // Constructed with this form and not kept.
            new SmsPressHelperCtl(this);
            bool FirstTime = false;
            this.signaturemenuItem.Visible = false;
            this.deleteMenuItem.Enabled = false;
            // Hides the base form's menu bar and toolbar. VisibleContactFormControls swaps them in
            // when a contact node is selected.
            this.menuBar1.Visible = false;
            this.toolBar1.Visible = false;
            
            
            #region 'Toolbar_GUI'
            TD.SandBar.Office2003Renderer renderer = new TD.SandBar.Office2003Renderer();
            this.sandBarManager1.SetActiveRenderer(renderer);
            renderer.BackgroundGradientColor1 = System.Drawing.Color.FromArgb(181, 174, 198);
            renderer.BackgroundGradientColor2 = System.Drawing.Color.FromArgb(222, 219, 231);
            renderer.ToolBarGradientColor1 = System.Drawing.Color.FromArgb(181, 174, 198);
            renderer.ToolBarGradientColor2 = System.Drawing.Color.FromArgb(222, 219, 231);
            renderer.ActionsButtonColor = System.Drawing.Color.FromArgb(129, 5, 11);

            #endregion
            
            
            // Menus first follow activation. Under App.nw, an activated user also needs
            // IsNetworkLogin, and the second call overrides the first.
            EnableProductActivateMenus(App.Instance.User.IsProductActivated);
            if (App.nw && App.Instance.User.IsProductActivated)
            {
                EnableProductActivateMenus(IsNetworkLogin);
                
            }
            
            
            // The activate item is available only while the product is not yet activated.
            this.activateProductOnlineMenuItem.Enabled = !App.Instance.User.IsProductActivated;
            this.mnuViewRefresh.Visible = App.nw;
                     
            
            // Database settings are offered only when the configuration has a "Network" key.
            if (System.Configuration.ConfigurationSettings.AppSettings["Network"] != null)
            {
                dbSettingMenuItem.Visible = true;
            }
            else
            {
                dbSettingMenuItem.Visible = false;
            }

            

			try
			{
                // Folders and the contact subtree are loaded before any sync, so the sync results
                // land in existing tree nodes.
                LoadAllFolders();
                LoadContactNode();


                // Server syncs run only when the product is activated and a connection is
                // detected. Each part is compared by timestamp and skipped when the stored stamp
                // matches.
                if (App.Instance.User.IsProductActivated && InternetConnection.DetermineConnectedState())
                {
                    if (App.nw && App.Instance != null && App.Instance.User != null && App.Instance.User.UserName != null)
                    {
                        this.lblNWUserName.Visible = true;
                        this.lblNWUserName.Text = "User: " + App.Instance.User.UserName;
                    }
                    else
                    {
                        this.lblNWUserName.Visible = false;
                    }
                    // The timestamps stored in the database are compared with the latest ones from
                    // the server. Under App.nw, inbound and rule syncs run regardless.
                    Hashtable tshash = App.Instance.getDBTimeStamps();
                    NameValueCollection latest_stamp = App.Instance.getLatestStamps();

                    // Each sync swallows its own errors, so one failing part does not stop the
                    // others.
                    if (App.nw || (latest_stamp["mo"] != App.Instance.GetTSValue(tshash,"mo")))
                    {
                        try
                        {
                            AsyncMOServiceUpdate moUpdate = new AsyncMOServiceUpdate();
                            moUpdate.getPendingRequestResponse();
                        }
                        catch (Exception eee)
                        {
                        }
                    }
                    if (App.nw || (latest_stamp["rule"] != App.Instance.GetTSValue(tshash,"rule")))
                    {
                        try
                        {
                            this.SyncMessageRule(true);
                        }
                        catch (Exception eee)
                        {
                        }
                    }
                    if (latest_stamp["countrycode"] != App.Instance.GetTSValue(tshash,"countrycode"))
                    {
                        try
                        {
                            SyncCountryCode scc = new SyncCountryCode();
                            scc.DoUpdate();
                        }
                        catch (Exception eee)
                        {
                        }
                    }
                    // The latest stamps are stored even when a sync above failed, so a failed part
                    // is not retried on the next start unless its stamp changes again.
                    App.Instance.storeLastestStamps(latest_stamp, tshash);
                }

                // Hides the base form's contact controls until a contact node is selected.
                Msisdn.Populate_dtCountry();
                this.splitter1.Visible = false;
                this.ContactInoutsplitter.Visible = false;
                this.treeView1.Visible = false;
                this.MsgPresplitter.Visible = false;
                MessageMTSender.Instance.Initialize();
                // Expands the second child of the root. documentsListView_ItemDrag and
                // foldersTreeView_DragOver also resolve source folders under this node.
                this.foldersTreeView.Nodes[0].Nodes[1].Expand();
                this.errorPanel.Visible = false;

                try
                {
                    // The splash is closed only after folders and syncs are loaded; a failure
                    // while closing it is ignored.
                    if (splashForm != null)
                    {
                        splashForm.Close();
                        splashForm = null;
                    }
                }
                catch (Exception ex)
                {
                }
                
                // First-time activation happens here unless StartApp already showed the wizard.
                // Under App.nw, a successful activation is followed by a user sync and a forced
                // login. FirstTime records that the sync already ran.
                if (!App.Instance.User.IsProductActivated)
                {
                    if (!IsProdAlreadyShown)
                    {
                        App.Instance.DoProductActivation(this, true);
                    }
                    if (App.Instance.User.IsProductActivated)
                    {
                        if (App.nw)
                        {
                            new CommonMultiUserUtil().SyncNetworkUsers();
                            FirstTime = true;
                            NetworkLogin l = new NetworkLogin();
                            DialogResult result1 = l.ShowDialog(this);
                            IsNetworkLogin = true;

                            if (result1 == DialogResult.Cancel)
                            {
                                IsNetworkLogin = false;
                                Application.Exit();
                                return;
                            }
                            IsNetworkLogin = true;

                            if (App.nw && App.Instance != null && App.Instance.NetworkUser != null)
                            {
                                this.exitMenuItem.BeginGroup = false;
                                this.LogOffMenuItem.BeginGroup = true;
                                this.LogOffMenuItem.Visible = true;
                                this.menuButtonItem1.Visible = true;
                                this.LogOffToolBoxItem.Visible = true;
                                this.LogOffToolBoxItem.Enabled = true;
                                // The log-off button is added only if the toolbar does not already
                                // contain it.
                                if (!this.mainToolBar.Buttons.Contains(LogOffToolBoxItem))
                                {
                                    this.mainToolBar.Buttons.Add(this.LogOffToolBoxItem);
                                }
                            }

                            if (App.nw && App.Instance != null && App.Instance.User != null && App.Instance.User.UserName != null && true)
                            {
                                this.lblNWUserName.Visible = true;
                                this.lblNWUserName.Text = "User: " + App.Instance.User.UserName;
                            }
                            else
                            {
                                this.lblNWUserName.Visible = false;
                            }

                        }

                    }


                }


                // Menus are computed again, because activation or login above may have changed
                // their inputs.
                EnableProductActivateMenus(App.Instance.User.IsProductActivated);
                if (App.nw && App.Instance.User.IsProductActivated)
                {
                    EnableProductActivateMenus(IsNetworkLogin);

                }
                // Checks the HTTPS connection, then adds the message-view submenu items.
                InternetConnection.CheckHttpsConnection();
                CommonMultiUserUtil.AddMessageViewItems(this.mnuMessageView);
            }
			catch(Exception exp)
			{
				// A load failure is reported and the form closes.
				App.Instance.UserError(this, "There is some problem to start SMSPress.\n"+ exp.ToString());
				this.Close();
			}

            // Applies layout preferences and starts the auto send/receive timer. The timer gate
            // opens only at this point, so ticks that arrive during loading do nothing.
            SetPreference();
            this.enableTimers = true;

            // The cleanup runs at most once every 24 hours; the user sync runs here unless the
            // first-time path already did it.
            StartContactCleanUp();
            if (!FirstTime)
            {
                new CommonMultiUserUtil().SyncNetworkUsers();
            }
            try
            {
                // Exceptions from the rights check are ignored at load; SmsPressForm_Activated
                // runs the check again on every activation.
                EnableMenusBasedOnUserRights();
            }
            catch
            {

            }
            
            
		}

		
		
        /// <summary>
        /// The Windows Forms button event is forwarded to the base form's toolbar handler.
        /// </summary>
        private void mainToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            this.toolBar1_ButtonClick(sender, e);
        }

        private void menuReplyItem_Activate(object sender, System.EventArgs e)
        {
            OnReply();
        }
        
        #region Message List Columns Sorting
		/// <summary>
		/// Sort state is stored per folder class name in SortHelper, so all folders of the same
		/// class share one sort.
		/// </summary>
		private void documentsListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
            if (this.foldersTreeView.SelectedNode == null)
                return;


            Folder folder = ((FolderTreeNode)this.foldersTreeView.SelectedNode).Folder;
            SortHelper.SortData sortData = SortHelper.Instance.GetSortData(folder.GetType().Name.Trim());
           
			int ColumnIndex = e.Column;

            // A new column starts ascending. Clicking the same column again reverses the list's
            // current Sorting. For example, column 3 while sorted on 2 gives 3 ascending, and
            // clicking 3 again gives 3 descending.
            if (ColumnIndex != sortData.sortcolumn)
			{
                sortData.sortcolumn = ColumnIndex;
                sortData.sortorder = SortOrder.Ascending;
			}
            else if (this.documentsListView.Sorting == SortOrder.Ascending)
			{
                sortData.sortorder = SortOrder.Descending;
			}
			else
			{
                sortData.sortorder = SortOrder.Ascending;
			}		
	

            SortHelper.Instance.SetSortData(folder.GetType().Name.Trim(), sortData);

            this.SortDocumentsListView(sortData.sortcolumn,sortData.sortorder);
		}

		/// <summary>
		/// Posts itself to the UI thread when needed. Monitor.TryEnter on the list view makes a
		/// sort that arrives while another sort is running return at once instead of waiting.
		/// </summary>
		private void SortDocumentsListView(int ColumnIndex, SortOrder sortorder)
		{
            bool lockTaken = false;

            if (this.documentsListView.InvokeRequired)
            {
                this.documentsListView.BeginInvoke(new SortDocumentsListViewDelegate(SortDocumentsListView), new object[2] { ColumnIndex, sortorder});
            }
            else
            {
                try
                {
                    if (!Monitor.TryEnter(this.documentsListView))
                        return;

                    lockTaken = true;

                    // Columns outside the range of the current list are ignored. So is the call
                    // when no tree node is selected; the finally block still releases the lock.
                    if (ColumnIndex < this.documentsListView.Columns.Count && ColumnIndex > -1)
                    {
                        if (this.foldersTreeView.SelectedNode == null)
                            return;

                        Folder folder = ((FolderTreeNode)this.foldersTreeView.SelectedNode).Folder;


                        // Sorting is set before the sorter is built, because the sorter is created
                        // from the list's Sorting value.
                        this.documentsListView.Sorting = sortorder;
                        // Incoming folders get the incoming sorter and every other folder the
                        // outgoing one, matched by folder class name.
                        if (folder.GetType().Name == "MessageMOFolder")
                        {
                            this.documentsListView.ListViewItemSorter = new MessageMOListViewSorter(ColumnIndex, this.documentsListView.Sorting);                           
                        }
                        else
                        {                           
                            this.documentsListView.ListViewItemSorter = new MessageMTListViewSorter(ColumnIndex, this.documentsListView.Sorting);                           
                        }

                        App.SetSortArrow(this.documentsListView, ColumnIndex);

                        this.documentsListView.Sort();
                    }
                }
                catch (Exception e)
                {
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this.documentsListView);
                }

            }
		}
        #endregion

		

		private void foldersTreeView_DragLeave(object sender, EventArgs e)
		{
      
		}

		/// <summary>
		/// Decides whether the dragged messages may be dropped on the folder under the cursor. The
		/// drag text has the form sourceFolderId|TypeName|ids, as built by
		/// documentsListView_ItemDrag.
		/// </summary>
		private void foldersTreeView_DragOver(object sender, DragEventArgs e)
		{
            
			e.Effect = DragDropEffects.Move;
            Point clientpoint = this.foldersTreeView.PointToClient(new Point(e.X, e.Y));

			// Only folder nodes accept drops; contact and status nodes refuse them.
			if (this.foldersTreeView.GetNodeAt(clientpoint).GetType().Name != "FolderTreeNode")
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			Folder tourfolder = ((FolderTreeNode)this.foldersTreeView.GetNodeAt(clientpoint)).Folder;
			
			Folder.FolderType frType = (Folder.FolderType)FolderManager.Instance.GetParentFolderType(tourfolder);

			// No folder under Outbox accepts drops.
			if (Folder.FolderType.Outbox == frType)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
            
			if (e.Data.GetDataPresent(DataFormats.Text)) 
			{
                
				string data = e.Data.GetData(DataFormats.Text).ToString();

                // Exactly three parts are required. An empty string, which ItemDrag sends when
                // nothing could be dragged, splits into one part and is refused.
                string[] datastr = data.Split('|');
				if (datastr.Length != 3)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				// The source folder is found by id under the second child of the root.
				Folder soufolder = ((FolderTreeNode)Common.GetTreeNode(foldersTreeView.Nodes[0].Nodes[1] , datastr[0])).Folder;
            
				Folder.FolderType souType = (Folder.FolderType)FolderManager.Instance.GetParentFolderType(soufolder);

				// Folders under Drafts and folders under Sent Items accept only messages from
				// their own family.
				if (Folder.FolderType.Drafts == frType)
				{
					if (Folder.FolderType.Drafts != souType)
					{
						e.Effect = DragDropEffects.None;
						return;
					}
				}

				if (Folder.FolderType.SentItems == frType)
				{
					if (Folder.FolderType.SentItems != souType)
					{
						e.Effect = DragDropEffects.None;
						return;
					}
				}
                
				// Incoming messages may go to incoming folders and outgoing ones to outgoing
				// folders, and either kind may go to Deleted Items. For example,
				// "12|MessageMODocument|5,7" over an incoming folder is allowed to move.
				if (((datastr[1] == "MessageMODocument") && (tourfolder.GetType().Name == "MessageMOFolder")) || (tourfolder.Type == Folder.FolderType.DeletedItems))
				{
					e.Effect = DragDropEffects.Move;
				}
				else if (((datastr[1] == "MessageMTDocument") && (tourfolder.GetType().Name == "MessageMTFolder")) || (tourfolder.Type == Folder.FolderType.DeletedItems))
				{
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
					return;
				}
			}

			// Hovering selects and expands the target node. This raises AfterSelect, which loads
			// that folder into the list during the drag.
			if (e.Data.GetDataPresent(DataFormats.Text)) 
			{
				if (this.foldersTreeView.GetNodeAt(clientpoint) != null) 
				{
					this.foldersTreeView.SelectedNode = this.foldersTreeView.GetNodeAt(clientpoint);
					this.foldersTreeView.SelectedNode.Expand();
				}
			}
		}

		/// <summary>
		/// Moves the comma-separated ids from the drag text into the target folder, reloads the
		/// target into the list, then recalculates unread counts for both the target and the source
		/// folder.
		/// </summary>
		private void foldersTreeView_DragDrop(object sender, DragEventArgs e)
		{
    
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				Point clientpoint = this.foldersTreeView.PointToClient(new Point(e.X, e.Y));
				if (this.foldersTreeView.GetNodeAt(clientpoint).GetType().Name == "FolderTreeNode")
				{
					Folder folder = ((FolderTreeNode)this.foldersTreeView.GetNodeAt(clientpoint)).Folder;
                    
					if (folder != null)
					{
						string data = e.Data.GetData(DataFormats.Text).ToString();
		
						string[] datastr = data.Split('|');

						
						// The third part of the drag text holds the ids, for example "5,7".
						FolderManager.Instance.MoveDocToFolder(folder, datastr[2]);
								
						folder.LoadDocuments(this.documentsListView);

                        Folder sfolder = ((FolderTreeNode)(Common.GetTreeNode(foldersTreeView.Nodes[0].Nodes[1] ,datastr[0]))).Folder;
						FolderManager.Instance.AppendUnreadItems(folder);
                        FolderManager.Instance.AppendUnreadItems(sfolder);

					}
				}
			}
		}

		/// <summary>
		/// Every drag that enters the tree starts as a move; DragOver then narrows this for each
		/// node.
		/// </summary>
		private void foldersTreeView_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}
        /// <summary>
        /// Escape cancels the drag. A KeyState of 0, meaning every mouse button and modifier key is
        /// released, drops. Anything else continues.
        /// </summary>
        private void documentsListView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
			if (e.EscapePressed == true)
			{
				e.Action = DragAction.Cancel;
			}
			else
			{
				if (e.KeyState == 0)
				{
					e.Action = DragAction.Drop;
				}
				else
				{
					e.Action = DragAction.Continue;
				}
			}
        }

        /// <summary>
        /// Builds the drag text sourceFolderId|TypeName|ids from the selected messages. Incoming
        /// messages are always included; outgoing ones only when MessageGUID is "-1". Selecting
        /// incoming messages 5 and 7 in folder 12 gives "12|MessageMODocument|5,7".
        /// </summary>
        private void documentsListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            string data = "";
            string type = "";

            foreach (DocumentListViewItem item in this.documentsListView.SelectedItems)
            {
                // The type in the drag text is the type of the last selected item, so a mixed
                // selection is labelled with the last item's type.
                type = item.Document.GetType().Name;

                if (type == "MessageMODocument")
                {
                    if(data !="")
                        data += ",";

                    data += item.Document.ID;
                }

                else
                {
                    if (((MessageMTDocument)item.Document).MessageGUID == "-1")
                    {
                        if (data != "")
                            data += ",";

                        data += item.Document.ID;
                    }
                    
                }

            }
            // The folder prefix is added only when at least one id qualified. Otherwise the empty
            // string is dragged and DragOver refuses it.
            if (data != "" && this.foldersTreeView.SelectedNode != null)
            {
                Folder sorfolder = ((FolderTreeNode)this.foldersTreeView.SelectedNode).Folder;
                data = sorfolder.ID + "|" + type + "|" + data;
            }

            this.documentsListView.DoDragDrop(data, DragDropEffects.Move);
        }

		/// <summary>
		/// Fires every minute and syncs rules with direction false, using the same timer gate as
		/// the other timers.
		/// </summary>
		private void Sync_Timer_Tick(object sender, EventArgs e)
		{
            if (this.enableTimers == true)
            {
                this.DisableTimers();
                try
                {
                    SyncMessageRule(false);
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    this.EnableTimers();
                }
            }
		}

		#region Order MO Number
        /// <summary>
        /// Initiates the "Order InBound Number" Wizard
        /// </summary>
		private void OrderMONumberMenuItem_Click(object sender, System.EventArgs e)
		{
			OrderMOWizard dialog = new OrderMOWizard();
			dialog.ShowDialog();
		}
		#endregion

		/// <summary>
		/// Showing hides every child of documentsPanel and adds the summary as the last control,
		/// recording its index in SummaryIndex. Hiding makes every child visible again, removes the
		/// summary and then hides the delivery status control.
		/// </summary>
		private void ShowHomePage(bool show)
		{
			if (show)
			{
				for (int i = 0; i < this.documentsPanel.Controls.Count; i++)
				  this.documentsPanel.Controls[i].Visible = false;
                if (summary == null)
                    summary = new MessageSummary();
                summary.GoToUrl();
                this.SummaryIndex = this.documentsPanel.Controls.Count;
                this.documentsPanel.Controls.Add(summary);
                summary.Left = 0;
                summary.Top = 0;
                summary.Height = this.documentsPanel.Height;
                summary.Width = this.documentsPanel.Width;
                summary.Dock = System.Windows.Forms.DockStyle.Fill;
                summary.Visible = true;
			}
			else
			{
                for (int i = 0; i < this.documentsPanel.Controls.Count; i++)
                    this.documentsPanel.Controls[i].Visible = true;
                if (this.summary != null)
                {
                    this.documentsPanel.Controls.Remove(summary);
                }
                if (this.statcontrol != null)
                {
                    this.statcontrol.Visible = false;
                }
			}
		}
        
		private void documentsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdatePreviewPanel();
		}

		private void documentsListView_Layout(object sender, LayoutEventArgs e)
		{
			this.documentsListView_AdjustColumnHeaderWidths();
		}

		/// <summary>
		/// Stretches the last column over the remaining width. For example, a list 699 wide whose
		/// other columns total 400 gets a last column of 699 - 400 - 4 = 295.
		/// </summary>
		private void documentsListView_AdjustColumnHeaderWidths()
		{
			if (this.documentsListView.Columns.Count > 0) 
			{
				int clientWidth = this.documentsListView.Width;

				int widths = 0;

				for (int i = 0; i < this.documentsListView.Columns.Count-1; i++)
					widths += this.documentsListView.Columns[i].Width;

				ColumnHeader c = this.documentsListView.Columns[this.documentsListView.Columns.Count-1];

                c.Width = clientWidth  - widths - 4;
			}
		}

		/// <summary>
		/// Delete removes the selected messages; Shift+Delete passes forcePermanent. Unread counts
		/// for the selected folder are recalculated afterwards.
		/// </summary>
		private void documentsListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode) 
			{
				case Keys.Delete:
					bool forcePermanent = e.Shift;
					
					this.Cursor = Cursors.WaitCursor;
					this.OnDelete(forcePermanent);
					FolderManager.Instance.AppendUnreadItems(((FolderTreeNode)this.foldersTreeView.SelectedNode).Folder);
                    this.Cursor = Cursors.Default;
					break;
			}
		}

		private void documentsListView_DoubleClick(object sender, System.EventArgs e)
		{
			OnEditMessageMTDocument();
		}


		private void newSmsMessageMenuItem_Click(object sender, System.EventArgs e)
		{
			OnNewMessageMTDocument();
		}

		private void newSmsMessageNewMenuItem_Click(object sender, System.EventArgs e)
		{
			OnNewFolder();
		}

		private void sendSMSMessagesMenuItem_Click(object sender, System.EventArgs e)
		{
            this.OnSend(false);
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void toolBarMenuItem_Click(object sender, System.EventArgs e)
		{
            // Toggles the toolbar, then sets the check mark from the toolbar's actual visibility
            // rather than from the requested value.
            bool visible = this.mainToolBar.Visible == false;

			OnShowMainToolBar(visible);
            
            this.toolBarMenuItem.Checked = this.mainToolBar.Visible;
		}
		
		private void statusBarMenuItem_Click(object sender, System.EventArgs e)
		{
            bool visible = this.mainStatusBar.Visible == false;
            
			OnShowMainStatusBar(visible);

            this.statusBarMenuItem.Checked = this.mainStatusBar.Visible;
        }

        private void selectAllMenuItem_Click(object sender, System.EventArgs e)
        {
            OnSelectAll();
        }

        private void forwardMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnForward();
        }

		private void organiseContactsMenuItem_Click(object sender, System.EventArgs e)
		{
            Common.ShowAddressForm();

        }

		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			OnDelete(false);
		}

        private void messageShotWizardMenuItem_Click(object sender, System.EventArgs e)
        {
            OnMessageShotWizard();
        }

        private void contentsMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnHelp();
        }

        private void searchForHelpOnMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnSearchForHelpOn();
        }

        private void aboutMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnAbout();
        }

        private void activateProductOnlineMenuItem_Click(object sender, System.EventArgs e)
        {
            OnActivateProduct();
        }

        private void changeActivateProductOnlineMenuItem_Click(object sender, System.EventArgs e)
        {
            OnActivateProduct();
        }

        /// <summary>
        /// Exactly one of the two activation items is enabled: the first before activation, the
        /// second after.
        /// </summary>
        private void toolsMenuItem_Popup(object sender, System.EventArgs e)
        {
            if (App.Instance.User.IsProductActivated)
            {
                this.activateProductOnlineMenuItem.Enabled = false;
                this.changeActivateProductOnlineMenuItem.Enabled = true;
            }
            else
            {
                this.activateProductOnlineMenuItem.Enabled = true;
                this.changeActivateProductOnlineMenuItem.Enabled = false;
            }
        }

        private void checkCreditsOnlineMenuItem_Click(object sender, System.EventArgs e)
        {
            OnCheckCredits();
        }

        private void buyCreditsOnlineMenuItem_Click(object sender, System.EventArgs e)
        {
            OnBuyCredits();
        }

		/// <summary>
		/// The merge field command runs inside CmdGetMutex under the merge field key. If another
		/// machine holds the lock, the user sees the message text that names this machine. The same
		/// 600 value is passed by every lock wrapper in this form.
		/// </summary>
		private void renameCustomMergeFieldsMenuItem_Click(object sender, System.EventArgs e)
		{

            ICmd cmd = new CmdMergeField( this);
            ICmd LockWrapper = new CmdGetMutex("MergeField", App.Instance.mutex_MergeField_Key, true, "Merge Field process is active on another machine " + App.Instance.MachineName, cmd, 600);
            LockWrapper.Execute();
		}

		private void empyDeletedItemsFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			OnEmptyDeletedItemsFolder();
		}

		private void openMenuItem_Click(object sender, System.EventArgs e)
		{
			if (this.documentsListView.SelectedItems.Count > 0) 
				OnEditMessageMTDocument();
		}

		private void organiseMessageTemplates_Click(object sender, System.EventArgs e)
		{
			this.OnOrganiseMessageTemplates();
		}


		private void signaturemenuItem_Click(object sender, System.EventArgs e)
		{
            this.OnSignature();
		}

        /// <summary>
        /// The preferences are saved only when the dialog closes with OK.
        /// </summary>
        private void OnOptionClick()
        {
            Preference optionDlg = new Preference();

            DialogResult dialogRes = optionDlg.ShowDialog();
            if (dialogRes == DialogResult.OK)
            {
                SavePreference(optionDlg);
            }

        }


        /// <summary>
        /// Copies each dialog control into App.Pref, persists the preferences and sender names,
        /// then calls SetPreference so the layout reflects the new values at once.
        /// </summary>
        public void SavePreference(Preference frmPreference)
        {
            App.Pref.Allow_Message_Greater_160_Charecter = frmPreference.cbAllowMsgGreater160.Checked;
            App.Pref.Show_Summary_At_Startup = frmPreference.cbShowSummary.Checked;
            App.Pref.Authentication_Required = frmPreference.cbAuthentication.Checked;
            App.Pref.Show_Folder_Bar = frmPreference.cbFolderBar.Checked;
            App.Pref.Show_Folder_List = frmPreference.cbFolderList.Checked;

            App.Pref.Show_Status_Bar = frmPreference.cbStatusBar.Checked;
            App.Pref.Show_Tool_Bars = frmPreference.cbToolBar.Checked;
            App.Pref.Show_preview = frmPreference.cbShowPreview.Checked;
            App.Pref.Show_Preview_Beside = frmPreference.rbBesideMsg.Checked;
            App.Pref.Show_Preview_Header = frmPreference.cbShowPreviewHeader.Checked;
            App.Pref.Auto_Abbreviation = frmPreference.cbAutoArreviation.Checked;
            App.Pref.Play_Sound_On_New_msg = frmPreference.cbPlaySound.Checked;
            App.Pref.Receive_Message_At_Startup = frmPreference.cbRecMsgAtStartup.Checked;
            App.Pref.Add_Signature = frmPreference.cbSignature.Checked;
            App.Pref.SignatureText = frmPreference.tbSignature.Text;
            // An unchecked interval stores 0. AutoSend_REceive_Tick then skips automatic sending,
            // and only delivery status fetching continues.
            if (frmPreference.cbCheckEvery.Checked)
            {
                App.Pref.Check_After_Minute = (int)frmPreference.UpDownNoOfmin.Value;
            }
            else
                App.Pref.Check_After_Minute = 0;
            App.Pref.Delete_Msg_From_Server = frmPreference.cbDeleteServer.Checked;
            App.Pref.FromAddress = frmPreference.txtFromAddress.Text.Trim();
            App.Pref.EmailSubject = frmPreference.txtSubject.Text.Trim();

            #region Save Template And Delete
            App.Pref.SavePreferences(frmPreference); 
            From.SaveSenderNames(frmPreference.ObjFrom.FromDataSet);

            #endregion
            #region SetPreference
            SetPreference();
            #endregion

        }
        private void optionsMenuItem_Click(object sender, System.EventArgs e)
		{
            SetOptionMutex();
		}

        /// <summary>
        /// Opens the options dialog through CmdPreference inside CmdGetMutex, so only one machine
        /// edits preferences at a time.
        /// </summary>
        private void SetOptionMutex()
        {
            PreferenceDelegate del = new PreferenceDelegate(OnOptionClick);

            CmdPreference cmdpref = new CmdPreference(del);

            ICmd LockWrapper = new CmdGetMutex("Preference", App.Instance.mutex_Preference_Key, true, "Preferences are being edited on another machine " + App.Instance.MachineName, cmdpref, 600);
            LockWrapper.Execute();
        }


        private void dbSettingMenuItem_Click(object sender, System.EventArgs e)
        {
            OnDbSettingClick();
        }


        /// <summary>
        /// Applies preferences to the layout and starts the one-minute send/receive timer.
        /// Check_After_Minute is measured in these ticks.
        /// </summary>
        private void SetPreference()
        {
            this.AutoSend_REceive.Interval = 60000;
            this.AutoSend_REceive.Enabled = true;
            if (App.Pref.Show_Preview_Header)
            {
                SetHeaderVisiable(true);
            }
            else
            {
                SetHeaderVisiable(false);
            }
            if (App.Pref.Show_Folder_Bar)
            {
                this.infoPanel.Visible = true;
            }
            else
            {
                this.infoPanel.Visible = false;
            }

            if (App.Pref.Show_Folder_List)
            {
                this.foldersGroupBox.Visible = true;
            }
            else
            {
                this.foldersGroupBox.Visible = false;

            }
            if (App.Pref.Show_Status_Bar)
            {
                this.mainStatusBar.Visible = true;
            }
            else
            {
                this.mainStatusBar.Visible = false;

            }
            if (App.Pref.Show_Tool_Bars)
            {
                this.mainToolBar.Visible = true;
                this.toolBarMenuItem.Checked = true;
                menuItemViewToolbar.Checked = true;
            }
            else
            {
                this.mainToolBar.Visible = false;
                this.toolBarMenuItem.Checked = false;
                menuItemViewToolbar.Checked = false;

            }
            // With the preview on, the home page is hidden first so that every panel child is
            // visible again before being re-docked.
            if (App.Pref.Show_preview)
            {
                ShowHomePage(false);
                this.previewGroupBox.Visible = true;
                // Side-by-side layout docks the list on the left at a third of the form width; a
                // 900-wide form gives 300. The splitter is brought to the front so it docks
                // between the list and the preview.
                if (App.Pref.Show_Preview_Beside)
                {
                    documentsListView.Width = (this.Width / 3);
                    this.documentsListView.Dock = DockStyle.Left;
                    
                        
                    this.horizontalSplitter.Dock = DockStyle.Left;
                    this.horizontalSplitter.BringToFront();
                    this.previewGroupBox.Dock = DockStyle.Fill;
                }
                else
                {
                    // The stacked layout sets the list to a third of the form height and the
                    // preview group to half, with the splitter docked under the list.
                    this.previewGroupBox.Dock = DockStyle.Fill;
                    this.previewGroupBox.Visible = true;
                    this.previewGroupBox.Height = this.Height / 2;
                    this.documentsListView.Dock = DockStyle.Top;
                    this.documentsListView.Height = this.Height / 3;
                    this.horizontalSplitter.Dock = DockStyle.Top;
                    
                }

            }
            else
            {
                // With no preview, the list fills the panel and the splitter moves to the bottom.
                this.previewGroupBox.Visible = false;
                this.documentsListView.Dock = DockStyle.Fill;
                this.horizontalSplitter.Dock = DockStyle.Bottom;
                
            }
        }
        
        /// <summary>
        /// Switches only the From/To captions and values; the time label stays visible either way.
        /// </summary>
        private void SetHeaderVisiable(bool Flag)
        {

            this.label1.Visible = Flag;
            this.label2.Visible = Flag;
            this.toLabel.Visible = Flag;
            this.fromLabel.Visible = Flag;
        }

        #region MenuItems used for Testing


		private void menuItem18_Click(object sender, System.EventArgs e)
		{
            ReceiveNo dialog = new ReceiveNo();
			dialog.ShowDialog();
            
		}

        private void menuItem21_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("This form will be available to customers who own a dedicated number");
            AutoResponse dialog = new AutoResponse();
            dialog.ShowDialog();
        }

        private void menuItem23_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The rules dialog opens only when no rule sync is running. It then runs under the rules
        /// dialog lock, so a single machine edits the rules at a time.
        /// </summary>
        private void menuItem25_Click(object sender, System.EventArgs e)
        {
            if (!App.Instance.RuleSyncStart)
            {
                frmRule = new MessageRule();
                ICmd cmd = new CmdMessageRule(frmRule);
                ICmd LockWrapper = new CmdGetMutex("RuleDialog", App.Instance.mutex_RuleDialog_Key, true, "Another user is editing the rules on machine " + App.Instance.MachineName, cmd, 600);
                LockWrapper.Execute();
            }
            else
            {
                App.Instance.UserInfo(this, "Rule synchronization in progress. Please try again later.");
            }
        }
        #endregion

        private void foldersTreeView_Click(object sender, EventArgs e)
		{
			
		}
		/// <summary>
		/// Dispatches on the selected node's class name: folder nodes load messages, status nodes
		/// show a delivery report, and plain tree nodes are contact groups. infoLabel then shows
		/// the folder name or node text. A status node clears it, because statustxt stays empty.
		/// </summary>
		public void foldersTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            
            string statustxt = "";

            this.Cursor = Cursors.WaitCursor;
            // The list's extended styles are set again on every selection.
            documentsListView.SetExStyles();
            try
            {
                switch (e.Node.GetType().Name)
                {
                    case "FolderTreeNode":
                        this.EnableMessageOptions(true);
                        #region Folder Node
                        Folder node_folder = ((FolderTreeNode)e.Node).Folder;
                        // Under App.nw, a query for the folder's latest change time and message
                        // count is queued with a command for this selection, then a sync runs.
                        if (App.nw)
                        {
                        
                            string sqlcmd = "select max(modified),count(*) from t_message_mt where f_folder_id=" + node_folder.ID;


                            CmdAfterSelect afsel = new CmdAfterSelect(sender, e);
                            LocalDataSync.localdatasync.UpdateData(sqlcmd, afsel);
                        
                            LocalDataSync.localdatasync.DoSync();
                        }
                        // Folder id 0 shows the home page instead of the message list.
                        if (node_folder.ID == 0)
                        {
                            
                            ShowHomePage(true);
                        }
                        else
                        {                            
                            ShowHomePage(false);
                        }

                        // The Delete menu item is enabled only for custom folders.
                        if (node_folder.Type == Folder.FolderType.Custom)
                        {
                            this.deleteMenuItem.Enabled = true;
                        }
                        else
                        {
                            this.deleteMenuItem.Enabled = false;
                        }
                        // When the contact view is showing, the message controls are restored
                        // before loading.
                        if (this.recipientsListView.Visible)
                        {
                            VisibleContactFormControls(false);
                            //Message Controls
                            this.listView1.Visible = false;
                            this.previewGroupBox1.Visible = false;
                        }
                        // The sorter is cleared before loading so items are inserted unsorted.
                        // Then the folder's sorter is set and its saved column and order are
                        // applied.
                        this.documentsListView.ListViewItemSorter = null;
                        LoadFolderDocuments(node_folder);

                        if (node_folder.GetType().Name == "MessageMOFolder")
                        {
                            this.documentsListView.ListViewItemSorter = new MessageMOListViewSorter();
                        }
                        else
                        {                            
                            this.documentsListView.ListViewItemSorter = new MessageMTListViewSorter();
                        }

                        SortHelper.SortData sortData = SortHelper.Instance.GetSortData(node_folder.GetType().Name.Trim());
                        this.SortDocumentsListView(sortData.sortcolumn, sortData.sortorder);
                        statustxt = node_folder.Name;
                        this.UpdatePreviewPanel();
                        #endregion Folder Node
                        break;
                    // The node's Tag holds the numeric status id, which is parsed and shown as a
                    // delivery report.
                    case "StatusNode":
                        this.EnableMessageOptions(false);
                        #region Status Node
                        ShowDeliveryReport(Int32.Parse(e.Node.Tag.ToString()), e.Node.Text);
                        #endregion Status Node
                        break;
                    // The Tag holds a group id; 0 stands for all contacts. Under App.nw it picks
                    // the sync query: every undeleted contact, or only the group's members.
                    case "TreeNode":
                        #region TreeNode
                        int iNodeID = int.Parse(e.Node.Tag.ToString());

                        if (App.nw)
                        {
                            string sqlcmd;
                            if (iNodeID == 0)
                            {
                                sqlcmd = "SELECT max(modified),count(*) from t_contact where deleted=0";
                            }
                            else
                            {
                                sqlcmd = "select max(modified),count(*) from t_contact inner join t_groupcontacts on t_contact.id=t_groupcontacts.contact_id where t_contact.deleted=0 and t_groupcontacts.group_id=" + iNodeID;
                            }


                            CmdAfterSelect afsel = new CmdAfterSelect(sender, e);
                            LocalDataSync.localdatasync.UpdateData(sqlcmd, afsel);

                            LocalDataSync.localdatasync.DoSync();
                        }

                        // The contact controls are swapped in only when they are not already
                        // visible, and the activation items are updated with them.
                        if (!this.recipientsListView.Visible)
                        {

                            VisibleContactFormControls(true);
  
                            EnableActivationItems(App.Instance.User.IsProductActivated);
                        }

                        DoOnSelect(sender, e);
                        statustxt = this.foldersTreeView.SelectedNode.Text;
                        #endregion TreeNode
                        break;
                    default:
                        break;
                }
                this.infoLabel.Text = statustxt;
            }
            finally
            {
                this.Cursor = Cursors.Default;

            }
		}

        /// <summary>
        /// Does nothing when no node is selected, so HandleTreeViewKeyDown can use SelectedNode
        /// directly.
        /// </summary>
        private void foldersTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			TreeView tv=(TreeView)sender;
			if(tv.SelectedNode == null)
                return;
            HandleTreeViewKeyDown(sender, e);
			
        }
		/// <summary>
		/// Delete removes a custom folder, or the selected contact group. The "msg" role may not
		/// delete, and system folders and status nodes ignore the key.
		/// </summary>
		private void HandleTreeViewKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TreeView tv=(TreeView)sender;
			switch(e.KeyCode) 
			{
				
				case Keys.Delete:

					if (App.Instance.NetworkUser.RoleCode == "msg")
					{
                        App.Instance.UserInfo(this, "Access Denied.");
						return;
					}
					if(tv.SelectedNode.GetType().Name=="FolderTreeNode")
					{
						Folder fd;

						fd=((FolderTreeNode)(tv.SelectedNode)).Folder;
						if(fd.Type == Folder.FolderType.Custom)
						{
							deleteFolder();
						}
					}
					else if(tv.SelectedNode.GetType().Name != "StatusNode")// not a folder node -> contact group treenode
					{
                        DeleteGroup(tv);
					}
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Right-click chooses the context menu for the node under the cursor and selects that
        /// node, so the menu handlers, which act on SelectedNode, act on the clicked folder.
        /// </summary>
        private void foldersTreeView_MouseDown(object sender, MouseEventArgs e)
		{
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Right:
                    #region right click
                    // Empty space and status nodes get no context menu.
                    if (foldersTreeView.GetNodeAt(e.X, e.Y) == null)
                    {
                        this.foldersTreeView.ContextMenu = null;
                        return;
                    }

                    if (foldersTreeView.GetNodeAt(e.X, e.Y).GetType().Name == "StatusNode")
                    {
                        this.foldersTreeView.ContextMenu = null;
                        return;
                    }

                    // Contact nodes are handed to the base form's right-click handler.
                    if (foldersTreeView.GetNodeAt(e.X, e.Y).GetType().Name != "FolderTreeNode")
                    {
                        this.HandleRightClick(sender, e);
                        return;
                    }


                    // The "msg" role gets no folder menu.
                    if (App.Instance.NetworkUser != null && App.Instance.NetworkUser.RoleCode == "msg")
					{
						this.foldersTreeView.ContextMenu = null;
                        return;
					}

                    this.foldersTreeView.ContextMenu = FolderMenu;
                    this.foldersTreeView.SelectedNode = foldersTreeView.GetNodeAt(e.X, e.Y);
                    if (foldersTreeView.SelectedNode == null)
                    {
                        return;
                    }
                    FolderTreeNode ftn;
                    try
                    {
                        ftn = (FolderTreeNode)foldersTreeView.SelectedNode;

                    }
                    catch (Exception err)
                    {
                        this.foldersTreeView.ContextMenu = null;
                        return;
                    }

                    // Fixed folders allow only a new subfolder, Deleted Items allows nothing, and
                    // custom folders allow new, rename and delete. Any other type gets no menu.
                    switch (ftn.Folder.Type)
                    {
                        case Folder.FolderType.Drafts:
                        case Folder.FolderType.Outbox:
                        case Folder.FolderType.SentItems:
                        case Folder.FolderType.Inbox:
                            #region Drafts or Outbox or Sentitems or Insert Node
                            NewFolderMenu.Enabled = true;
                            RenameMenu.Enabled = false;
                            DeleteMenu.Enabled = false;
                            break;
                        #endregion

                        
                        case Folder.FolderType.DeletedItems://Deleted Item Folder
                            #region Deleted items Node
                            NewFolderMenu.Enabled = false;
                            RenameMenu.Enabled = false;
                            DeleteMenu.Enabled = false;
                            break;
                        #endregion Deleted items Node

                        case Folder.FolderType.Custom://Custom Folders
                            #region custom folder node
                            NewFolderMenu.Enabled = true;
                            RenameMenu.Enabled = true;
                            DeleteMenu.Enabled = true;
                            break;
                        #endregion custom folder node

                        default:
                            this.foldersTreeView.ContextMenu = null;
                            break;
                    }

                    break; 
                    #endregion

            }
		}


		private void menuItem27_Click(object sender, System.EventArgs e)
		{
			OnNewMessageMTDocument();
		}

		/// <summary>
		/// Renames the selected folder. The parent node's Tag is parsed as the parent folder id,
		/// and the dialog's name is trimmed.
		/// </summary>
		private void RenameMenu_Click(object sender, System.EventArgs e)
		{
			//Renaming of folder is only done on selected node
            FolderTreeNode ftn = (FolderTreeNode)this.foldersTreeView.SelectedNode;
			NewFolder tfolder2 = new NewFolder(ftn.Folder.Name,ftn.Folder.ID);
			tfolder2.Activity ="rename";
			tfolder2.ParentNode = this.foldersTreeView.SelectedNode.Parent;
			DialogResult    result= tfolder2.ShowDialog();

			if(result==DialogResult.OK)
			{

                // RenameFolder returns 1 on success and -1 for a duplicate name; any other value
                // is a general failure. Only success updates the folder object, the node text and
                // infoLabel.
                int retValue = FolderManager.Instance.RenameFolder(ftn.Folder.ID, tfolder2.tbFolderName.Text.Trim(), int.Parse(tfolder2.ParentNode.Tag.ToString()));

				if (retValue == 1)
				{
					ftn.Folder.Name = tfolder2.tbFolderName.Text.Trim();
					ftn.Text = tfolder2.tbFolderName.Text.Trim();
					this.infoLabel.Text = ftn.Text;
				}
				else if (retValue == -1)
				{
                    App.Instance.UserError(this, "Folder name already exists. Please enter a unique folder name...");
				}
				else
				{
                    App.Instance.UserError(this, "Could not rename folder. Please try again later...");
				}
                
        
            }
		}

		private void DeleteMenu_Click(object sender, System.EventArgs e)
		{
			deleteFolder();
		}

		/// <summary>
		/// Deletes the selected folder after a yes/no prompt and removes its node from the tree.
		/// </summary>
		private void deleteFolder()
		{
                FolderTreeNode ftn = (FolderTreeNode)this.foldersTreeView.SelectedNode;
                if (App.Instance.UserYesNo(this, "Are you sure you want to delete the " + this.foldersTreeView.SelectedNode.Text +" . All messages within this folder will also be deleted.") == DialogResult.Yes)
				{
                    int parentid = FolderManager.Instance.DeleteFolder(ftn.Folder.ID);
					ftn.Remove();
				}
		}
      
		/// <summary>
		/// True rebuilds the main toolbar and puts the main status bar back in place of the base
		/// form's one. The message list, preview and splitter follow the flag either way.
		/// </summary>
		private void VisibleMainFormControls(bool Flag)
		{
			if (Flag)
			{
                PopulateMainToolbar();
                this.Controls.Remove(this.statusBar1);
                this.Controls.Add(this.mainStatusBar);
            }
            this.documentsListView.Visible = Flag;
			this.previewGroupBox.Visible = Flag;
			this.horizontalSplitter.Visible = Flag;
		}


        /// <summary>
        /// The window state is restored only on the first activation. The rights-based menu check
        /// runs on every activation.
        /// </summary>
        private void SmsPressForm_Activated(object sender, System.EventArgs e)
        {
            if (!ActivateEventProcessed)
            {
                ActivateEventProcessed = true;

                try
                {
                    stateManager = new StateManager(this);
                    stateManager.RestoreWindowState();
                }
                catch (Exception exp)
                {
                }
            }
            EnableMenusBasedOnUserRights();
        }

        private void SmsPressForm_Closing(object sender, CancelEventArgs e)
        {
            // Mono's Application.Exit (called below) raises Closing on this form again; .NET's raises only FormClosing
            if (App.inexit)
                return;

            // App.inexit is set after the status text is shown. Any later Closing returns at the
            // guard above.
            try
            {
                UpdateReceiptStatus("Closing. Wait !!");
                App.inexit = true;
                // The exit dialog appears only when App.flagexit is not set.
                if (!App.flagexit)
                { 
                    Melbevik.SmsPress.Forms.ExitForm ef = new Melbevik.SmsPress.Forms.ExitForm();
                    ef.ShowDialog(this);
                    ef.Dispose();
                }

                // made on the first Activated, which a display without a window manager never raises
                if (stateManager != null)
                    stateManager.UpdateWindowState();

                // The sender is terminated and, under App.nw, the send/receive lock is freed.
                // Application.Exit runs in finally even when these steps throw.
                MessageMTSender.Instance.Terminate();

                if (App.nw)
                {
                    LibManageNWInternetOperation.FreeMutex(DatabaseManager.Instance, "AutoSendReceive", App.Instance.mutex_AutoSendReceive_Key);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());

            }
            finally
            {
                Application.Exit();
               
            }
        }


		/// <summary>
		/// Each one-minute tick may start an automatic send/receive and may fetch delivery status.
		/// Both go through the timer gate, so each runs only when no other timer job is running.
		/// </summary>
		private void AutoSend_REceive_Tick(object sender, System.EventArgs e)
		{

            bool mutex_param = false;
            if (App.Pref.Check_After_Minute > 0)
            {
                // Under App.nw the automatic send needs the shared database lock, so only the
                // machine holding it sends. Without App.nw the lock is not needed.
                if (App.nw)
                {
                    if (!(LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance, "AutoSendReceive", App.Instance.mutex_AutoSendReceive_Key, false, "Auto Send Receive started at terminal : " + App.Instance.MachineName, 360)))
                    {
                        mutex_param = false;
                    }
                    else
                    {
                        mutex_param = true;
                    }
                }
                else
                {
                    mutex_param = true;
                }
                // The send runs on counts that are multiples of Check_After_Minute, and only for
                // an activated product with the timer gate open. With 3, counts 0, 3 and 6 send.
                if (mutex_param && (AutoSendReceiveCounter % App.Pref.Check_After_Minute == 0) && App.Instance.User.IsProductActivated && this.enableTimers == true)
                {
                    this.DisableTimers();
                    try
                    {
                        OnSend(true);
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        this.EnableTimers();
                    }

                }
                // The counter advances only while automatic checking is on, so turning it off and
                // on continues from the previous count.
                AutoSendReceiveCounter++;
            }

            // Status is fetched on counts 0, 5, 10 and so on, or on every tick while the last
            // fetch was not done here.
            if (((StatusReceiptCounter % 5) == 0) || (IsDeliveryStatusUpdateDoneByMe == false))
            {
                if (App.Instance.User.IsProductActivated && this.enableTimers == true)
                {
                    this.DisableTimers();
                    try
                    {
                        DoStatusReceive();

                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        this.EnableTimers();
                    }

                }
            }
            StatusReceiptCounter++;
		}

        #region Thread invoke functions

        /// <summary>
        /// Runs RetreiveDeliveryStatus on a pool thread and blocks the UI thread until it finishes
        /// or the wait times out.
        /// </summary>
        public void DoStatusReceive()
        {
            // The returned handle is waited on below. EndInvoke is called only when the work
            // finished in time; otherwise the fetch continues in the background.
            IAsyncResult asyncRes = m_fetchStatusDelegate.BeginInvoke(null, null);

            if (asyncRes.AsyncWaitHandle.WaitOne(30000, true)) // 30 Seconds to fetch the status..
            {
                m_fetchStatusDelegate.EndInvoke(asyncRes);           
            }

        }

        /// <summary>
        /// Stores delivery statuses and records in IsDeliveryStatusUpdateDoneByMe whether this
        /// instance did the update. Under App.nw it first needs the status lock and frees it in
        /// finally.
        /// </summary>
        private void RetreiveDeliveryStatus()
        {

            try
            {
                if (App.nw)
                {
                    if (LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance, "DeliveryStatus", App.Instance.mutex_StatusReceive_Key, false, "Delivery status update on progress at terminal " + App.Instance.MachineName, 360))
                    {

                        DeliveryStatusManager objStatus = new DeliveryStatusManager();
                        objStatus.StoreDeliveryStatus();
                        // The flag is set true only after the store succeeded. An exception sets
                        // it false, which makes the next tick try again.
                        IsDeliveryStatusUpdateDoneByMe = true;
                    }
                    else
                    {
                        IsDeliveryStatusUpdateDoneByMe = false;
                    }
                }
                else
                {
                    DeliveryStatusManager objStatus = new DeliveryStatusManager();
                    objStatus.StoreDeliveryStatus();
                    IsDeliveryStatusUpdateDoneByMe = true;
                }


            }
            catch (Exception exp)
            {
                IsDeliveryStatusUpdateDoneByMe = false;
            }
            finally
            {
                if (App.nw)
                {
                    LibManageNWInternetOperation.FreeMutex(DatabaseManager.Instance, "DeliveryStatus", App.Instance.mutex_StatusReceive_Key);
                }
            }
        }

        /// <summary>
        /// Opts out contacts that have reached any configured failure criterion. It runs on a pool
        /// thread through m_ContactCleanupDelegate.
        /// </summary>
        private void DoContactCleanUp()
        { 
            // Counts rows per status and contact pair, so each row gives one contact's number of
            // messages with one status.
            string sqlcmd = "select f_status_id,count(f_contact_id) as numcount,f_contact_id from t_message_mt_delivery_status group by f_status_id,f_contact_id";
            DataTable contactstatusdata = DatabaseManager.Instance.ExecTable(sqlcmd);
            sqlcmd="select * from t_optout_criteria";
            DataTable optoutcriteria = DatabaseManager.Instance.ExecTable(sqlcmd);
            StringBuilder sb = new StringBuilder();
            for(int i =0;i< optoutcriteria.Rows.Count;i++)
            {
                int status_id = (int)optoutcriteria.Rows[i]["f_notification_summary_id"];
                int count = (int)optoutcriteria.Rows[i]["status_count"];
                // For each criterion, the contacts whose count for that status is at least
                // status_count are collected. With a criterion of status 4 and count 3, a contact
                // with 3 rows of status 4 is included.
                DataRow[] rows = contactstatusdata.Select("f_status_id = " + status_id.ToString());
                for(int j=0;j<rows.Length;j++)
                {
                    if ((int)rows[j]["numcount"] >= count)
                    {
                        sb.Append(rows[j]["f_contact_id"].ToString()+",");
                    }
                }
                
            }
            // A contact may be listed once for each criterion it meets. The IN list accepts
            // repeats, and nothing is updated when no contact qualifies.
            if(sb.ToString().Length > 0)
                DatabaseManager.Instance.ExecSQLNoRec("update t_contact set optout=1 where id in (" + sb.ToString().TrimEnd(',') +")");
        }

        #endregion Thread invoke functions

        private void newFolderMenuItem_Click(object sender, System.EventArgs e)
        {
            OnNewFolder();
        }

        /// <summary>
        /// Works only when a folder node is selected. The new folder's parent is taken from the
        /// node chosen in the dialog's own tree, not from the main tree.
        /// </summary>
        private void OnNewFolder()
        {
            if (this.foldersTreeView.SelectedNode == null || this.foldersTreeView.SelectedNode.GetType().Name != "FolderTreeNode")
                return;

            Folder rootfolder = ((FolderTreeNode)this.foldersTreeView.SelectedNode).Folder;

            NewFolder dialog = new NewFolder();

            dialog.Activity = "add";

            dialog.LoadFolderTree(this.foldersTreeView);

            DialogResult result = dialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                // CreateNewFolder returns 1 on success and -1 for a duplicate name; any other
                // value is a general failure.
                int retValue = FolderManager.Instance.CreateNewFolder(dialog.tbFolderName.Text.Trim(), int.Parse(dialog.FolderTreeView.SelectedNode.Tag.ToString()));

                if (retValue == 1)
                {
                    // On success the tree is rebuilt with the previously selected folder's id, the
                    // contact subtree is added again and every node is expanded.
                    LoadAllFolders(rootfolder.ID);
                    LoadContactNode();
                    foldersTreeView.ExpandAll();                    
                    
                }
                else if (retValue == -1)
                {
                    App.Instance.UserError(this, "Folder name already exists. Please enter a unique folder name...");
                }
                else
                {
                    App.Instance.UserError(this, "Could not add folder. Please try again later...");                
                
                }
            }
        }

        /// <summary>
        /// Empties the main toolbar and switches it back to the large toolbar image list. The
        /// button set is left empty.
        /// </summary>
        private void PopulateMainToolbar()
        {
            this.mainToolBar.Buttons.Clear();
            this.mainToolBar.ImageList = this.toolBarImageListNew;
        }
        /// <summary>
        /// Empties the main toolbar and switches it to the base form's image list.
        /// </summary>
        private void PopulateAddressBookToolbar()
        {
            this.mainToolBar.Buttons.Clear();
            this.mainToolBar.ImageList = this.imageList1;
        }

        # region Delivery Receipt Status Support

        /// <summary>
        /// Shows a message in an owner-drawn panel that is added on the first call. Refresh
        /// repaints the bar at once instead of waiting for the next paint message.
        /// </summary>
        public void UpdateReceiptStatus(string msg)
        {

            if (msgStatusPanel == null)
            {
                msgStatusPanel = new StatusBarPanel();
                msgStatusPanel.Style = StatusBarPanelStyle.OwnerDraw;
                this.mainStatusBar.Panels.Add(msgStatusPanel);
            }
            msgStatusPanel.Text = msg;
            this.mainStatusBar.Refresh();
        }

        # endregion Delivery Receipt Status Support

        private void menuBar1_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
        {

        }

        private void foldersGroupBox_Enter(object sender, System.EventArgs e)
        {
    
        }


        /// <summary>
        /// After confirmation, IsAutoLogin is set to "false" so the next start asks for a login.
        /// The form is then closed and a new process is started from the same executable.
        /// </summary>
        private void DoLogOff()
        {
            DialogResult result = App.Instance.UserYesNo(this, "Do you want to log-off. If you click yes, etxt will restart and ask you for login information.");
            if (result == DialogResult.Yes)
            {
                RegistryManager.Instance.writeIntoFile("IsAutoLogin", "false");
                this.Close();
                Application.Exit();
                System.Diagnostics.Process.Start(Application.ExecutablePath);
            }
        }
        /// <summary>
        /// Dispatches toolbar clicks by comparing the clicked item with each button field. Log off
        /// returns at once because the form is closing.
        /// </summary>
        private void mainToolBar_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
        {
            if (e.Item == this.newToolBarBtn)
            {
                OnNewMessageMTDocument();
            }
            else if (e.Item == this.LogOffToolBoxItem)
            {
                DoLogOff();
                return;
            }

            else if (e.Item == this.deleteToolBarButton)
            {
                OnDelete(false);
            }
            else if (e.Item == this.forwardToolBarButton)
            {
                this.OnForward();
            }
            else if (e.Item == this.ReplyToolbarButtonItem)
            {
                this.OnReply();
            }
            else if (e.Item == this.sendToolBarButton)
            {
                this.OnSend(false);
            }
            else if (e.Item == this.addressBookToolBarButton)
            {

                Common.ShowAddressForm();
               
            }
            else if (e.Item == this.messageShotWizardToolBarButton)
            {

                this.OnMessageShotWizard();
            }
            else if (e.Item == this.optionToolBarButton)
            {
                SetOptionMutex();
            }
            else if (e.Item == this.templateToolbarButton)
            {
                this.OnOrganiseMessageTemplates();
            }
            else if (e.Item == this.creditsToolbarButton)
            {
                this.OnBuyCredits();
            }
            else if (e.Item == this.helpToolbarButton)
            {
                this.OnHelp();
            }
        }

        /// <summary>
        /// Enables or disables every feature that needs an activated product. The log-off button's
        /// visibility changes only when it ends up enabled, so disabling it leaves it as visible as
        /// before.
        /// </summary>
        private void EnableProductActivateMenus(bool activated)
        {
            //menu
            this.newSMSMessageMenuItem.Enabled = activated;
            this.sendSMSMessagesMenuItem.Enabled = activated;
            this.messageShotWizardMenuItem.Enabled = activated;
            this.menuItem25.Enabled = activated;
            this.mnuSMSEmail.Enabled = activated;
            this.forwardMenuItem.Enabled = activated;
            this.OrderMONumberMenuItem.Enabled = activated;
            this.changeActivateProductOnlineMenuItem.Enabled = activated;
            this.checkCreditsOnlineMenuItem.Enabled = activated;
            this.buyCreditsOnlineMenuItem.Enabled = activated;

            this.organiseMessageTemplates.Enabled = activated;
            this.menuReplyItem.Enabled = activated;

            //ToolBar

            this.newToolBarBtn.Enabled = activated;
            this.forwardToolBarButton.Enabled = activated;
            this.ReplyToolbarButtonItem.Enabled = activated;
            this.sendToolBarButton.Enabled = activated;
            this.creditsToolbarButton.Enabled = activated;
            this.messageShotWizardToolBarButton.Enabled = activated;

            this.LogOffToolBoxItem.Enabled = activated;
            if (this.LogOffToolBoxItem.Enabled)
            {
                this.LogOffToolBoxItem.Visible = activated;
            }

        }


        /// <summary>
        /// The six top-level menus in the order they appear in the menu bar, used to restore the
        /// menu bar after the contact view.
        /// </summary>
        private TD.SandBar.ToolbarItemBase[] GetSmspressMenu()
        {
            
            return new ToolbarItemBase[]{ this.fileMenuItem,this.editMenuItem,this.viewMenuItem,this.toolsMenuItem,this.actionsMenuItem,this.helpMenuItem};
        }

        /// <summary>
        /// Swaps between the message UI and the contact UI: the menu bar contents, the toolbar
        /// control, and the recipients list and pager. The toolbar's checked state is copied
        /// between the two view menus, so hiding the toolbar carries over to the other view.
        /// </summary>
        private void VisibleContactFormControls(bool Flag)
		{
			// Layout is suspended so the bar swap is laid out once, at the ResumeLayout below.
			this.topSandBarDock.SuspendLayout();
			if(Flag == true)
			{
				this.menuBar1.Buttons.Clear();
				this.menuBar.Buttons.Clear();
				this.menuBar.Buttons.AddRange(this.GetAddressMenu());
				this.topSandBarDock.Controls.Remove(this.mainToolBar);
				this.topSandBarDock.Controls.Add(this.toolBar1);
				this.menuItemViewToolbar.Checked = this.toolBarMenuItem.Checked;
                if (this.menuItemViewToolbar.Checked)
                {
                    this.toolBar1.Visible = true;
                }
                else
                {
                    this.toolBar1.Visible = false; 
                }
			}
			else
			{
				this.menuBar1.Buttons.Clear();
				this.menuBar.Buttons.Clear();
				this.menuBar.Buttons.AddRange(this.GetSmspressMenu());
				this.topSandBarDock.Controls.Add(this.mainToolBar);
				this.topSandBarDock.Controls.Remove(this.toolBar1);
				this.toolBarMenuItem.Checked = this.menuItemViewToolbar.Checked;
                if (this.toolBarMenuItem.Checked)
                {
                    this.mainToolBar.Visible = true;
                }
                else
                {
                    this.mainToolBar.Visible = false;
                }
			}
			this.recipientsListView.Dock = DockStyle.Fill;
			this.recipientsListView.Visible = Flag;
			this.pager.Visible = Flag;
			this.topSandBarDock.ResumeLayout();

		}

        /// <summary>
        /// Opens the SMS-via-Email dialog through its command inside the matching lock, so one
        /// machine at a time edits these settings.
        /// </summary>
        private void mnuSMSEmail_Activate(object sender, System.EventArgs e)
        {
            ICmd cmd = new CmdSMSViaEmail(this);
            ICmd LockWrapper = new CmdGetMutex("SmsViaEmail", App.Instance.mutex_SMS_via_Email_Key, true, "SMS via Email preferences dialog is active on another machine " + App.Instance.MachineName, cmd, 600);
            LockWrapper.Execute();
        }

        public void ShowSMSViaEmail()
        {
                SMSViaEmail obj = new SMSViaEmail();
                obj.ShowDialog();
                obj.Focus();

        }

        /// <summary>
        /// Fires every five minutes and syncs rules with direction true, the same direction used at
        /// load.
        /// </summary>
        private void RuleSync_Timer_Tick(object sender, EventArgs e)
        {
            if (enableTimers == true)
            {
                this.DisableTimers();
                try
                {
                    SyncMessageRule(true);
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    this.EnableTimers();
                }
            }
        }

        /// <summary>
        /// Runs the rule sync inside the rules lock. It passes false and an empty message, where
        /// the dialog locks elsewhere in this form pass true and a user message.
        /// </summary>
        private void SyncMessageRule(bool direction)
        {
            ICmd cmd = new CmdSyncMessageRules(direction);
            ICmd lockwrapper = new CmdGetMutex("MessageRules", App.Instance.mutex_MessageRules_Key, false, "", cmd, 600);
            lockwrapper.Execute();
        }

        private void OnDbSettingClick()
        {
            DatabaseSetting dialog = new DatabaseSetting();
            dialog.ShowInTaskbar = false;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Fires every 30 seconds: a data sync followed by a folder sync. It is skipped while the
        /// gate is closed or the application is exiting. The Refresh menu calls this same handler,
        /// so a refresh does nothing while other timer work is running.
        /// </summary>
        private void LocalDataSync_Timer_Tick(object sender, EventArgs e)
        {
            if (this.enableTimers == true && !(App.inexit))
            {
                this.DisableTimers();
                try
                {
                    LocalDataSync.localdatasync.DoSync();
                    LocalDataSync.localdatasync.DoFolderSync();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    this.EnableTimers();
                }
            }
        }

        /// <summary>
        /// Draws every owner-drawn panel, including the message panel from UpdateReceiptStatus. The
        /// background uses the same colour as the toolbar gradient set in mainForm_Load, and the
        /// brush is disposed after the fill.
        /// </summary>
        private void mainStatusBar_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
        {
            using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(181, 174, 198)))
                sbdevent.Graphics.FillRectangle(backBrush, sbdevent.Bounds);
            sbdevent.Graphics.DrawString(sbdevent.Panel.Text, sbdevent.Font, Brushes.Black, sbdevent.Bounds);
            
        }

        /// <summary>
        /// Only clears the flag. The Windows Forms timers keep ticking on the UI thread, and their
        /// handlers skip their work while the flag is false. This matters during nested message
        /// loops, such as modal dialogs opened while a job runs.
        /// </summary>
        private void DisableTimers()
        {
            this.enableTimers = false;
        }

        private void EnableTimers()
        {

            this.enableTimers = true;
        }


        private void mnuDiagnostics_Activate(object sender, EventArgs e)
        {
            frmDiagnose dig = new frmDiagnose();
            dig.ShowDialog();
        }

        private void mnuAutoUpgrade_Activate(object sender, System.EventArgs e)
        {
            frmUpgrade dialog = new frmUpgrade();
            DialogResult res = dialog.ShowDialog();
            if (DialogResult.OK == res)
            {
                // the upgrade starts the new e-txt once this one has ended
                this.Close();
            }
        }

        /// <summary>
        /// Runs the local data sync tick handler directly, with the same gate and exit checks.
        /// </summary>
        private void mnuViewRefresh_Activate(object sender, EventArgs e)
        {
            this.LocalDataSync_Timer_Tick(null, null);
        }
        /// <summary>
        /// Copy is enabled only while the preview text box has focus; leaving the box disables it
        /// again.
        /// </summary>
        private void previewRichTextBox_Enter(object sender, EventArgs e)
        {
            this.copyMenuItem.Enabled = true;
        }
        private void previewRichTextBox_Leave(object sender, EventArgs e)
        {
            this.copyMenuItem.Enabled = false;
        }
        /// <summary>
        /// Copies only the preview's selected text, not the whole message.
        /// </summary>
        private void copyMenuItem_Activate(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(this.previewRichTextBox.SelectedText);
        }

        /// <summary>
        /// Prints the first selected message. The print document is attached to the dialog on first
        /// use and reused after that.
        /// </summary>
        private void printMenuItem_Activate(object sender, EventArgs e)
        {
            if (this.documentsListView.SelectedItems.Count > 0)
            {
                DocumentListViewItem documentListViewItem = (DocumentListViewItem)this.documentsListView.SelectedItems[0];
                Document document = documentListViewItem.Document;
                this.printSMSDocument.SmsDocument = document;
                
                if (this.printSMSDialog.Document == null)
                {
                    this.printSMSDialog.Document = this.printSMSDocument;
                }

                DialogResult result = this.printSMSDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    this.printSMSDocument.Print();
                }
            }
        }


        /// <summary>
        /// Returns true when the database version is higher than the executable version. Dots are
        /// removed and the digits compared as integers, so "2.1.5" in t_version becomes 215 and
        /// beats an executable version "2.1.4", which becomes 214.
        /// </summary>
        private static bool CheckForValidDBVersion()
        {
            object ob = null;
            try
            {
                ob = DatabaseManager.Instance.ExecuteScalar("select version from t_version");
                if (Convert.IsDBNull(ob))
                {
                    ob = null;
                }
                
            }
            catch (Exception exp)
            {
            }
            // A missing, null or failed version query counts as "0".
            string dbver = "0";
            if (ob != null)
            {
                dbver = ob.ToString();
            }
            dbver = dbver.Replace(".", "");

            string exever = Helper.GetExeVersionString();
            exever = exever.Replace(".", "");

            if (int.Parse(exever) < int.Parse(dbver))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Shows the delivery report for one status in a control that is created once, hidden, and
        /// then reused. The other panel children are hidden first, and the contact view is closed
        /// if it is showing.
        /// </summary>
        private void ShowDeliveryReport(int statusid,string statustext)
        {
            // The control is docked to fill documentsPanel when it is created.
            if (!this.documentsPanel.Controls.Contains(statcontrol))
            {
                statcontrol = new DeliveryStatusControl();
                this.documentsPanel.Controls.Add(statcontrol);
                statcontrol.Left = 0;
                statcontrol.Top = 0;
                statcontrol.Height = this.documentsPanel.Height;
                statcontrol.Width = this.documentsPanel.Width;
                statcontrol.Dock = System.Windows.Forms.DockStyle.Fill;
                statcontrol.Visible = false;
                
            }
            if (!statcontrol.Visible)
            {
                for (int i = 0; i < this.documentsPanel.Controls.Count; i++)
                    this.documentsPanel.Controls[i].Visible = false;

            }
            if (this.recipientsListView.Visible)
            {
                VisibleContactFormControls(false);
                EnableActivationItems( App.Instance.User.IsProductActivated);
            }

            // freshsort is set before each population.
            statcontrol.freshsort = true;
            statcontrol.PopulateStatusView(statusid, statustext);
            
            statcontrol.Visible = true;

        }


        private void mnuAutoOptout_Activate(object sender, EventArgs e)
        {
            frmContactClean fclean = new frmContactClean();
            fclean.ShowDialog();
        }
        /// <summary>
        /// Enables or disables the delete, reply and forward toolbar buttons together. AfterSelect
        /// turns them on for folders and off for status nodes.
        /// </summary>
        private void EnableMessageOptions(bool enable)
        {
            this.deleteToolBarButton.Enabled = enable;
            this.ReplyToolbarButtonItem.Enabled = enable;
            this.forwardToolBarButton.Enabled = enable;

        }
        /// <summary>
        /// Opens the site in a fixed 800 by 600 browser dialog only when a connection is detected.
        /// The address is the configured baseURL with a fixed suffix.
        /// </summary>
        private void mnuWapSite_Activate(object sender, EventArgs e)
        {
            if (InternetConnection.DetermineConnectedState())
            {
                frmBrowse objbrowse = new frmBrowse();
                objbrowse.url = ConfigurationSettings.AppSettings["baseURL"].Trim() +"etxtwap";
                objbrowse.WindowState = FormWindowState.Normal;
                objbrowse.Height = 600;
                objbrowse.Width = 800;
                objbrowse.ShowDialog();
            }
            else
            {
                App.Instance.UserInfo(this, "Could not connect to Internet. Please try again later.");
            }
        }

        /// <summary>
        /// Users and Departments use the same lock key, so only one of the two dialogs can be open
        /// across machines at a time.
        /// </summary>
        private void mnuUsers_Activate(object sender, EventArgs e)
        {
            frmUserList dialogDepartments = new frmUserList();
            ICmd cmd = new CmdMultiUser(dialogDepartments);
            ICmd LockWrapper = new CmdGetMutex("UserDialog", App.Instance.mutex_MultiUser_Key, true, "Another user is editing the users on machine " + App.Instance.MachineName, cmd, 600);
            LockWrapper.Execute();
        }

        private void mnuDepartments_Activate(object sender, EventArgs e)
        {
            DepartmentList dialog = new DepartmentList();
            ICmd cmd = new CmdMultiUser(dialog);
            ICmd LockWrapper = new CmdGetMutex("UserDialog", App.Instance.mutex_MultiUser_Key, true, "Another user is editing the departments on machine " + App.Instance.MachineName, cmd, 600);
            LockWrapper.Execute();
        }

        /// <summary>
        /// The Self and All view items behave as a radio group: the chosen item is checked and the
        /// others, including every team submenu item, are unchecked. The chosen item's Tag becomes
        /// SelectedPrivilege before the list is filled again.
        /// </summary>
        private void mnuSelfView_Activate(object sender, EventArgs e)
        {
            this.mnuSelfView.Checked = true;
            this.mnuAllView.Checked = false;
            this.mnuTeamView.Checked = false;
            for (int i = 0; i < this.mnuTeamView.MenuItems.Count; i++)
            {
                this.mnuTeamView.MenuItems[i].Checked = false;
            }
            App.Instance.NetworkUser.SelectedPrivilege = ((MenuButtonItem)sender).Tag.ToString();
            CommonMultiUserUtil.PopulateDocumentsListView();
        }

        private void mnuAllView_Activate(object sender, EventArgs e)
        {
            this.mnuAllView.Checked = true;
            this.mnuSelfView.Checked = false;
            this.mnuTeamView.Checked = false;
            for (int i = 0; i < this.mnuTeamView.MenuItems.Count; i++)
            {
                this.mnuTeamView.MenuItems[i].Checked = false;
            }
            App.Instance.NetworkUser.SelectedPrivilege = ((MenuButtonItem)sender).Tag.ToString();
            CommonMultiUserUtil.PopulateDocumentsListView();
        }

        /// <summary>
        /// Outside App.nw, or with no network user, the log-off UI is hidden and the tagged toolbar
        /// button is removed. Otherwise the menus are narrowed by role and log off is shown.
        /// </summary>
        private void EnableMenusBasedOnUserRights()
        { 
            if(!(App.nw && App.Instance.NetworkUser != null))
            {
                this.exitMenuItem.BeginGroup = true;
                this.LogOffMenuItem.BeginGroup = false;
                this.LogOffMenuItem.Visible = false;
                this.menuButtonItem1.Visible = false;
                // The loop breaks right after the removal, because changing a collection while
                // enumerating it with foreach throws.
                foreach (TD.SandBar.ButtonItem bi in this.mainToolBar.Buttons)
                {
                    if(bi.Tag != null && bi.Tag is string)
                    {
                        if (bi.Tag.ToString() == "logoff")
                        {
                            if (this.mainToolBar.Buttons.Contains(bi))
                            {
                                this.mainToolBar.Buttons.Remove((TD.SandBar.ToolbarItemBase)bi);
                                break;
                            }

                        }
                    }
                    
                }
                return;
                
            }
            
            
            // Roles other than "msg" and "admmsg" keep every menu state set earlier. Because this
            // only disables items, an item disabled here stays disabled until another method
            // enables it again.
            switch (App.Instance.NetworkUser.RoleCode)
            {
                // The "msg" role first loses every File and Tools item, the Edit and Actions
                // menus, upgrade, options and credits. It then gets back a fixed set of messaging
                // items, and the contact menus are disabled.
                case "msg":
                    for (int i = 0; i < this.fileMenuItem.MenuItems.Count; i++)
                    {
                        this.fileMenuItem.MenuItems[i].Enabled = false;
                    }
                    this.editMenuItem.Enabled = false;
                    for (int i = 0; i < this.toolsMenuItem.MenuItems.Count; i++)
                    {
                        this.toolsMenuItem.MenuItems[i].Enabled = false;
                    }
                    this.actionsMenuItem.Enabled = false;
                    this.mnuAutoUpgrade.Enabled = false;
                    this.optionToolBarButton.Enabled = false;
                    this.creditsToolbarButton.Enabled = false;
                    

                    
                    this.newMenuItem.Enabled = true;
                    this.newSMSMessageMenuItem.Enabled = true;
                    this.printMenuItem.Enabled = true;
                    this.exitMenuItem.Enabled = true;
                    this.sendSMSMessagesMenuItem.Enabled = true;
                    this.organiseContactsMenuItem.Enabled = true;
                    this.messageShotWizardMenuItem.Enabled = true;
                    this.menuReplyItem.Enabled = true;
                    this.forwardMenuItem.Enabled = true;
                    DisableContactMenus();
                    break;
                // The "admmsg" role keeps most menus but loses the Actions menu, credits, message
                // rules, SMS via Email, database settings and the multi-user settings.
                case "admmsg":
                    this.actionsMenuItem.Enabled = false;
                    this.creditsToolbarButton.Enabled = false;
                    this.menuItem25.Enabled = false;
                    this.mnuSMSEmail.Enabled = false;

                    this.dbSettingMenuItem.Enabled = false;

                    
                    this.menuButtonItem1.Enabled = false;
                    break;
            }
            if (App.nw && App.Instance.NetworkUser != null)
            {
                this.exitMenuItem.BeginGroup = false;
                this.LogOffMenuItem.BeginGroup = true;
                this.LogOffMenuItem.Visible = true;
                this.LogOffMenuItem.Enabled = true;
                foreach (TD.SandBar.ButtonItem bi in this.mainToolBar.Buttons)
                {
                    if (bi.Tag != null && bi.Tag is string)
                    {
                        if (bi.Tag.ToString() == "logoff")
                        {
                            bi.Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the contact cleanup at most once every 24 hours, and only for an activated
        /// product. The start time is stored in CleanUpTime as ticks.
        /// </summary>
        private void StartContactCleanUp()
        {
           
            if (!App.Instance.User.IsProductActivated)
                return;
            String str_last_acutuleRefresh = RegistryManager.Instance.GetStringValue("CleanUpTime", "0", "");
            System.DateTime LastAcutuleRefresh = System.DateTime.MinValue;
            // "0" or any non-positive value leaves DateTime.MinValue, so the cleanup is due at
            // once.
            if (long.Parse(str_last_acutuleRefresh) > 0)
                LastAcutuleRefresh = new System.DateTime(long.Parse(str_last_acutuleRefresh));
            // Last run at time t: a start at t plus 23 hours returns here; a start at t plus 25
            // hours runs the cleanup.
            if ((System.DateTime.Now.Ticks - LastAcutuleRefresh.Ticks) < TimeSpan.FromHours(24).Ticks)
                return;
            // The time is recorded before the cleanup starts, so a failed cleanup is not retried
            // until 24 hours later.
            RegistryManager.Instance.writeIntoFile("CleanUpTime", System.DateTime.Now.Ticks.ToString());
            m_ContactCleanupDelegate.BeginInvoke(null, null);
        }

        private void LogOffMenuItem_Activate(object sender, EventArgs e)
        {
            DoLogOff();
        }
    }
}
