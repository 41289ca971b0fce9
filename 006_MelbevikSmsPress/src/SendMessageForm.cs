/*
 * Composes one SMS in a form and either queues it for sending, saves it as a draft, or hands it
 * back to the caller when one of the three auto-response edit purposes is active. Recipients typed
 * into toTextBox are resolved by toContacts into a table; that table is turned into
 * recipientsList, and recipientsList is turned back into the table, so the text, the table and the
 * list must be re-synced at every hand-off. OnSend and OnSave copy the originator, content, SMS
 * class, validity, email option and recipients onto the MessageMTDocument held in messageDoc. The
 * Load handler restores the country, sender option and From choice, and for an existing document
 * it loads its recipients and content. Sender_Option, chosen in cmbSenderOption, decides whether
 * the originator comes from the From combo, from SharedUserName or from a number in MOTable. Two
 * of the constructors load MOTable before they build TblSenderOption, and the Load handler then
 * binds that table to cmbSenderOption.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Data;
using Melbevik.Core.Model;
namespace Melbevik.SmsPress
{
	/// <summary>
	/// Form for composing and sending an SMS message.
	/// </summary>
	public class SendMessageForm : Form
	{
		/// <summary>
		/// Created lazily, either in the Load handler when the Auto_Abbreviation preference is set
		/// or on the first DoTranslate, and then reused for every later abbreviation pass.
		/// </summary>
		private Abbreviation Abbreviat;
		/// <summary>
		/// The document being edited. A caller may set it before showing the form; otherwise the
		/// Load handler creates a new MessageMTDocument. Send, save and delivery act only when its
		/// runtime type name is exactly MessageMTDocument, and return silently for any other type.
		/// </summary>
		private Document messageDoc;		
		private System.Windows.Forms.ImageList toolBarImageList;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button toButton;
		/// <summary>
		/// The message body. Merge fields are held here in their display form and are converted to
		/// the storage form only when the text is written into the document.
		/// </summary>
		private ContentTextBox contentTextBox;
		/// <summary>
		/// Semicolon-separated recipient entries. toContacts.LoadContacts rewrites this text, and
		/// the markers it can add (?, ! and *) are what make lblLegend appear.
		/// </summary>
		private System.Windows.Forms.RichTextBox toTextBox;
		private System.Windows.Forms.StatusBar statusBar;
		/// <summary>
		/// The three status panels are owner-drawn, so their Text is painted by statusBar_DrawItem
		/// rather than by the StatusBar itself.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel charsUsedStatusBarPanel;
		private System.Windows.Forms.StatusBarPanel charsRemainingStatusBarPanel;
		private System.Windows.Forms.ImageList toolBarImageListNew;
		/// <summary>
		/// Built once when the type is first used, from three appSettings keys. A missing key
		/// leaves a null entry.
		/// </summary>
		private static Hashtable preferences = LoadPreferences();
		/// <summary>
		/// Read-only display of doc.DeliverAfter. It changes only through OnDelivery and the Load
		/// handler.
		/// </summary>
		private System.Windows.Forms.TextBox deliverTextBox;
		private System.Windows.Forms.Button deliverButton;

		/// <summary>
		/// Auto-response callers read this back after DialogResult.OK. In those modes OnSave
		/// reassigns it to the edited document instead of storing it in a folder.
		/// </summary>
		public Document MessageDoc { get { return messageDoc; } set {messageDoc = value;}} 		

		/// <summary>
		/// Both message-class radios are hidden by the designer, so rbTextMessage stays checked and
		/// messages get the Mobile class unless a loaded document had the Display class.
		/// </summary>
		private System.Windows.Forms.RadioButton rbFlashMessage;
		private System.Windows.Forms.RadioButton rbTextMessage;
		/// <summary>
		/// Supplies FromTable, whose ismobile column splits sender IDs between the two
		/// sender-option indexes in PopulateFromList.
		/// </summary>
		private From ObjFrom = new From();
		/// <summary>
		/// The Recipient objects (ContactRecipient or DistributionRecipient) that get stored on the
		/// document. UpdateRecipientsListFromToDtbl rebuilds it from the toContacts table, so any
		/// direct change is lost unless it is pushed to the table with OnUpdateRecipients.
		/// </summary>
		public ArrayList recipientsList= new ArrayList();
		private ArrayList recipientContactNo	= new ArrayList();
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbSignature;

		/// The designer requires this container.
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds only the sender IDs for the selected sender option. It is refilled every time
		/// cmbSenderOption changes.
		/// </summary>
		private System.Windows.Forms.ComboBox fromcomboBox;
		private System.Windows.Forms.Button fromButton;
		private System.Windows.Forms.StatusBarPanel AbbreviationstatusBarPanel;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Bound to TblSenderOption. Its ValueMember codes (such as MOBILE, SHA, DED, REB… and
		/// POOLED…) become Sender_Option.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbSenderOption;
		private System.Windows.Forms.Label lblFromMessage;
		
		private TD.SandBar.SandBarManager sandBarManager1;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		private TD.SandBar.MenuBar menuBar1;
		private TD.SandBar.MenuBarItem fileMenuItem;
		private TD.SandBar.MenuButtonItem sendMenuItem;
		private TD.SandBar.MenuButtonItem saveMenuItem;
		private TD.SandBar.MenuButtonItem saveAsMessageTemplateMenuItem;
		private TD.SandBar.MenuButtonItem printPreviewMenuItem;
		private TD.SandBar.MenuButtonItem printMenuItem;
		private TD.SandBar.MenuButtonItem closeMenuItem;
		private TD.SandBar.MenuBarItem editMenuItem;
		private TD.SandBar.MenuButtonItem undoMenuItem;
		private TD.SandBar.MenuButtonItem cutMenuItem;
		private TD.SandBar.MenuButtonItem copyMenuItem;
		private TD.SandBar.MenuButtonItem pasteMenuItem;
		private TD.SandBar.MenuButtonItem selectAllMenuItem;
		private TD.SandBar.MenuBarItem viewMenuItem;
		private TD.SandBar.MenuButtonItem toolBarMenuItem;
		private TD.SandBar.MenuButtonItem statusBarMenuItem;
		private TD.SandBar.MenuBarItem toolsMenuItem;
		private TD.SandBar.MenuButtonItem insertMergeFieldMenuItem;
		private TD.SandBar.MenuButtonItem useMessageTemplateMenuItem;
		private TD.SandBar.MenuButtonItem mnuTranslate;
		private TD.SandBar.MenuBarItem helpMenuItem;
		private TD.SandBar.MenuButtonItem contentsMenuItem;
		private TD.SandBar.MenuButtonItem searchForHelpOnMenuItem;
		private TD.SandBar.MenuButtonItem aboutMenuItem;
		private TD.SandBar.ToolBar toolBar;
		private TD.SandBar.ButtonItem sendToolBarButton;
		private TD.SandBar.ButtonItem saveToolBarButton;
		private TD.SandBar.ButtonItem printToolBarButton;
		private TD.SandBar.ButtonItem cutToolBarButton;
		private TD.SandBar.ButtonItem copyToolBarButton;
		private TD.SandBar.ButtonItem pasteToolBarButton;
		private TD.SandBar.ButtonItem insertMergeFieldToolBarButton;
		private TD.SandBar.ButtonItem translateButton;
		private TD.SandBar.ButtonItem helpToolBarButton;
		/// <summary>
		/// Set only by the purpose constructor. The other constructors leave the enum's default
		/// value, which matches none of the three edit cases in OnSave's switch.
		/// </summary>
		private SendMessagePurpose msgpurpose;
		private TD.SandBar.ButtonItem deliveryToolbarButton;
		/// <summary>
		/// Built by CommonMessageFunc.GetSenderOptions from MOTable, so MOTable must be loaded
		/// before this table is built.
		/// </summary>
		private DataTable TblSenderOption;
		/// <summary>
		/// Stays on the form but is shrunk to 1×1 at the top-left corner by the Load handler, and
		/// is not a tab stop.
		/// </summary>
		private System.Windows.Forms.Button btnEscape;
		/// <summary>
		/// Bound to Msisdn.dtCountry. Its selected country_code is used whenever typed numbers are
		/// resolved or turned into international format.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbCountry;
		/// <summary>
		/// Autocomplete list for toTextBox. FindMatches fills it with up to ten contacts and up to
		/// ten groups, and the list shows them sorted.
		/// </summary>
		private System.Windows.Forms.ListBox toListBox;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Explains the ?, ! and * markers. ToTextBox_Validate shows it only when one of them
		/// appears in the recipient text.
		/// </summary>
		private System.Windows.Forms.Label lblLegend;
		private TD.SandBar.ButtonItem btnTemplate;
		private System.Windows.Forms.CheckBox cbSendMail;
		private System.Windows.Forms.Label lblUrl;

		private TD.SandBar.MenuButtonItem mnuInsertWAPURL1;
		/// <summary>
		/// Its ValidityPeriod is copied to and from the document, and it is disabled in the
		/// auto-response modes.
		/// </summary>
		private CtrlValidityPeriod ctrlValidityPeriod1;
		/// <summary>
		/// Set to true by every content or recipient text change, including changes made by code.
		/// The Load handler resets it to false at the end so that its own setup does not trigger
		/// the save prompt on close.
		/// </summary>
		private bool modified = false;

		public bool Modified 
		{ 
			get {return modified;} 
			set {modified = value;}
		}

		/// <summary>
		/// Becomes true after a ContentInvalidException so that the next content edit removes the
		/// highlighting once and then resets the flag.
		/// </summary>
		private bool illegalCharactersHighlighted = false;
		/// <summary>
		/// Starts from the multi-part preference and also becomes true once the user agrees in the
		/// KeyPress prompt. From then on the status bar shows a segment count instead of a warning,
		/// and no further prompts appear.
		/// </summary>
		private bool AllowMultiPart=false;
		/// <summary>
		/// MO number rows from Common.GetMODetails. SHA and DED read monumber from row 0, and REB
		/// options look up the row whose etxtdescription contains the option code.
		/// </summary>
		private DataTable MOTable=new DataTable();
		private DataTable MOSenderOptions=new DataTable();
		/// <summary>
		/// The ValueMember of the selected sender option. An empty value or "MOBILE" means the
		/// originator is taken from fromcomboBox.
		/// </summary>
		private string Sender_Option="";
		private int LengthOfAddressBookEntry=0;
		/// <summary>
		/// Owns the recipient table (IsPresent, IsGroup, IsValid, number, name, RecipientObject and
		/// related columns) that sits between toTextBox and recipientsList.
		/// </summary>
		public ToContacts toContacts = new ToContacts();
		/// <summary>
		/// Makes only the first country change rebuild toTextBox from the table before it is
		/// resolved again.
		/// </summary>
		private bool first_change = true;
		/// <summary>
		/// The originator used for any Sender_Option that starts with POOLED.
		/// </summary>
		private string SharedUserName = "etxt";
        /// <summary>
        /// Set by the Closing handler so that OnSave converts numbers to international format only
        /// when the save comes from the close prompt.
        /// </summary>
        private bool formclosing = false;
		
		//shared MO checks
		private bool msg_send = false;
		/// <summary>
		/// Criterion passed to CommonMessageFunc.GetSenderOptions to decide which sender options
		/// are listed.
		/// </summary>
		public string showRBSenderOptions = "";
		/// <summary>
		/// "-1" means no country has been selected yet, so the first selection is recorded without
		/// warning the user about a country change.
		/// </summary>
		private string oldcountrycode = "-1";
		private string oldcountry = "-1";

		/// <summary>
		/// Prefills the recipient text. Unlike the other two constructors, it does not call
		/// GetMODetails or PopulateSenderOptionTable.
		/// </summary>
		public SendMessageForm(string ToList)
		{
			InitializeComponent();
			StartPosition = FormStartPosition.CenterScreen;
			toTextBox.Text = ToList;
			deliverTextBox.Text = "";
			contentTextBox.Text = "";
			// Each status panel gets a third of the status bar's width at construction time. For
			// example, a 728-pixel bar gives 242 pixels per panel.
			charsUsedStatusBarPanel.Width = statusBar.Width/3;
			charsRemainingStatusBarPanel.Width = statusBar.Width/3;
			AbbreviationstatusBarPanel.Width=statusBar.Width/3;       			
			// Fills the status panels for the empty body. This also sets Modified, which the Load
			// handler clears later.
			OnContentTextChanged();			
			illegalCharactersHighlighted = false;
			if(App.Pref.Allow_Message_Greater_160_Charecter)
					AllowMultiPart=true;
		}

		/// <summary>
		/// For the three edit purposes, this turns off recipients, country, sending, templates,
		/// merge fields, delivery, validity and email. Any other purpose value leaves every control
		/// enabled.
		/// </summary>
		public SendMessageForm(SendMessagePurpose purpose, string showrbcriteria)
		{
			/// Required to add the below code block to initiate the components
			InitializeComponent();

			msgpurpose = purpose;
			showRBSenderOptions = showrbcriteria;

			switch(purpose)
			{
				case SendMessagePurpose.EditAutoResponse:

					toTextBox.Enabled = false;
					toButton.Enabled = false;
					cmbCountry.Enabled = false;
					sendToolBarButton.Enabled = false;
					sendMenuItem.Enabled = false;
					contentTextBox.Text = "";
					cbSendMail.Enabled = false;
					ctrlValidityPeriod1.Enabled = false;

					insertMergeFieldToolBarButton.Enabled = false;
					insertMergeFieldMenuItem.Enabled = false;
					saveAsMessageTemplateMenuItem.Enabled = false;
					useMessageTemplateMenuItem.Enabled = false;
					btnTemplate.Enabled = false;
					deliveryToolbarButton.Enabled = false;
                    lblUrl.Visible = false;
					// With the panel at the designer height of 152, the hidden lblUrl takes no
					// extra room.
					panel1.Height = 152;
					deliverButton.Enabled=false;
					break;
				
				case SendMessagePurpose.EditUrlAutoResponse:

					toTextBox.Enabled = false;
					toButton.Enabled = false;
					cmbCountry.Enabled = false;
					sendToolBarButton.Enabled = false;
					sendMenuItem.Enabled = false;
					contentTextBox.Text = "";
					cbSendMail.Enabled = false;
					ctrlValidityPeriod1.Enabled = false;

					insertMergeFieldToolBarButton.Enabled = false;
					insertMergeFieldMenuItem.Enabled = false;
					saveAsMessageTemplateMenuItem.Enabled = false;
					useMessageTemplateMenuItem.Enabled = false;
					btnTemplate.Enabled = false;
					deliveryToolbarButton.Enabled = false;
					cbSignature.Enabled = false;
					// lblUrl starts at y=145 and is 16 pixels tall, so it ends at 161. A panel
					// height of 162 is enough to show it fully in the URL modes.
					lblUrl.Visible = true;
					panel1.Height = 162;
                    deliverButton.Enabled = false;
					break;
				
				case SendMessagePurpose.EditUrlResponse:

					toTextBox.Enabled = false;
					toButton.Enabled = false;
					cmbCountry.Enabled = false;
					sendToolBarButton.Enabled = false;
					sendMenuItem.Enabled = false;
					contentTextBox.Text = "";
					cbSendMail.Enabled = false;
					ctrlValidityPeriod1.Enabled = false;

					insertMergeFieldToolBarButton.Enabled = false;
					insertMergeFieldMenuItem.Enabled = false;
					saveAsMessageTemplateMenuItem.Enabled = false;
					useMessageTemplateMenuItem.Enabled = false;
					btnTemplate.Enabled = false;
					deliveryToolbarButton.Enabled = false;
					cbSignature.Enabled = false;
					lblUrl.Visible = true;
					// This mode keeps the same layout as the URL auto-response mode but replaces
					// the label text with its own prompt.
					lblUrl.Text = "Enter message containing the URL for browsing:";
					panel1.Height = 162;
                    deliverButton.Enabled = false;
					break;
				
			}

            InitializeStatusBarControls();

        }

        /// <summary>
        /// Sizes the status panels, fills their text, applies the multi-part preference and then
        /// loads sender data. GetMODetails must run before PopulateSenderOptionTable because the
        /// table is built from MOTable.
        /// </summary>
        private void InitializeStatusBarControls()
        {

            charsUsedStatusBarPanel.Width = statusBar.Width / 3;
            charsRemainingStatusBarPanel.Width = statusBar.Width / 3;
            AbbreviationstatusBarPanel.Width = statusBar.Width / 3;

            OnContentTextChanged();
            illegalCharactersHighlighted = false;
            if (App.Pref.Allow_Message_Greater_160_Charecter)
                AllowMultiPart = true;


            GetMODetails();
            PopulateSenderOptionTable();

        }

		/// <summary>
		/// Copies three appSettings keys into a new Hashtable. A key that is not present in the
		/// configuration is stored as null.
		/// </summary>
		private static Hashtable LoadPreferences()
		{
			Hashtable h = new Hashtable();
				
			h["from"]=System.Configuration.ConfigurationSettings.AppSettings["from"];
			h["SenderOption"]=System.Configuration.ConfigurationSettings.AppSettings["SenderOption"];                   
            h["SelCountryCode"] = System.Configuration.ConfigurationSettings.AppSettings["SelCountryCode"];
			
			return h;						
		}

        /// <summary>
        /// Blank form with no recipients or purpose. MO details and the sender option table are
        /// loaded here in the same order as in InitializeStatusBarControls.
        /// </summary>
        public SendMessageForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            toTextBox.Text = "";
            deliverTextBox.Text = "";
            contentTextBox.Text = "";
            charsUsedStatusBarPanel.Width = statusBar.Width / 3;
            charsRemainingStatusBarPanel.Width = statusBar.Width / 3;
            AbbreviationstatusBarPanel.Width = statusBar.Width / 3;
            OnContentTextChanged();
            illegalCharactersHighlighted = false;
            if (App.Pref.Allow_Message_Greater_160_Charecter)
                AllowMultiPart = true;

            GetMODetails();
            PopulateSenderOptionTable();
        }			

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SendMessageForm));
			this.contentTextBox = new ContentTextBox();
			this.toListBox = new System.Windows.Forms.ListBox();
			this.btnEscape = new System.Windows.Forms.Button();
			this.cmbSenderOption = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.fromButton = new System.Windows.Forms.Button();
			this.fromcomboBox = new System.Windows.Forms.ComboBox();
			this.rbFlashMessage = new System.Windows.Forms.RadioButton();
			this.rbTextMessage = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.deliverTextBox = new System.Windows.Forms.TextBox();
			this.deliverButton = new System.Windows.Forms.Button();
			this.toTextBox = new System.Windows.Forms.RichTextBox();
			this.toButton = new System.Windows.Forms.Button();
			this.lblFromMessage = new System.Windows.Forms.Label();
			this.cmbCountry = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbSignature = new System.Windows.Forms.CheckBox();
			this.lblLegend = new System.Windows.Forms.Label();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.charsUsedStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.charsRemainingStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.AbbreviationstatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.sandBarManager1 = new TD.SandBar.SandBarManager();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.menuBar1 = new TD.SandBar.MenuBar();
			this.fileMenuItem = new TD.SandBar.MenuBarItem();
			this.sendMenuItem = new TD.SandBar.MenuButtonItem();
			this.saveMenuItem = new TD.SandBar.MenuButtonItem();
			this.saveAsMessageTemplateMenuItem = new TD.SandBar.MenuButtonItem();
			this.printPreviewMenuItem = new TD.SandBar.MenuButtonItem();
			this.printMenuItem = new TD.SandBar.MenuButtonItem();
			this.closeMenuItem = new TD.SandBar.MenuButtonItem();
			this.editMenuItem = new TD.SandBar.MenuBarItem();
			this.undoMenuItem = new TD.SandBar.MenuButtonItem();
			this.cutMenuItem = new TD.SandBar.MenuButtonItem();
			this.copyMenuItem = new TD.SandBar.MenuButtonItem();
			this.pasteMenuItem = new TD.SandBar.MenuButtonItem();
			this.selectAllMenuItem = new TD.SandBar.MenuButtonItem();
			this.viewMenuItem = new TD.SandBar.MenuBarItem();
			this.toolBarMenuItem = new TD.SandBar.MenuButtonItem();
			this.statusBarMenuItem = new TD.SandBar.MenuButtonItem();
			this.toolsMenuItem = new TD.SandBar.MenuBarItem();
			this.insertMergeFieldMenuItem = new TD.SandBar.MenuButtonItem();
			this.useMessageTemplateMenuItem = new TD.SandBar.MenuButtonItem();
			this.mnuTranslate = new TD.SandBar.MenuButtonItem();
			this.mnuInsertWAPURL1 = new TD.SandBar.MenuButtonItem();
			this.helpMenuItem = new TD.SandBar.MenuBarItem();
			this.contentsMenuItem = new TD.SandBar.MenuButtonItem();
			this.searchForHelpOnMenuItem = new TD.SandBar.MenuButtonItem();
			this.aboutMenuItem = new TD.SandBar.MenuButtonItem();
			this.toolBar = new TD.SandBar.ToolBar();
			this.sendToolBarButton = new TD.SandBar.ButtonItem();
			this.saveToolBarButton = new TD.SandBar.ButtonItem();
			this.printToolBarButton = new TD.SandBar.ButtonItem();
			this.cutToolBarButton = new TD.SandBar.ButtonItem();
			this.copyToolBarButton = new TD.SandBar.ButtonItem();
			this.pasteToolBarButton = new TD.SandBar.ButtonItem();
			this.insertMergeFieldToolBarButton = new TD.SandBar.ButtonItem();
			this.btnTemplate = new TD.SandBar.ButtonItem();
			this.translateButton = new TD.SandBar.ButtonItem();
			this.deliveryToolbarButton = new TD.SandBar.ButtonItem();
			this.helpToolBarButton = new TD.SandBar.ButtonItem();
			this.toolBarImageListNew = new System.Windows.Forms.ImageList(this.components);
			this.toolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.ctrlValidityPeriod1 = new CtrlValidityPeriod();
			this.lblUrl = new System.Windows.Forms.Label();
			this.cbSendMail = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.charsUsedStatusBarPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.charsRemainingStatusBarPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AbbreviationstatusBarPanel)).BeginInit();
			this.topSandBarDock.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentTextBox
			// 
			this.contentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.contentTextBox.Location = new System.Drawing.Point(0, 232);
			this.contentTextBox.MaxLength = 2500;
			this.contentTextBox.Name = "contentTextBox";
			this.contentTextBox.Size = new System.Drawing.Size(728, 323);
			this.contentTextBox.TabIndex = 10;
			this.contentTextBox.Text = "richTextBox1";
			this.contentTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.contentTextBox_KeyPress);
			this.contentTextBox.TextChanged += new System.EventHandler(this.contentTextBox_TextChanged);
			this.contentTextBox.Protected += new System.EventHandler(this.contentTextBox_Protected);
			// 
			// toListBox
			// 
			this.toListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.toListBox.Location = new System.Drawing.Point(447, 63);
			this.toListBox.Name = "toListBox";
			this.toListBox.Size = new System.Drawing.Size(282, 39);
			this.toListBox.Sorted = true;
			this.toListBox.TabIndex = 10;
			this.toListBox.TabStop = false;
			this.toListBox.Visible = false;
			this.toListBox.Click += new System.EventHandler(this.toListBox_Click);
			// 
			// btnEscape
			// 
			this.btnEscape.Location = new System.Drawing.Point(563, 6);
			this.btnEscape.Name = "btnEscape";
			this.btnEscape.TabIndex = 0;
			this.btnEscape.TabStop = false;
			this.btnEscape.Text = "Escape";
			// 
			// cmbSenderOption
			// 
			this.cmbSenderOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSenderOption.Location = new System.Drawing.Point(125, 6);
			this.cmbSenderOption.Name = "cmbSenderOption";
			this.cmbSenderOption.Size = new System.Drawing.Size(426, 21);
			this.cmbSenderOption.TabIndex = 1;
			this.cmbSenderOption.SelectedIndexChanged += new System.EventHandler(this.cmbSenderOption_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(99, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "Response Options :";
			// 
			// fromButton
			// 
			this.fromButton.Location = new System.Drawing.Point(10, 33);
			this.fromButton.Name = "fromButton";
			this.fromButton.Size = new System.Drawing.Size(54, 23);
			this.fromButton.TabIndex = 2;
			this.fromButton.Text = "F&rom..";
			this.fromButton.Click += new System.EventHandler(this.fromButton_Click);
			// 
			// fromcomboBox
			// 
			this.fromcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fromcomboBox.Location = new System.Drawing.Point(125, 33);
			this.fromcomboBox.Name = "fromcomboBox";
			this.fromcomboBox.Size = new System.Drawing.Size(121, 21);
			this.fromcomboBox.TabIndex = 3;
			this.fromcomboBox.SelectedIndexChanged += new System.EventHandler(this.fromcomboBox_SelectedIndexChanged);
			// 
			// rbFlashMessage
			// 
			this.rbFlashMessage.Location = new System.Drawing.Point(171, 122);
			this.rbFlashMessage.Name = "rbFlashMessage";
			this.rbFlashMessage.Size = new System.Drawing.Size(50, 20);
			this.rbFlashMessage.TabIndex = 7;
			this.rbFlashMessage.TabStop = true;
			this.rbFlashMessage.Text = "Flash";
			this.rbFlashMessage.Visible = false;
			// 
			// rbTextMessage
			// 
			this.rbTextMessage.Checked = true;
			this.rbTextMessage.Location = new System.Drawing.Point(109, 122);
			this.rbTextMessage.Name = "rbTextMessage";
			this.rbTextMessage.Size = new System.Drawing.Size(59, 20);
			this.rbTextMessage.TabIndex = 7;
			this.rbTextMessage.TabStop = true;
			this.rbTextMessage.Text = "Normal";
			this.rbTextMessage.Visible = false;
			// 
			// label1
			// 
			this.label1.CausesValidation = false;
			this.label1.Location = new System.Drawing.Point(10, 123);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "Send Message As :";
			this.label1.Visible = false;
			// 
			// deliverTextBox
			// 
			this.deliverTextBox.Location = new System.Drawing.Point(383, 33);
			this.deliverTextBox.Name = "deliverTextBox";
			this.deliverTextBox.ReadOnly = true;
			this.deliverTextBox.Size = new System.Drawing.Size(168, 20);
			this.deliverTextBox.TabIndex = 4;
			this.deliverTextBox.TabStop = false;
			this.deliverTextBox.Text = "";
			// 
			// deliverButton
			// 
			this.deliverButton.Location = new System.Drawing.Point(306, 33);
			this.deliverButton.Name = "deliverButton";
			this.deliverButton.Size = new System.Drawing.Size(64, 23);
			this.deliverButton.TabIndex = 4;
			this.deliverButton.Text = "&Delivery...";
			this.deliverButton.Click += new System.EventHandler(this.deliverButton_Click);
			// 
			// toTextBox
			// 
			this.toTextBox.DetectUrls = false;
			this.toTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.toTextBox.Location = new System.Drawing.Point(125, 60);
			this.toTextBox.Name = "toTextBox";
			this.toTextBox.Size = new System.Drawing.Size(551, 33);
			this.toTextBox.TabIndex = 6;
			this.toTextBox.Text = "";
			this.toTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toTextBox_KeyDown);
			this.toTextBox.Leave += new System.EventHandler(this.toTextBox_Leave);
			this.toTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toTextBox_KeyPress);
			this.toTextBox.TextChanged += new System.EventHandler(this.toTextBox_TextChanged);
			// 
			// toButton
			// 
			this.toButton.Location = new System.Drawing.Point(10, 60);
			this.toButton.Name = "toButton";
			this.toButton.Size = new System.Drawing.Size(54, 23);
			this.toButton.TabIndex = 5;
			this.toButton.Text = "T&o...";
			this.toButton.Click += new System.EventHandler(this.toButton_Click);
			// 
			// lblFromMessage
			// 
			this.lblFromMessage.Location = new System.Drawing.Point(13, 40);
			this.lblFromMessage.Name = "lblFromMessage";
			this.lblFromMessage.Size = new System.Drawing.Size(288, 23);
			this.lblFromMessage.TabIndex = 0;
			this.lblFromMessage.Visible = false;
			// 
			// cmbCountry
			// 
			this.cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCountry.Location = new System.Drawing.Point(125, 122);
			this.cmbCountry.Name = "cmbCountry";
			this.cmbCountry.Size = new System.Drawing.Size(121, 21);
			this.cmbCountry.TabIndex = 8;
			this.cmbCountry.SelectedIndexChanged += new System.EventHandler(this.cmbCountry_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(13, 123);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(81, 14);
			this.label3.TabIndex = 11;
			this.label3.Text = "Select Country";
			// 
			// cbSignature
			// 
			this.cbSignature.Location = new System.Drawing.Point(271, 123);
			this.cbSignature.Name = "cbSignature";
			this.cbSignature.Size = new System.Drawing.Size(95, 24);
			this.cbSignature.TabIndex = 9;
			this.cbSignature.Text = "Add Signature";
			this.cbSignature.CheckedChanged += new System.EventHandler(this.cbSignature_CheckedChanged);
			// 
			// lblLegend
			// 
			this.lblLegend.BackColor = System.Drawing.SystemColors.Info;
			this.lblLegend.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLegend.Location = new System.Drawing.Point(124, 100);
			this.lblLegend.Name = "lblLegend";
			this.lblLegend.Size = new System.Drawing.Size(551, 15);
			this.lblLegend.TabIndex = 12;
			this.lblLegend.Text = "? = Invalid Recipient /  ! = OptOut Recipient /  * = Recipient with Multiple Name" +
				"";
			this.lblLegend.Visible = false;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 555);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.charsUsedStatusBarPanel,
																						 this.charsRemainingStatusBarPanel,
																						 this.AbbreviationstatusBarPanel});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(728, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 100;
			this.statusBar.Text = "statusBar1";
			this.statusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar_DrawItem);
			// 
			// charsUsedStatusBarPanel
			// 
			this.charsUsedStatusBarPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			// 
			// charsRemainingStatusBarPanel
			// 
			this.charsRemainingStatusBarPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.charsRemainingStatusBarPanel.Text = "charsRemainingStatusBarPanel";
			// 
			// AbbreviationstatusBarPanel
			// 
			this.AbbreviationstatusBarPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.AbbreviationstatusBarPanel.Text = "AbbreviationstatusBarPanel";
			this.AbbreviationstatusBarPanel.Width = 150;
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
			this.bottomSandBarDock.Location = new System.Drawing.Point(0, 555);
			this.bottomSandBarDock.Manager = this.sandBarManager1;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			this.bottomSandBarDock.Size = new System.Drawing.Size(728, 0);
			this.bottomSandBarDock.TabIndex = 100;
			this.bottomSandBarDock.TabStop = false;
			// 
			// leftSandBarDock
			// 
			this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftSandBarDock.Location = new System.Drawing.Point(0, 80);
			this.leftSandBarDock.Manager = this.sandBarManager1;
			this.leftSandBarDock.Name = "leftSandBarDock";
			this.leftSandBarDock.Size = new System.Drawing.Size(0, 475);
			this.leftSandBarDock.TabIndex = 100;
			this.leftSandBarDock.TabStop = false;
			// 
			// rightSandBarDock
			// 
			this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightSandBarDock.Location = new System.Drawing.Point(728, 80);
			this.rightSandBarDock.Manager = this.sandBarManager1;
			this.rightSandBarDock.Name = "rightSandBarDock";
			this.rightSandBarDock.Size = new System.Drawing.Size(0, 475);
			this.rightSandBarDock.TabIndex = 100;
			this.rightSandBarDock.TabStop = false;
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add(this.menuBar1);
			this.topSandBarDock.Controls.Add(this.toolBar);
			this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
			this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
			this.topSandBarDock.Manager = this.sandBarManager1;
			this.topSandBarDock.Name = "topSandBarDock";
			this.topSandBarDock.Size = new System.Drawing.Size(728, 80);
			this.topSandBarDock.TabIndex = 100;
			this.topSandBarDock.TabStop = false;
			// 
			// menuBar1
			// 
			this.menuBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.fileMenuItem,
																				this.editMenuItem,
																				this.viewMenuItem,
																				this.toolsMenuItem,
																				this.helpMenuItem});
			this.menuBar1.Guid = new System.Guid("214aed89-dc73-4829-81af-627df882f572");
			this.menuBar1.Location = new System.Drawing.Point(2, 0);
			this.menuBar1.Name = "menuBar1";
			this.menuBar1.Size = new System.Drawing.Size(726, 24);
			this.menuBar1.TabIndex = 100;
			this.menuBar1.TabStop = false;
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.sendMenuItem,
																					 this.saveMenuItem,
																					 this.saveAsMessageTemplateMenuItem,
																					 this.printPreviewMenuItem,
																					 this.printMenuItem,
																					 this.closeMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// sendMenuItem
			// 
			this.sendMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("sendMenuItem.Icon")));
			this.sendMenuItem.Text = "S&end";
			this.sendMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.sendMenuItem_Click);
			// 
			// saveMenuItem
			// 
			this.saveMenuItem.BeginGroup = true;
			this.saveMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("saveMenuItem.Icon")));
			this.saveMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.saveMenuItem.Text = "&Save";
			this.saveMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.saveMenuItem_Click);
			// 
			// saveAsMessageTemplateMenuItem
			// 
			this.saveAsMessageTemplateMenuItem.Text = "Save As Message &Template...";
			this.saveAsMessageTemplateMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.saveAsMessageTemplateMenuItem_Click);
			// 
			// printPreviewMenuItem
			// 
			this.printPreviewMenuItem.BeginGroup = true;
			this.printPreviewMenuItem.Enabled = false;
			this.printPreviewMenuItem.Text = "Print Pre&view...";
			// 
			// printMenuItem
			// 
			this.printMenuItem.Enabled = false;
			this.printMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.printMenuItem.Text = "&Print...";
			// 
			// closeMenuItem
			// 
			this.closeMenuItem.BeginGroup = true;
			this.closeMenuItem.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.closeMenuItem.Text = "&Close";
			this.closeMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.closeMenuItem_Click);
			// 
			// editMenuItem
			// 
			this.editMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.undoMenuItem,
																					 this.cutMenuItem,
																					 this.copyMenuItem,
																					 this.pasteMenuItem,
																					 this.selectAllMenuItem});
			this.editMenuItem.Text = "&Edit";
			// 
			// undoMenuItem
			// 
			this.undoMenuItem.Enabled = false;
			this.undoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.undoMenuItem.Text = "&Undo";
			this.undoMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.undoMenuItem_Click);
			// 
			// cutMenuItem
			// 
			this.cutMenuItem.BeginGroup = true;
			this.cutMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("cutMenuItem.Icon")));
			this.cutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.cutMenuItem.Text = "Cu&t";
			this.cutMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.cutMenuItem_Click);
			// 
			// copyMenuItem
			// 
			this.copyMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("copyMenuItem.Icon")));
			this.copyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.copyMenuItem.Text = "&Copy";
			this.copyMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.copyMenuItem_Click);
			// 
			// pasteMenuItem
			// 
			this.pasteMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("pasteMenuItem.Icon")));
			this.pasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.pasteMenuItem.Text = "&Paste";
			this.pasteMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.pasteMenuItem_Click);
			// 
			// selectAllMenuItem
			// 
			this.selectAllMenuItem.BeginGroup = true;
			this.selectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.selectAllMenuItem.Text = "Select A&ll";
			this.selectAllMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.selectAllMenuItem_Click);
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.toolBarMenuItem,
																					 this.statusBarMenuItem});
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
			// toolsMenuItem
			// 
			this.toolsMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					  this.insertMergeFieldMenuItem,
																					  this.useMessageTemplateMenuItem,
																					  this.mnuTranslate,
																					  this.mnuInsertWAPURL1});
			this.toolsMenuItem.Text = "&Tools";
			// 
			// insertMergeFieldMenuItem
			// 
			this.insertMergeFieldMenuItem.Icon = ((System.Drawing.Icon)(resources.GetObject("insertMergeFieldMenuItem.Icon")));
			this.insertMergeFieldMenuItem.Text = "Insert &Merge Field...";
			this.insertMergeFieldMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.insertMergeFieldMenuItem_Click);
			// 
			// useMessageTemplateMenuItem
			// 
			this.useMessageTemplateMenuItem.BeginGroup = true;
			this.useMessageTemplateMenuItem.Text = "Use Message &Template...";
			this.useMessageTemplateMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.useMessageTemplateMenuItem_Click);
			// 
			// mnuTranslate
			// 
			this.mnuTranslate.BeginGroup = true;
			this.mnuTranslate.Text = "Translate";
			this.mnuTranslate.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuTranslate_Click);
			// 
			// mnuInsertWAPURL1
			// 
			this.mnuInsertWAPURL1.Text = "Insert My WAP URL";
			this.mnuInsertWAPURL1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuInsertWAPURL1_Activate);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.contentsMenuItem,
																					 this.searchForHelpOnMenuItem,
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
			// aboutMenuItem
			// 
			this.aboutMenuItem.BeginGroup = true;
			this.aboutMenuItem.Text = "&About e-txt...";
			this.aboutMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.aboutMenuItem_Click);
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			   this.sendToolBarButton,
																			   this.saveToolBarButton,
																			   this.printToolBarButton,
																			   this.cutToolBarButton,
																			   this.copyToolBarButton,
																			   this.pasteToolBarButton,
																			   this.insertMergeFieldToolBarButton,
																			   this.btnTemplate,
																			   this.translateButton,
																			   this.deliveryToolbarButton,
																			   this.helpToolBarButton});
			this.toolBar.DockLine = 1;
			this.toolBar.Guid = new System.Guid("a1ff87e6-44b4-4e0c-9ccc-4c46cb221b52");
			this.toolBar.ImageList = this.toolBarImageListNew;
			this.toolBar.Location = new System.Drawing.Point(2, 24);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(726, 56);
			this.toolBar.Stretch = true;
			this.toolBar.TabIndex = 100;
			this.toolBar.Tearable = false;
			this.toolBar.TextAlign = TD.SandBar.ToolBarTextAlign.Right;
			this.toolBar.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// sendToolBarButton
			// 
			this.sendToolBarButton.ImageIndex = 0;
			this.sendToolBarButton.Text = "Send";
			this.sendToolBarButton.ToolTipText = "Send";
			// 
			// saveToolBarButton
			// 
			this.saveToolBarButton.BeginGroup = true;
			this.saveToolBarButton.ImageIndex = 14;
			this.saveToolBarButton.Text = "Save";
			this.saveToolBarButton.ToolTipText = "Save";
			// 
			// printToolBarButton
			// 
			this.printToolBarButton.Enabled = false;
			this.printToolBarButton.ImageIndex = 2;
			this.printToolBarButton.ToolTipText = "Print";
			this.printToolBarButton.Visible = false;
			// 
			// cutToolBarButton
			// 
			this.cutToolBarButton.BeginGroup = true;
			this.cutToolBarButton.ImageIndex = 10;
			this.cutToolBarButton.Text = "Cut";
			this.cutToolBarButton.ToolTipText = "Cut";
			// 
			// copyToolBarButton
			// 
			this.copyToolBarButton.ImageIndex = 9;
			this.copyToolBarButton.Text = "Copy";
			this.copyToolBarButton.ToolTipText = "Copy";
			// 
			// pasteToolBarButton
			// 
			this.pasteToolBarButton.ImageIndex = 13;
			this.pasteToolBarButton.Text = "Paste";
			this.pasteToolBarButton.ToolTipText = "Paste";
			// 
			// insertMergeFieldToolBarButton
			// 
			this.insertMergeFieldToolBarButton.BeginGroup = true;
			this.insertMergeFieldToolBarButton.ImageIndex = 12;
			this.insertMergeFieldToolBarButton.Text = "Merge";
			this.insertMergeFieldToolBarButton.ToolTipText = "Insert Merge Field";
			// 
			// btnTemplate
			// 
			this.btnTemplate.BeginGroup = true;
			this.btnTemplate.ImageIndex = 18;
			this.btnTemplate.Text = "Template";
			// 
			// translateButton
			// 
			this.translateButton.BeginGroup = true;
			this.translateButton.ImageIndex = 17;
			this.translateButton.Text = "Translate";
			this.translateButton.ToolTipText = "Translate Text";
			// 
			// deliveryToolbarButton
			// 
			this.deliveryToolbarButton.BeginGroup = true;
			this.deliveryToolbarButton.ImageIndex = 15;
			this.deliveryToolbarButton.Text = "Delivery";
			this.deliveryToolbarButton.ToolTipText = "Schedule Message Delivery";
			// 
			// helpToolBarButton
			// 
			this.helpToolBarButton.BeginGroup = true;
			this.helpToolBarButton.ImageIndex = 11;
			this.helpToolBarButton.Text = "Help";
			this.helpToolBarButton.ToolTipText = "SMS Press Help";
			// 
			// toolBarImageListNew
			// 
			this.toolBarImageListNew.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.toolBarImageListNew.ImageSize = new System.Drawing.Size(32, 32);
			this.toolBarImageListNew.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageListNew.ImageStream")));
			this.toolBarImageListNew.TransparentColor = System.Drawing.Color.Transparent;
			this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageList.ImageStream")));
			this.toolBarImageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ctrlValidityPeriod1);
			this.panel1.Controls.Add(this.lblUrl);
			this.panel1.Controls.Add(this.cbSendMail);
			this.panel1.Controls.Add(this.toListBox);
			this.panel1.Controls.Add(this.btnEscape);
			this.panel1.Controls.Add(this.cmbSenderOption);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.fromButton);
			this.panel1.Controls.Add(this.fromcomboBox);
			this.panel1.Controls.Add(this.rbFlashMessage);
			this.panel1.Controls.Add(this.rbTextMessage);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.deliverTextBox);
			this.panel1.Controls.Add(this.deliverButton);
			this.panel1.Controls.Add(this.toTextBox);
			this.panel1.Controls.Add(this.toButton);
			this.panel1.Controls.Add(this.lblFromMessage);
			this.panel1.Controls.Add(this.cmbCountry);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.cbSignature);
			this.panel1.Controls.Add(this.lblLegend);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 80);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(728, 152);
			this.panel1.TabIndex = 0;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// ctrlValidityPeriod1
			// 
			this.ctrlValidityPeriod1.Location = new System.Drawing.Point(411, 121);
			this.ctrlValidityPeriod1.Name = "ctrlValidityPeriod1";
			this.ctrlValidityPeriod1.Size = new System.Drawing.Size(204, 28);
			this.ctrlValidityPeriod1.TabIndex = 20;
			this.ctrlValidityPeriod1.ValidityPeriod = 0;
			// 
			// lblUrl
			// 
			this.lblUrl.AutoSize = true;
			this.lblUrl.BackColor = System.Drawing.SystemColors.Info;
			this.lblUrl.Location = new System.Drawing.Point(2, 145);
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Size = new System.Drawing.Size(243, 16);
			this.lblUrl.TabIndex = 19;
			this.lblUrl.Text = "Enter URL from where message will be fetched:";
			// 
			// cbSendMail
			// 
			this.cbSendMail.Location = new System.Drawing.Point(563, 34);
			this.cbSendMail.Name = "cbSendMail";
			this.cbSendMail.Size = new System.Drawing.Size(81, 18);
			this.cbSendMail.TabIndex = 18;
			this.cbSendMail.Text = "Send Email";
			// 
			// SendMessageForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(728, 577);
			this.Controls.Add(this.contentTextBox);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.Controls.Add(this.topSandBarDock);
			this.Controls.Add(this.statusBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SendMessageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SMS Message";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EditMessageForm_Closing);
			this.Load += new System.EventHandler(this.editMessageForm_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.charsUsedStatusBarPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.charsRemainingStatusBarPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AbbreviationstatusBarPanel)).EndInit();
			this.topSandBarDock.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns true at the first ContactRecipient it finds, or at the first
		/// DistributionRecipient whose recipientList has at least one member. It matches on the
		/// runtime type name, so subclasses with other names are not counted. An empty list, or a
		/// list of empty groups, gives false.
		/// </summary>
		private bool ContactsPresent()
		{
			bool res = false;
			int nrec = recipientsList.Count;
			for(int i=0;i<nrec;i++)
			{
				Recipient rec = (Recipient)recipientsList[i];
				if((rec.GetType()).Name == "ContactRecipient")
				{
					res = true;
					break;
				}
				else if((rec.GetType()).Name == "DistributionRecipient")
				{
					DistributionRecipient d = (DistributionRecipient)recipientsList[i];
					if(d.recipientList.Count>0)
					{
						res = true;
						break;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// True when the list already holds recipients or the text has any non-blank entry. For
		/// example, a To box holding only spaces and an empty list gives false.
		/// </summary>
		private bool IsToPresent()
		{
			return (recipientsList.Count > 0 || toTextBox.Text.Trim().Length>0);
		}

		/// <summary>
		/// The send pipeline runs in this order: resolve the text, check that recipients exist,
		/// check the bulk limit, report invalid entries, correct numbers, confirm multi-part, set
		/// the originator, rebuild the list, check for contacts, validate the content, fill the
		/// document, and file it in the Outbox. An exception from the originator or content checks
		/// ends the send with an error dialog.
		/// </summary>
		private void OnSend() 
		{
			MessageMTDocument doc = null;

			// The typed entries are resolved against the selected country before any check runs,
			// so the table and the text reflect what the user typed last.
			string country_code = ((DataRowView)cmbCountry.SelectedItem)["country_code"].ToString().Trim();      
			toTextBox.Text = toContacts.LoadContacts(toTextBox.Text,country_code);

			if((messageDoc.GetType()).Name == "MessageMTDocument")
			{
				doc = (MessageMTDocument)messageDoc;
			}
			else
				return;

			bool multipartMsg=false;

			try
			{
                if(!IsToPresent())
				{
					App.Instance.UserError(this, "You must specify atleast 1 contact recipients for the message.");
					return;
				}


                // The number of entries counts every semicolon-separated piece, including empty
                // ones. For example, "Ann;Bob;" counts as 3. If BulkRecipientsSelected returns
                // true, the send stops here.
                int smslimit = 1000;
                string stUserEntries =toTextBox.Text;
                string[] arUserEntries=stUserEntries.Split(';');
                //if user has choosen bulk distribution group
                if(Common.BulkRecipientsSelected(smslimit, arUserEntries.Length, 0)) return;

                string errormsg="";
                // Reports every table row marked invalid in one message and stops before the
                // document is touched.
                if(IfInvalidEntries(ref errormsg))
                {
                    App.Instance.UserError(this, errormsg);
                    return;
                }

                
				//shared MO Check - numbercorrection conversion has to be done before validation
				NumberCorrection();		
		
				// Runs only when the preference forbids long messages. If CalcNumSegments, given
				// 152 and SmsMaxLength, returns more than 1, the user must accept the cost. A yes
				// sets multipartMsg so that Content.Validate accepts the length.
				if(!App.Pref.Allow_Message_Greater_160_Charecter)
				{
					int MaxLength=App.Instance.CalcNumSegments(contentTextBox.Text, 152, (Int16)App.Instance.SmsMaxLength);
					if(MaxLength >1)
					{							
						StringBuilder res =new StringBuilder();
						res.Append("This message will be sent as "+MaxLength.ToString()+" multi-part messages. Your account will be charged with "+MaxLength+" message credits. Are you sure you want to send multipart message?");
						if(App.Instance.UserYesNo(this,res.ToString())==DialogResult.No)
							return;						
						else
							multipartMsg=true;
					}
				}
				// GetOriginator validates before it builds the originator, so a bad sender ID
				// throws here and is caught by the general handler below.
				doc.Originator = GetOriginator();
				// The raw text is captured before the list is rebuilt, and a copy of it becomes
				// the recipients display text.
				string localTo = toTextBox.Text.Trim();
				
                // Passing true creates "Manual" contacts for valid numbers that are not in the
                // address book, so they appear in the list that ContactsPresent checks.
                UpdateRecipientsListFromToDtbl(true);

				if(!ContactsPresent())
				{
					App.Instance.UserInfo(this, "Atleast 1 contact should be specified.\n" +
						"The selected group(s) do not contain any contacts." );
					return;
				}

				// Throws ContentInvalidException for text it rejects. The handler below then sets
				// the highlight flag.
				Content.Validate(contentTextBox, multipartMsg);
                

                 
				Folder outbox = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Outbox);

				// Every message is stored with the fixed type "Text.GSM0338", whatever characters
				// it contains.
				doc.SmsType = new SmsType("Text.GSM0338");
					
				if(rbFlashMessage.Checked==true)
					doc.SmsClass = new SmsClass((byte)SmsClass.ClassType.Display);
				else
					doc.SmsClass = new SmsClass((byte)SmsClass.ClassType.Mobile);
				
				// Merge fields are converted from the box's display form to the storage form
				// before they are stored.
				string dbData = MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToStorageRepresentation(contentTextBox);
				doc.Content = new Content(dbData);
				doc.Recipients = recipientsList;
				doc.Status = MessageMTStatus.StatusType.SendPending;
				doc.Sent = new SmsDateTime(System.DateTime.Now);
				doc.SenderOption = Sender_Option;
				doc.SaveRecipients = true;

				// The display text is capped at 200 characters. A 250-character To string is
				// stored as its first 200 characters.
				if (localTo.Length > 200)
					doc.New_RecipientsDisplayText = localTo.Substring(0, 200);
				else
					doc.New_RecipientsDisplayText = localTo;
		
				GetContactGroupIDs();

				// Assign the info for the valid period and email option
				doc.ValidityPeriod = ctrlValidityPeriod1.ValidityPeriod;
				doc.SendEmail = CommonMessageFunc.GetSendEmailOption(cbSendMail);


				// A new document is added to the Outbox. A document that already has a folder,
				// such as a reopened draft, is moved there instead.
				if(doc.Folder == null)
				{
					FolderManager.Instance.AddDocumentToFolder(outbox, doc);
				}
				else
				{
					FolderManager.Instance.MoveDocumentToFolder(doc.Folder, outbox, doc);
				}				                            	
                				
				// A non-empty MessageSaveSuccess is shown, cleared and followed by a close, and
				// the main form's OnSend is not called. Modified is cleared first so that Close
				// does not bring up the save prompt.
				if(App.Instance.MessageSaveSuccess.Length>0)
				{					
					Modified=false;
					App.Instance.UserError(this,App.Instance.MessageSaveSuccess);
					App.Instance.MessageSaveSuccess="";
					Close();
					return;
				}	
				else
				{
					Modified = false;
					msg_send=true;
					// On the normal path the form closes first, and then the main form is told to
					// send.
					Close();
					App.Instance.SmsPressForm.OnSend(false);
					messageDoc = doc;
				}
				
			}
			catch(ContentInvalidException ex)
			{
				App.Instance.UserError(this, ex.Message);
				illegalCharactersHighlighted = true;
			
				Select(); // set focus to another control to stop flickering
			}			
			catch(Exception ex)
			{
				App.Instance.UserError(this, ex.Message);
			}	
		}

		/// <summary>
		/// Chooses the originator from Sender_Option. An empty value or MOBILE uses the From combo.
		/// Any value starting with POOLED (including POOLEDREB…) uses SharedUserName. SHA and DED
		/// use row 0 of MOTable. REB… uses the first MOTable row whose etxtdescription contains the
		/// code. When nothing matches, such as a REB code with no matching row, it returns null.
		/// </summary>
		private Originator GetOriginator()
		{
			Originator actualOriginator = null;
			if(Sender_Option == "" ||  Sender_Option == "MOBILE")
			{
				Originator.Validate(fromcomboBox.Text);
				actualOriginator = new Originator(fromcomboBox.Text);
			}
			else
			{
				if(Sender_Option.StartsWith("POOLED"))
				{
					Originator.Validate(SharedUserName);
					actualOriginator = new Originator(SharedUserName);
				}

				if(Sender_Option == "SHA" || Sender_Option == "DED")
				{
					// SHA and DED need MOTable to have at least one row.
					Originator.Validate(MOTable.Rows[0]["monumber"].ToString());
					actualOriginator = new Originator(MOTable.Rows[0]["monumber"].ToString());
				}

				if(Sender_Option.StartsWith("REB"))
				{
					// For example, Sender_Option "REB2" matches the first row whose
					// etxtdescription contains "REB2".
					DataRow[] dr = MOTable.Select("etxtdescription like '%" + Sender_Option + "%'");
					if(dr.Length > 0)
					{
						Originator.Validate(dr[0]["monumber"].ToString());
						actualOriginator = new Originator(dr[0]["monumber"].ToString());
					}
				}
			}

			return actualOriginator;
		}

		/// <summary>
		/// The draft pipeline checks the bulk limit before it resolves the text, which is the
		/// reverse of OnSend. It then reports invalid entries, rebuilds the list, validates, and
		/// fills the document. In the three edit purposes the document is returned to the caller;
		/// otherwise it is filed in Drafts.
		/// </summary>
		private void OnSave() 
		{
			//shared MO Check
			string errormsg="";
			string country_code = ((DataRowView)cmbCountry.SelectedItem)["country_code"].ToString().Trim();

            int smslimit = 1000;
            string stUserEntries =toTextBox.Text;
            string[] arUserEntries=stUserEntries.Split(';');
            //if user has choosen bulk distribution group
            if(Common.BulkRecipientsSelected(smslimit, arUserEntries.Length, 0)) return;
            

			toTextBox.Text = toContacts.LoadContacts(toTextBox.Text,country_code);
			if(IfInvalidEntries(ref errormsg))
			{
				App.Instance.UserError(this, errormsg);
				return;
			}

			MessageMTDocument doc = null;
			
			// As in OnSend, a document whose type is not MessageMTDocument makes the save a silent
			// no-op.
			if((messageDoc.GetType()).Name == "MessageMTDocument")
			{
				doc = (MessageMTDocument)messageDoc;
			}
			else
				return;

			Folder drafts = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Drafts);	
			

			// Numbers are rewritten to international form only when the save comes from the close
			// prompt. A save from the toolbar or menu keeps them as typed.
			if(formclosing)
				NumberCorrection();

		    // Manual contacts are also created for drafts, so unknown valid numbers become
		    // ContactRecipient entries in the list.
		    UpdateRecipientsListFromToDtbl(true);
			try
			{
				// Passing true lets a draft of any length pass the length check. Any failure is
				// shown in a plain MessageBox and the save stops.
				Content.Validate(contentTextBox,true);
				if(Sender_Option == "" ||  Sender_Option == "MOBILE")
					Originator.Validate(fromcomboBox.Text);
				else
				{
					if(Sender_Option.StartsWith("POOLED"))
						Originator.Validate(SharedUserName);

					if(Sender_Option == "SHA" || Sender_Option == "DED")
						Originator.Validate(MOTable.Rows[0]["monumber"].ToString());
				}										
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
              return;
			}
			
			doc.Originator = GetOriginator();	

			doc.SmsType = new SmsType("Text.GSM0338");
					
			if(rbFlashMessage.Checked==true)
				doc.SmsClass = new SmsClass((byte)SmsClass.ClassType.Display);
			else
				doc.SmsClass = new SmsClass((byte)SmsClass.ClassType.Mobile);
				
			string dbData = MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToStorageRepresentation(contentTextBox);
			doc.Content = new Content(dbData);
			doc.Recipients = recipientsList;
			doc.Status = MessageMTStatus.StatusType.Draft;
			doc.SenderOption = Sender_Option;
			doc.SaveRecipients = true;
			// Uses the same 200-character cap on the display text as OnSend, here applied to the
			// resolved text.
			doc.New_RecipientsDisplayText = toTextBox.Text.Substring(0,toTextBox.Text.Length>200?200:toTextBox.Text.Length);
			GetContactGroupIDs();

			// Assign the info for the valid period and email option
			doc.ValidityPeriod = ctrlValidityPeriod1.ValidityPeriod;
			doc.SendEmail = CommonMessageFunc.GetSendEmailOption(cbSendMail);

			// The three edit purposes never reach the folder code. Each requires non-blank
			// content, puts the document in MessageDoc, sets DialogResult.OK and closes.
			switch(msgpurpose)
			{
				// Autoresponder
				case SendMessagePurpose.EditAutoResponse:
					
					// Validation for empty message.
					if(doc.Content.Text.Trim()=="")
					{
						App.Instance.UserInfo(this, "Content cannot be empty.");
						return;
					}
					  
					MessageDoc = doc;	
					DialogResult = DialogResult.OK;
					Close();

					return;


				// URL-autoresponder.
				case SendMessagePurpose.EditUrlAutoResponse:

					// Validation for empty message.
					if(doc.Content.Text.Trim()=="")
					{
						App.Instance.UserInfo(this, "Content cannot be empty.");
						return;
					}

					//  Content string must start with the URL

					if(doc.Content.Text.StartsWith("http://") == false)
					{
						App.Instance.UserInfo(this, "Invalid Url. Url should start with http://");
						return;
					}
					  
					MessageDoc = doc;	
					DialogResult = DialogResult.OK;
					Close();
					
					return;

				

				// URL-response
				case SendMessagePurpose.EditUrlResponse:

					// Validation for empty message.
					if(doc.Content.Text.Trim()=="")
					{
						App.Instance.UserInfo(this, "Content cannot be empty.");
						return;
					}
					
					MessageDoc = doc;	                  
					DialogResult = DialogResult.OK;
					Close();
					return;

			}

			// A document without a folder is added to Drafts. One that already has a folder is
			// saved where it is.
			if(messageDoc.Folder == null)
			{
				FolderManager.Instance.AddDocumentToFolder(drafts, messageDoc);
			}
			else
			{
				doc.Save();
			}
			// Uses the same MessageSaveSuccess handling as OnSend. Otherwise the form stays open
			// after confirming the save.
			if(App.Instance.MessageSaveSuccess.Length>0)
			{					
				Modified=false;
				App.Instance.UserError(this,App.Instance.MessageSaveSuccess);
				App.Instance.MessageSaveSuccess="";
				Close();
				return;
			}
			else
			{
				Modified=false;
				messageDoc = doc;
				App.Instance.UserInfo(this, "Message saved successfully to Drafts folder.");
			}
		}

		/// <summary>
		/// The list is first synced from the table without creating manual contacts and is handed
		/// to the finder dialog. On OK, the list is rebuilt from the dialog's items: groups are
		/// re-created by ID, and duplicates are dropped with Contains. Cancel leaves the list as it
		/// was just rebuilt from the table.
		/// </summary>
		private void OnEditRecipients()
		{
			frmFindControl ctrlFind = new frmFindControl("addto");
			this.UpdateRecipientsListFromToDtbl(false);
			ctrlFind.RecipientsList = recipientsList;
			DialogResult dr = ctrlFind.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
				recipientsList.Clear();                
				toTextBox.Text="";
				if(ctrlFind.MessageRecipientsListView.Items.Count>0)
				{
					ArrayList items = new ArrayList();
					items.AddRange(ctrlFind.MessageRecipientsListView.Items);
					foreach(RecipientListViewItem r in items)
					{
						if(r.Recipient.GetRecipientType()==Recipient.RecipientType.Distribution)
						{
							DistributionRecipient d = new DistributionRecipient(r.Recipient.ID,false);
							if(!recipientsList.Contains(d))
								recipientsList.Add(d);
						}
						else
						{
							Recipient c = r.Recipient;
							if(!recipientsList.Contains(c))
								recipientsList.Add(c);
					   }
					}
				}
				OnUpdateRecipients();				
			}
		}

		/// <summary>
		/// Pushes recipientsList into the table and regenerates the recipient text from it. This is
		/// how code outside the form refreshes the display after changing the list.
		/// </summary>
		public void OnUpdateRecipients()
		{
            UpdateToDtblFromRecipientsList();
            toTextBox.Text = toContacts.GetContactString();
		}

		/// <summary>
		/// Inserts the chosen merge field into the body at the caret. Cancelling the dialog changes
		/// nothing.
		/// </summary>
		private void OnInsertMergeField() 
		{
			SelectMergeFieldDialog dialog = new SelectMergeFieldDialog();
			DialogResult dialogResult = dialog.ShowDialog(this);
			if (dialogResult == DialogResult.OK) 
			{
				MergeField mergeField = dialog.SelectedMergeField;
				MergeFieldManager.Instance.InsertMergeFieldIntoRichTextBox(contentTextBox, mergeField);
			}				
		}

		/// <summary>
		/// Characters are counted with MergeFieldManager's merge-field width rather than
		/// Text.Length. If SmsMaxLength were 160, a width of 150 would show 10 remaining. A width
		/// of 170 would show the segment count when multi-part is allowed, and the warning when it
		/// is not.
		/// </summary>
		private void OnContentTextChanged() 
		{
			Modified = true;

			int mergeFieldWidth = MergeFieldManager.Instance.GetMergeFieldWidth(contentTextBox.Text);
			int charsRemaining = App.Instance.SmsMaxLength - mergeFieldWidth;

			StringBuilder charsUsedText = new StringBuilder();
			charsUsedText.Append("Characters Used: ");
			charsUsedText.Append(mergeFieldWidth.ToString());

			StringBuilder charsRemainingText = new StringBuilder();

			if(charsRemaining >= 0)
			{
				charsRemainingText.Append("Characters Remaining: ");
				charsRemainingText.Append(charsRemaining.ToString());
			}
			else
			{
				if (AllowMultiPart)
				{
					charsRemainingText.Append("Message Count : " + App.Instance.CalcNumSegments(contentTextBox.Text, 152, (Int16)App.Instance.SmsMaxLength));
				}
				else
				{
					charsRemainingText.Append("WARNING: character count cannot exceed ");
					charsRemainingText.Append(App.Instance.SmsMaxLength.ToString());
				}
			}
			
			charsUsedStatusBarPanel.Text = charsUsedText.ToString();
			charsRemainingStatusBarPanel.Text = charsRemainingText.ToString();

			// Any edit after an invalid-content error removes the highlighting once.
			if(illegalCharactersHighlighted)
			{
				Content.HighlightIllegalCharacters(contentTextBox, false);
				illegalCharactersHighlighted = false;
			}
		}

		private void OnFromTextChanged()
		{
			Modified = true;
		}

		private void OnToTextChanged()
		{
			Modified = true;
		}

		/// <summary>
		/// Works only on the body, and only when the body has focus.
		/// </summary>
		private void OnSelectAll() 
		{
			if(contentTextBox.Focused)
				contentTextBox.SelectAll();
		}

		/// <summary>
		/// Keeps the View menu check mark in step with whether the toolbar is visible. The
		/// status-bar version below does the same for the status bar.
		/// </summary>
		private void OnShowToolBar(bool visible) 
		{
			if(visible)
				toolBar.Show();
			else
				toolBar.Hide();
			
			toolBarMenuItem.Checked = visible;
		}

		private void OnShowStatusBar(bool visible) 
		{
			if(visible)
				statusBar.Show();
			else
				statusBar.Hide();

			statusBarMenuItem.Checked = visible;
		}

		private void OnHelp() 
		{
			Help.ShowHelp(this, App.Instance.HelpFilePath, HelpNavigator.TableOfContents);
		}

		public void OnSearchForHelpOn()
		{
			Help.ShowHelp(this, App.Instance.HelpFilePath, HelpNavigator.Find, "");
		}

		private void OnAbout() 
		{
			Form aboutDialog = new AboutDialog();
			aboutDialog.ShowDialog(this);
		}

		/// <summary>
		/// The undo buffer is cleared right after undoing, so only one level of undo is ever
		/// available.
		/// </summary>
		private void OnUndo() 
		{
			if(contentTextBox.CanUndo)
			{
				contentTextBox.Undo();
				contentTextBox.ClearUndo();
			}
		}

		/// <summary>
		/// Any focus other than the To box sends the action to the body. Copy below follows the
		/// same rule.
		/// </summary>
		private void OnCut() 
		{
			if(toTextBox.Focused)
				toTextBox.Cut();
			else
				contentTextBox.Cut();
		}

		private void OnCopy() 
		{
			if(toTextBox.Focused)
				toTextBox.Copy();
			else
				contentTextBox.Copy();
		}

		/// <summary>
		/// The To box pastes without any check. For the body, the clipboard text is first validated
		/// in a throwaway RichTextBox using the multi-part preference, and text that fails
		/// validation is refused with an error.
		/// </summary>
		private void OnPaste() 
		{
			IDataObject data = Clipboard.GetDataObject();
			if(data.GetDataPresent(DataFormats.Text))
			{
				if(toTextBox.Focused)
					toTextBox.Paste();
				else
				{
					string clipboard = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
				
					try
					{
						RichTextBox richTextBox = new RichTextBox();
						richTextBox.Text = clipboard;

						Content.Validate(richTextBox, App.Pref.Allow_Message_Greater_160_Charecter);
						contentTextBox.Paste();
					}
					catch (ContentInvalidException)
					{
						App.Instance.UserError(null, "Message text contains invalid GSM characters.");
					}
				}
			}
		}

		private void OnEditMenuItemPopup() 
		{
		}

		/// <summary>
		/// Validates the From combo text whatever sender option is selected, and asks the same
		/// multi-part question as OnSend. It then opens the template dialog in New mode with the
		/// body's display-form text.
		/// </summary>
		private void OnSaveAsMessageTemplate() 
		{
			bool multipartMsg=false;

			try
			{
				Originator.Validate(fromcomboBox.Text);
				if(!App.Pref.Allow_Message_Greater_160_Charecter)
				{					
					int MaxLength=App.Instance.CalcNumSegments(contentTextBox.Text, 152, (Int16)App.Instance.SmsMaxLength);
					if(MaxLength >1)
					{							
						StringBuilder res =new StringBuilder();
						res.Append("This message will be sent as "+MaxLength.ToString()+" multi-part messages. Your account will be charged with "+MaxLength+" message credits. Are you sure you want to send multipart message?");
						if(App.Instance.UserYesNo(this,res.ToString())==DialogResult.No)
							return;						
						else
							multipartMsg=true;
					}
				}
				
				Content.Validate(contentTextBox, multipartMsg);

				EditMessageMTTemplateDialog dialog = new EditMessageMTTemplateDialog();
				dialog.EditMode = EditMessageMTTemplateDialog.EditModeType.New;
				dialog.FromText = fromcomboBox.Text;
				dialog.ContentText = contentTextBox.Text;
				dialog.ShowDialog(this);				
			}
			catch(ContentInvalidException ex)
			{
				App.Instance.UserError(this, ex.Message);
				illegalCharactersHighlighted = true;
			
				Select(); // set focus to another control to stop flickering
			}			
			catch(Exception ex)
			{
				App.Instance.UserError(this, ex.Message);
			}			
		}

		/// <summary>
		/// The sender option is set before the From item because changing the option refills
		/// fromcomboBox. The template content is then converted to display form with the caret at
		/// the start.
		/// </summary>
		private void OnUseMessageTemplate() 
		{
			if(MessageMTTemplate.MessageTemplatesExist)
			{
				EditMessageMTTemplateDialog dialog = new EditMessageMTTemplateDialog();
				dialog.EditMode = EditMessageMTTemplateDialog.EditModeType.Use;
				dialog.FromText = "";
				dialog.ContentText = "";
				DialogResult result =  dialog.ShowDialog(this);
				if(result == DialogResult.OK)
				{		
					SelectSenderOption(dialog.Template.SenderOption);
					SelectFromItem(dialog.Template.Originator.Text);
					contentTextBox.Text = dialog.Template.Content.Text;					
					MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(contentTextBox);
					contentTextBox.SelectionStart = 0;
					contentTextBox.SelectionLength = 0;
					Modified = true;				
				}
			}
			else
			{
				App.Instance.UserError(this, "No message templates are defined at present.");
			}
		}

		/// <summary>
		/// Edits the document's DeliverAfter in place. Cancel keeps the old value; clearing the
		/// time in the dialog unsets DateTimeSet.
		/// </summary>
		private void OnDelivery()
		{
			MessageMTDocument doc = null;

			if((messageDoc.GetType()).Name == "MessageMTDocument")
			{
				doc = (MessageMTDocument)messageDoc;
			}
			else
				return;

			DeliverAfterDialog dialog = new DeliverAfterDialog();
			dialog.DeliverAfter = doc.DeliverAfter;
			DialogResult dialogResult = dialog.ShowDialog(this);
			if(dialogResult == DialogResult.OK)
			{
				if(dialog.DeliverAfter.DateTimeSet)
					doc.DeliverAfter.DateTime = dialog.DeliverAfter.DateTime;
				else
					doc.DeliverAfter.DateTimeSet = false;

				deliverTextBox.Text = doc.DeliverAfter.ToString();
			}
		}

		/// <summary>
		/// Sender option index 0 lists the ismobile=0 IDs and index 1 lists the ismobile=1 IDs; any
		/// other index leaves the combo empty. Choosing the first entry fires the From change
		/// handler, which saves it as the "from" setting.
		/// </summary>
		private void PopulateFromList()
		{						
			ObjFrom.PopulateFrom();

			this.fromcomboBox.Items.Clear();
			if((ObjFrom.FromTable==null) || (ObjFrom.FromTable.Rows.Count==0))
				return;

			switch(this.cmbSenderOption.SelectedIndex)
			{
				case 0:
					DataRow[] drV = ObjFrom.FromTable.Select("ismobile=0");
					if(drV.Length==0)
						return;

					for(int i=0;i<drV.Length;i++)
						this.fromcomboBox.Items.Add(drV[i]["smsfrom"].ToString());

					this.fromcomboBox.SelectedIndex=0;
					break;
				case 1:
					DataRow[] drM = ObjFrom.FromTable.Select("ismobile=1");
					if(drM.Length==0)
						return;
					for(int i=0;i<drM.Length;i++)
						this.fromcomboBox.Items.Add(drM[i]["smsfrom"].ToString());

					this.fromcomboBox.SelectedIndex=0;
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// The saved settings are read before any combo is filled, because binding and refilling
		/// the combos can fire their change handlers, which overwrite those same settings. The
		/// originator of the newest sent message is then preselected, and a new document's saved
		/// choices are applied after that.
		/// </summary>
		private void editMessageForm_Load(object sender, System.EventArgs e) 
		{
			this.btnEscape.Height=1;
			this.btnEscape.Width=1;
			this.btnEscape.Left=0;
			this.btnEscape.Top=0;
			TD.SandBar.Office2003Renderer r = new TD.SandBar.Office2003Renderer();
			sandBarManager1.SetActiveRenderer(r);
			
			r.BackgroundGradientColor1 = Color.FromArgb(181, 174, 198);
			r.BackgroundGradientColor2 = Color.FromArgb(222, 219, 231);

			r.ToolBarGradientColor1 = Color.FromArgb(181, 174, 198);
			r.ToolBarGradientColor2 = Color.FromArgb(222, 219, 231);

			r.ActionsButtonColor = Color.FromArgb(129, 5, 11);

			string selCountryCode="";
			string selSenderOption="";
			string selFrom="";

			if(ManageSettings.Instance.GetValue("SelCountryCode")!=null)
				selCountryCode=ManageSettings.Instance.GetValue("SelCountryCode").ToString();

			if(ManageSettings.Instance.GetValue("SenderOption")!=null)
				selSenderOption=ManageSettings.Instance.GetValue("SenderOption").ToString();

			if(ManageSettings.Instance.GetValue("from")!=null)
				selFrom=ManageSettings.Instance.GetValue("from").ToString();			

			
			PopulateCmbCountry();
			
			MessageMTDocument doc = null;			
			if(messageDoc != null && (messageDoc.GetType()).Name == "MessageMTDocument")
			{
				doc = (MessageMTDocument)messageDoc;
			}		

			this.AbbreviationstatusBarPanel.Text = "";

            // If the signature is appended automatically, the body starts as a newline followed by
            // the signature and the checkbox is hidden. Otherwise the checkbox is offered.
            Signature objSignature = new Signature();

            if (!objSignature.Append)
                this.cbSignature.Visible = true;
            else
            {
                this.cbSignature.Visible = false;
                this.contentTextBox.Text = ("\n"+objSignature.SignatureText);
            }

            objSignature = null;

			PopulateSenderOptions();
			PopulateFromList();

			System.Data.IDbConnection dbConnection;
			dbConnection = DatabaseManager.Instance.CreateDbConnection();			
			// Takes the originator of the row with the highest id as the default From item. A new
			// document later replaces it with the saved "from" setting.
			System.Data.IDataReader dataReader = DatabaseManager.Instance.ExecSQL("select top 1 * from t_message_mt order by id desc",dbConnection);
			try
			{
				if(dataReader.Read())
				{												
					this.SelectFromItem(dataReader.GetValue(dataReader.GetOrdinal("originator")).ToString());
				}
			}
			finally
			{
				dataReader.Close();
				dataReader.Dispose();
			}
			DatabaseManager.Instance.CloseDbConnection(dbConnection);		
	
			if(this.messageDoc==null)
			{
				doc = new MessageMTDocument();

                // A new document gets the saved country, sender option and From values, each
                // matched in its own list by IListHelper.FindIndex.
                if (cmbCountry.Items.Count > 0)
                    cmbCountry.SelectedIndex = IListHelper.FindIndex(cmbCountry.Items, "country_code", selCountryCode, 0);

                if (cmbSenderOption.Items.Count > 0)
                    cmbSenderOption.SelectedIndex = IListHelper.FindIndex(cmbSenderOption.Items, "ValueMember", selSenderOption, 0);
				
				if(this.fromcomboBox.Items.Count>0)
                    this.fromcomboBox.SelectedIndex=IListHelper.FindIndex(fromcomboBox.Items,selFrom,0);
			}
			else
			{	
								
				// A pending or failed message that is reopened is turned back into a Draft, with
				// its Sent time cleared and saved at once, so it is no longer waiting to be sent
				// while it is being edited.
				switch(doc.Status)
				{
					//Saving unsent message as draft so that it can be sent later
					case MessageMTStatus.StatusType.SendPending:
					case MessageMTStatus.StatusType.SendFailed:
						doc.Status = MessageMTStatus.StatusType.Draft;
						doc.Sent.DateTimeSet = false;
						doc.Save();
						break;
					case MessageMTStatus.StatusType.Draft:
						break;
				} 
				this.SelectSenderOption(doc.SenderOption);
				if(doc.Originator!=null)
				{
                    SelectFromItem(doc.Originator.Text); 
				}
				recipientsList = doc.Recipients;
				// Drafts load their groups' contacts so that ContactsPresent can see group
				// members.
				if(doc.Status == MessageMTStatus.StatusType.Draft)
				{
					recipientsList = LoadGroupRecipients(recipientsList);
				}
				OnUpdateRecipients();				
	
				if(doc.SmsClass != null)
				{
					if(doc.SmsClass.Value == (byte)SmsClass.ClassType.Display)
						rbFlashMessage.Checked=true;
					if(doc.SmsClass.Value == (byte)SmsClass.ClassType.Mobile)
						rbTextMessage.Checked=true;

				}
                
				contentTextBox.Text = doc.Content.Text;
				MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(contentTextBox);
				contentTextBox.SelectionStart = 0;
				contentTextBox.SelectionLength = 0;
			}

			// Load the validity period and the email send options
			ctrlValidityPeriod1.ValidityPeriod = doc.ValidityPeriod;
			deliverTextBox.Text = doc.DeliverAfter.ToString();
			CommonMessageFunc.SetSendEmailOption(cbSendMail,doc.SendEmail);
			if(App.Pref.Auto_Abbreviation)
			{
				if(Abbreviat==null)
					Abbreviat= new Abbreviation();
			}			
			// Clears the change flag that the setup steps above set.
			Modified = false;
			messageDoc = doc;
		}

		/// <summary>
		/// Loads each group's contacts inside the same list and returns that same list. Contact
		/// entries are left untouched.
		/// </summary>
		private ArrayList LoadGroupRecipients(ArrayList recipList)
		{
			for(int i=0;i<recipList.Count;i++)
			{
				Recipient r= (Recipient)recipList[i];
				if(r.GetRecipientType()==Recipient.RecipientType.Distribution)
				{
					((DistributionRecipient)r).LoadGroupContacts(false);
				}
			}
			return recipList;
		}

		private void sendMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSend();
		}

		private void saveMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSave();
		}

		private void toolBar_ButtonClick(object sender,System.Windows.Forms.ToolBarButtonClickEventArgs e) 
		{
		}



		/// <summary>
		/// After the recipient dialog, the text is resolved again so that markers and the legend
		/// reflect the new list.
		/// </summary>
		private void toButton_Click(object sender, System.EventArgs e)
		{
			OnEditRecipients();
			ToTextBox_Validate();			
		}

		private void insertMergeFieldMenuItem_Click(object sender, System.EventArgs e)
		{
			OnInsertMergeField(); 
		}

		/// <summary>
		/// The RichTextBox raises Protected when the user tries to edit protected text. Here that
		/// removes the whole merge field instead of changing part of it.
		/// </summary>
		private void contentTextBox_Protected(object sender, EventArgs e)
		{
			MergeFieldManager.Instance.DeleteMergeFieldFromRichTextBox(contentTextBox);
		}

		private void contentTextBox_TextChanged(object sender, EventArgs e)
		{
			OnContentTextChanged();
		}

		private void fromTextBox_TextChanged(object sender, EventArgs e)
		{
			OnFromTextChanged(); 
		}

		private void toTextBox_TextChanged(object sender, EventArgs e)
		{
			OnToTextChanged();
		}

		/// <summary>
		/// Only a Yes answer saves, through OnSave with formclosing set so that numbers are
		/// converted first.
		/// </summary>
		private void EditMessageForm_Closing(object sender, CancelEventArgs e)
		{
			if(Modified)
			{
				DialogResult dr = App.Instance.UserYesNoCancel(this, "Do you want to save changes?");
				if(dr == DialogResult.Cancel)
					e.Cancel = true;
				else if(dr == DialogResult.Yes)
				{
                    formclosing = true;
					OnSave();
					if(Modified && DialogResult != DialogResult.OK)
						e.Cancel = true;
				}
			}
		}

		private void closeMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void selectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSelectAll();
		}

		private void toolBarMenuItem_Click(object sender, System.EventArgs e)
		{
			OnShowToolBar(!toolBar.Visible);
		}

		private void statusBarMenuItem_Click(object sender, System.EventArgs e)
		{
			OnShowStatusBar(!statusBar.Visible);
		}

		private void contentsMenuItem_Click(object sender, System.EventArgs e)
		{
			OnHelp();
		}

		private void searchForHelpOnMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSearchForHelpOn();
		}
		
		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
		   	OnAbout();		
		}

		private void undoMenuItem_Click(object sender, System.EventArgs e)
		{
			OnUndo();
		}

		private void cutMenuItem_Click(object sender, System.EventArgs e)
		{
			OnCut();
		}

		private void copyMenuItem_Click(object sender, System.EventArgs e)
		{
			OnCopy();
		}

		private void pasteMenuItem_Click(object sender, System.EventArgs e)
		{
			OnPaste();
		}

		private void editMenuItem_Popup(object sender, System.EventArgs e)
		{
			OnEditMenuItemPopup();
		}

		private void saveAsMessageTemplateMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSaveAsMessageTemplate();      
		}
		
		private void useMessageTemplateMenuItem_Click(object sender, System.EventArgs e)
		{
			OnUseMessageTemplate();
		}
		
		private void deliverButton_Click(object sender, System.EventArgs e)
		{
			OnDelivery();		
		}

		/// <summary>
		/// Walks backward so that RemoveAt does not shift the items that have not been checked yet.
		/// </summary>
		private void RemoveManualToEntry()
		{
			for(int i=recipientsList.Count-1;i>=0;i--)
			{
				Recipient r = (Recipient)recipientsList[i];
				if(r.GetRecipientType()==Recipient.RecipientType.Contact)
				{
					ContactRecipient c = (ContactRecipient)recipientsList[i];
					if(c.CustomField5=="Manual")
					{
						recipientsList.RemoveAt(i);
					}
				}
			}

		}

		/// <summary>
		/// Typed characters other than the two compared key values trigger a single multi-part
		/// confirmation once the width reaches SmsMaxLength. A No swallows the key; a Yes sets
		/// AllowMultiPart, so there is no further prompt. For the compared keys, a width of 130 or
		/// more shows the abbreviation hint.
		/// </summary>
		private void contentTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar !=Convert.ToChar(Keys.Back))
			{				
				if(!AllowMultiPart  && MergeFieldManager.Instance.GetMergeFieldWidth(contentTextBox.Text) >= App.Instance.SmsMaxLength)
				{					
					if(App.Instance.UserYesNo(this,"This message will be sent as a multi-part message.Are you sure you want to send multipart message?")==DialogResult.No)
					{
						e.Handled=true;
						return;
					}
					else
						AllowMultiPart=true;
				}
				
			}
			else
			{
				if(MergeFieldManager.Instance.GetMergeFieldWidth(contentTextBox.Text) >= 130)
					AbbreviationstatusBarPanel.Text="Do translation to get more space to write.";
			}
		
		}

		/// <summary>
		/// Appends a newline and the signature, then disables the checkbox so that the signature
		/// cannot be appended a second time.
		/// </summary>
		private void cbSignature_CheckedChanged(object sender, System.EventArgs e)
		{
            Signature objSignature = new Signature();
            this.cbSignature.Enabled = false;
		    this.contentTextBox.Text = this.contentTextBox.Text+("\n"+objSignature.SignatureText);
            objSignature = null;
		}

		/// <summary>
		/// Tab and Enter are swallowed here because KeyDown handles them. The text that will exist
		/// after this key is built by hand, and the fragment after the last ';' before the caret is
		/// looked up. For example, "Ann;Bo" with the caret at 6 and 'b' typed gives "Ann;Bob", and
		/// Substring(4, 3) gives "Bob".
		/// </summary>
		private void toTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\t' || e.KeyChar == '\r') 
			{
				e.Handled = true;
				return;
			}

			this.toListBox.Items.Clear();

			Point pos;
			string str = this.toTextBox.Text.Insert(this.toTextBox.SelectionStart, (e.KeyChar).ToString());
			pos = this.toTextBox.GetPositionFromCharIndex(this.toTextBox.SelectionStart);
			// Places the suggestion list just below the caret's line inside the panel.
			this.toListBox.Left = pos.X + this.toTextBox.Left;
			this.toListBox.Top = pos.Y + this.toTextBox.Top + toTextBox.Height;

			int pos2 = str.LastIndexOf(";", this.toTextBox.SelectionStart);
			str = str.Substring(pos2 + 1, this.toTextBox.SelectionStart - pos2);
			FindMatches(str);
					
		}

		/// <summary>
		/// Down and Up move through the suggestions; Up from the first item leaves nothing
		/// selected. Tab or Enter takes the selection when the list is visible and is always marked
		/// handled. Escape dismisses the list.
		/// </summary>
		private void toTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			//auto complete handling 
			if(e.KeyCode == Keys.Down && this.toListBox.Items.Count > 0)
			{
				if(this.toListBox.SelectedIndex == -1)
				{
					this.toListBox.SelectedIndex = 0;
				}
				else if(this.toListBox.SelectedIndex < this.toListBox.Items.Count - 1)
				{
					this.toListBox.SelectedIndex += 1;
				}
			}

			if(e.KeyCode == Keys.Up)
			{
				if(this.toListBox.SelectedIndex < 0) this.toListBox.ClearSelected();
				else this.toListBox.SelectedIndex -= 1;
			}

			if(e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
			{
				if(this.toListBox.Visible)
				{
					this.replaceCurrentText();
					this.toListBox.Items.Clear();
					this.toListBox.Hide();
				}
				e.Handled = true;
			}

			if(e.KeyCode == Keys.Escape )
			{
				this.toListBox.Items.Clear();
				this.toListBox.Hide();
			}
		}

		private void toListBox_Click(object sender, System.EventArgs e)
		{
			this.replaceCurrentText();
			this.toListBox.Items.Clear();
			this.toListBox.Hide();                        
		}

		/// <summary>
		/// Replaces the entry around the caret. For "Ann;Bo;Cy" with the caret at 6: pos2=3,
		/// endpos=6, str1="Ann;" and str2=";Cy", so the result is "Ann;" + item + ";Cy". The caret
		/// then moves to just after the inserted item.
		/// </summary>
		private void replaceCurrentText()
		{
			int pos = this.toTextBox.SelectionStart;

			if(this.toListBox.Items.Count > 0 && this.toListBox.SelectedIndex > -1)
			{
				string str = this.toTextBox.Text;
				string str1 = "";
				string str2 = "";

				int endpos = str.Length;
				int pos2 = str.LastIndexOf(";", pos-1);
				// When there is no ';' before the caret, the search for the next ';' starts at the
				// beginning. When there is no ';' after the entry, endpos is -1 and str2 stays
				// empty.
				if(pos2 > -1)
					endpos = str.IndexOf(";", pos2+1);
				else
					endpos = str.IndexOf(";");
				if(pos2 > 0)
					str1 = str.Substring(0, pos2+1);
				if(endpos > -1)
					str2 = str.Substring(endpos);

				if(this.toListBox.SelectedItem != null)
				{
					this.toTextBox.Text = str1 + this.toListBox.SelectedItem.ToString() + str2;
					pos = (str1 + this.toListBox.SelectedItem.ToString()).Length;
				}
			}
			this.toTextBox.AcceptsTab = false;
			this.toTextBox.Focus();
			this.toTextBox.SelectionStart = pos;
		}

		/// <summary>
		/// Splits the fragment into a name or a number using the selected country, then queries
		/// matching contacts and groups. Matches are listed as "Name (+number)" and "Name (group)".
		/// </summary>
		private void FindMatches(string matchText)
		{
			string matchName = "";
			string matchNumber = "";
			int parsedValue1 = 0;
			int parsedValue2 = 0;
			
			ArrayList matchresults = new ArrayList();
			DataTable contactresults, groupresults;
			string country_code = ((DataRowView)cmbCountry.SelectedItem)["country_code"].ToString().Trim();      
				
			ToContacts.ParseContactString(matchText,country_code, out matchName, out matchNumber, out parsedValue1, out parsedValue2);
			
			contactresults = GetContactMatches(matchName, matchNumber);
			groupresults = GetGroupMatches(matchName);

			foreach(DataRow dr in contactresults.Rows)
			{
				matchresults.Add(dr[0].ToString()+" (+"+dr[1].ToString()+")");
			}

			foreach(DataRow dr in groupresults.Rows)
			{
				matchresults.Add(dr[0].ToString()+" (group)");
			}

			object [] objects = (object [])matchresults.ToArray(Type.GetType("System.Object"));

			this.toListBox.Items.AddRange(objects);

			if(this.toListBox.Items.Count > 0)
			{
				this.toListBox.Visible = true;
				// AcceptsTab makes the RichTextBox keep the Tab key instead of moving focus, so
				// KeyDown can use Tab to accept a suggestion. It is turned off again when there is
				// nothing to accept.
				this.toTextBox.AcceptsTab = true;
			}
			else
			{
				this.toListBox.Visible = false;
				this.toTextBox.AcceptsTab = false;
			}
		}

		/// <summary>
		/// Excludes deleted and opted-out contacts. A name does a prefix match on "first last", and
		/// otherwise a number does a prefix match on msisdn. Single quotes are doubled, so O'Neil
		/// becomes 'O''Neil%'. Fill returns at most 10 rows, and if both inputs are blank those are
		/// the first 10 contacts by name.
		/// </summary>
		private DataTable GetContactMatches(string name, string number)
		{
			DataSet res = new DataSet();

			if(name == null)name = "";
			else name = name.Trim();

			if(number == null)number = "";
			else number = number.Trim();

			DataTable tbl;
			string sql = "";
			string matchstring = " where deleted=0 and optout=0 ";

			string orderstring = "";
			if(name != "")
			{
                matchstring += " and (first_name + ' ' + last_name) like '"+name.Replace("'", "''")+"%'";
				orderstring = " order by (first_name + ' ' + last_name)";

			}
			else
				if(number != "")
			{
				matchstring += " and msisdn like '"+number.Replace("'", "''")+"%' ";
				if(orderstring == "")orderstring = " order by msisdn";
			}

			if(orderstring == "")
				orderstring = " order by (first_name + ' ' + last_name)";

			sql = "select first_name + ' ' + last_name as 'nam',msisdn as 'num' from t_contact " + matchstring + orderstring;
			
			System.Data.IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
			System.Data.Common.DbDataAdapter dbAdapter = DatabaseManager.Instance.CreateDataAdapter(sql, dbConnection);
			try 
			{
				dbAdapter.Fill(res, 0, 10,"contactMatches");
			}
			finally 
			{
				dbAdapter.Dispose();
				dbConnection.Dispose();
			}
			if(res.Tables["contactMatches"]!=null)
				tbl = res.Tables["contactMatches"];
			else
				tbl = new DataTable();
  
			return tbl;
		}

		/// <summary>
		/// A blank name runs no query and returns an empty table. Otherwise it returns up to 10
		/// undeleted groups whose names start with the text.
		/// </summary>
		private DataTable GetGroupMatches(string name)
		{
			DataSet res = new DataSet();
			if(name == null)name = ""; else name = name.Trim();


			DataTable tbl;

			if(name != "")
			{
				string sql = "";
				sql = "select groupname from t_group where deleted=0 and groupname like '"+name.Replace("'", "''")+"%' order by groupname";

				System.Data.IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
				System.Data.Common.DbDataAdapter dbAdapter = DatabaseManager.Instance.CreateDataAdapter(sql, dbConnection);
				try 
				{
					dbAdapter.Fill(res, 0, 10, "groupMatches");
				}
				finally 
				{
					dbAdapter.Dispose();
					dbConnection.Dispose();
				}
			}
			if(res.Tables["groupMatches"]!=null)
				tbl = res.Tables["groupMatches"];
			else
				tbl = new DataTable();
  
			return tbl;
		}

		/// <summary>
		/// Opens the From preferences only while holding the Preference mutex through CmdGetMutex.
		/// If another machine holds it, the supplied message names that machine.
		/// </summary>
		private void fromButton_Click(object sender, System.EventArgs e)
		{
            PreferenceDelegate preferenceDelegate = new PreferenceDelegate(ShowFromDialog);
            CmdPreference cmdPref = new CmdPreference(preferenceDelegate);
            CmdGetMutex cmd = new CmdGetMutex("Preference", App.Instance.mutex_Preference_Key, true,
                "Preferences are being edited on another machine " + App.Instance.MachineName, cmdPref, 600);
            cmd.Execute();
        }

        /// <summary>
        /// On OK, the preferences are saved through the main form and the From list is refilled so
        /// that new sender IDs appear.
        /// </summary>
        private void ShowFromDialog()
        {
            Preference prefdialog = new Preference("From");

            DialogResult res = prefdialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                App.Instance.SmsPressForm.SavePreference(prefdialog);
                PopulateFromList();
            }
        }
        		
		/// <summary>
		/// Selects the first row whose ValueMember equals the code exactly. An unknown code leaves
		/// the current selection, and Sender_Option, unchanged.
		/// </summary>
		private void SelectSenderOption(string sender_option)
		{
			for(int i=0;i<cmbSenderOption.Items.Count;i++)
			{				
				DataRowView drv = (DataRowView)cmbSenderOption.Items[i];
				if(drv["ValueMember"].ToString() == sender_option)
				{
					cmbSenderOption.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// The comparison is exact and case-sensitive. With no match, the current From selection
		/// stays.
		/// </summary>
		private void SelectFromItem(string lastMessageOriginatorText)
		{
			for(int i = 0; i < fromcomboBox.Items.Count; i++)
			{
				if(fromcomboBox.Items[i].ToString() == lastMessageOriginatorText)
				{
					this.fromcomboBox.SelectedIndex = i;
					break;
				}
			}
		}

		private void btnAbbreviat_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Abbreviates the plain text, then rebuilds the merge fields by converting the result to
		/// storage form and back to display form, so they show up again in display form.
		/// </summary>
		private void DoTranslate()
		{
			if(Abbreviat==null)
				Abbreviat= new Abbreviation();

			this.contentTextBox.Text=Abbreviat.DoAbbreviation(this.contentTextBox.Text);

			this.contentTextBox.Text =                   
				MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToStorageRepresentation(contentTextBox);
			MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(contentTextBox);			
		}

		private void mnuTranslate_Click(object sender, System.EventArgs e)
		{	
			DoTranslate();
		}

		/// <summary>
		/// Refills the From combo first, then records the new option and saves it as a setting. Any
		/// code starting with REB is treated as REB and POOLEDREB… as POOLED, and other codes keep
		/// their own value. Codes that match no case below leave the visibility of the From
		/// controls as it was.
		/// </summary>
		private void cmbSenderOption_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			this.PopulateFromList();
			DataRowView drv=(DataRowView)this.cmbSenderOption.SelectedItem;			
			string DbColumn="";
			Sender_Option=drv["ValueMember"].ToString();
			drv["DisplayMember"].ToString();
			
			// shared MO checks
			if(Sender_Option.StartsWith("REB"))
			{
				DbColumn=Sender_Option.Substring(0,3);
			}
			else if(Sender_Option.StartsWith("POOLEDREB"))			
			{
				DbColumn ="POOLED";
			}
			else
			{
				DbColumn=Sender_Option;
			}
			ManageSettings.Instance.SetValue("SenderOption",Sender_Option);	
            
				

			switch(DbColumn)
			{
				case "":
				case "MOBILE":
					lblFromMessage.Visible=false;			
					fromButton.Visible=true;
					fromcomboBox.Visible=true;
					break;
				case "SHA":
					fromButton.Visible=false;
					fromcomboBox.Visible=false;
					lblFromMessage.Visible=true;

					// SHA and DED label the sender with row 0's monumber, so MOTable must
					// have at least one row.
					lblFromMessage.Text="From :                           " +MOTable.Rows[0]["monumber"];
					break;
				case "DED":
					fromButton.Visible=false;
					fromcomboBox.Visible=false;
					lblFromMessage.Visible=true;
					lblFromMessage.Text="From :                           " +MOTable.Rows[0]["monumber"];
					
					break;
				case "REB":
					fromButton.Visible=false;
					fromcomboBox.Visible=false;
					lblFromMessage.Visible=true;
					DataRow[] drReb = MOTable.Select("etxtdescription like '%" + Sender_Option + "%'");
					lblFromMessage.Text="From :                           " +(drReb.Length > 0 ? drReb[0]["monumber"].ToString() : "");
					break;	
				case "POOLED":
					fromButton.Visible=false;
					fromcomboBox.Visible=false;
					lblFromMessage.Visible=true;
					lblFromMessage.Text="From :                           Number allocated by Melbevik.";  //hardcoded
					break;	
			}
		}

		/// <summary>
		/// Binding the data source selects a row, which can fire
		/// cmbSenderOption_SelectedIndexChanged and refill the From list.
		/// </summary>
		private void PopulateSenderOptions()
		{					
			if(TblSenderOption == null)
			{
				GetMODetails();
				PopulateSenderOptionTable();
			}
			this.cmbSenderOption.DataSource=TblSenderOption.DefaultView;
			this.cmbSenderOption.DisplayMember="DisplayMember";
			this.cmbSenderOption.ValueMember="ValueMember";
		}
		
		private void GetMODetails()
		{					
			MOTable=Common.GetMODetails();
		}

		/// <summary>
		/// Sends each toolbar button to the same handler its menu item uses. Buttons not listed
		/// here do nothing.
		/// </summary>
		private void toolBar_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{
			if(e.Item == sendToolBarButton)
			{
				OnSend();
				return;
			}

			if(e.Item == saveToolBarButton)
			{
				OnSave();
				return;
			}

			if(e.Item == cutToolBarButton)
			{
				OnCut();
				return;
			}

			if(e.Item == copyToolBarButton)
			{
				OnCopy();
				return;
			}

			if(e.Item == pasteToolBarButton)
			{
				OnPaste();
				return;
			}

			if(e.Item == insertMergeFieldToolBarButton)
			{
				OnInsertMergeField();
				return;
			}

			if(e.Item == helpToolBarButton)
			{
				OnHelp();
				return;
			}

			if(e.Item == deliveryToolbarButton)
			{
				OnDelivery();
				return;
			}

			if(e.Item == translateButton)
			{
				DoTranslate();
				return;
			}
            			
			if(e.Item == btnTemplate)
			{
				OnUseMessageTemplate();				
				return;
			}
			

		}

		/// <summary>
		/// Must run after GetMODetails because the options are built from MOTable.
		/// </summary>
		private void PopulateSenderOptionTable()
		{		
			TblSenderOption = CommonMessageFunc.GetSenderOptions(MOTable,showRBSenderOptions);            
		
		}

		private void toTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void EditMessageForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.V)
			{
				if(e.Control)
				{
					MessageBox.Show("HelloN");
				}

			}
		}

		private void toTextBox_Leave(object sender, System.EventArgs e)
		{
			ToTextBox_Validate();
		}
		
		/// <summary>
		/// Rebuilds the list from scratch. Rows with IsPresent=1 and IsGroup=0 add their stored
		/// contact, or one looked up by MSISDN. Group rows add their stored group, or a new one
		/// built from the row's id. A row whose lookup throws is skipped without notice. Rows with
		/// IsPresent=2 add nothing.
		/// </summary>
		private void UpdateRecipientsListFromToDtbl(bool doInsert)
		{
			recipientsList.Clear();

			foreach(DataRow dr in toContacts.GetToDtbl().Rows)
			{
				//contact check                                
				if(Convert.ToInt32(dr["IsPresent"])==1 && Convert.ToInt32(dr["IsGroup"])==0) //if person is present
				{ 
					if(Convert.IsDBNull(dr["RecipientObject"]))
					{
						try
						{
							recipientsList.Add(ContactRecipient.GetContactRecipientByMSISDN(dr["number"].ToString().Trim()));
						}
						catch(Exception)
						{
						}
					}
					else
					{
						try
						{
							recipientsList.Add((Recipient)dr["RecipientObject"]);
						}
						catch(Exception)
						{
						}
					}
				}
				//group check
				if(Convert.ToInt32(dr["IsGroup"])==1)
				{
					if(Convert.IsDBNull(dr["RecipientObject"]))
					{
						try
						{
							DistributionRecipient g = new DistributionRecipient(Convert.ToInt32(dr["id"]),false);
							recipientsList.Add(g);
						}
						catch(Exception)
						{
						}
					}
					else
					{
						try
						{
							recipientsList.Add((DistributionRecipient)dr["RecipientObject"]);
						}
						catch(Exception)
						{
						}
					}
				}
				// if the user enters a number as the recipient
				if(doInsert && Convert.ToInt32(dr["IsPresent"])==0 && Convert.ToInt32(dr["IsValid"])==1)
				{
					try
					{
						ContactRecipient to = new ContactRecipient();
						to.ID=Common.GetManualContactId(dr["number"].ToString());
						to.Msisdn = new Msisdn(dr["number"].ToString());
						to.CustomField5="Manual";
						to.Save();
						to.Delete();
						recipientsList.Add(to);
					}
					catch(Exception)
					{
						dr["IsValid"] = 0;
					}
				}
			}
			
		}

		/// <summary>
		/// Clears the table's current rows, then adds every contact and group. Contacts are marked
		/// present when their ID is positive, and groups have an empty number. Opted-out contacts
		/// are left out and listed once in a message, for example "111,222,". Finally duplicates
		/// are resolved and the table is purged.
		/// </summary>
		private void UpdateToDtblFromRecipientsList()
		{						
			string contact = "";
			string number = "";
			int ispresent;
            string optout = "";
			
			toContacts.DeleteSeleted();

			foreach(Recipient r in recipientsList)
			{
				if(r.GetRecipientType()==Recipient.RecipientType.Contact)
				{					
                    ContactRecipient c = (ContactRecipient)r;
					contact = c.FirstName + " " + c.LastName;
					if(c.ID>0)
						ispresent=1;
					else
						ispresent=0;

					number = c.Msisdn.Text;
					int isvalidNumber=1;
					int isgroup=0;
					if (c.Optout != 1)
						this.toContacts.AddContact(0, contact, number, ispresent, isvalidNumber, isgroup, 1, r, 0);
					else
						optout = optout + number + "," ;
						
					
				}
				if(r.GetRecipientType()==Recipient.RecipientType.Distribution)
				{
					DistributionRecipient d = (DistributionRecipient)r;
					this.toContacts.AddContact(d.ID,d.Name,"",1,1,1, 0, r, 0);
				}
			}


			if(optout.Length >0)
				MessageBox.Show("Following receipients is been opted out - \n" + optout);

			toContacts.RemoveMultipleContacts();
			toContacts.PurgeRecords();
		}

		/// <summary>
		/// Every row with IsValid=0 adds one reason followed by a blank line. The checks run in
		/// order: opted out, blank name, blank number, invalid number format, and otherwise not
		/// found. Rows with IsPresent=2 get the ambiguous-name message. The result is true when
		/// anything was appended.
		/// </summary>
		private bool IfInvalidEntries(ref string errormsg)
		{
			string selection = "IsValid=0";
			errormsg = "Following contacts are invalid. Please correct them before processing\n\n";
			int lenerrmsg = errormsg.Length;
			DataRow[] dr = toContacts.GetToDtbl().Select(selection);
			for(int i = 0; i <dr.Length; i++)
			{
				if(Convert.ToInt32(dr[i]["IsValid"]) == 0 && Convert.ToInt32(dr[i]["IsPresent"]) != 2)
				{
					if(Convert.ToInt32(dr[i]["optout"]) == 1)
					{
						errormsg += dr[i]["number"].ToString() + " - Is opted out";
					}
					else if(dr[i]["name"].ToString().Trim() == "")
					{
						errormsg += dr[i]["number"].ToString() + " - Is Invalid Number";
					}
					else if(dr[i]["number"].ToString().Trim() == "")
					{
						errormsg += dr[i]["name"].ToString() + " - Is not found in the Contact list ";
					}

					else if(Convert .ToInt32(dr [i]["isvalidnumber"]) == 0)
					{
						errormsg += dr[i]["name"].ToString() + dr[i]["number"].ToString() + " - Is Invalid Number";
					}
					else
					{
						errormsg += dr[i]["name"].ToString() + dr[i]["number"].ToString() + " - Is Not Found In Contact. Please Remove the Name"; 
					}
					
				}
				else if(Convert.ToInt32(dr[i]["IsPresent"]) == 2)
				{
					errormsg += dr[i]["name"] + " - Cannot be Resolved since more than 1 contact has same name. Select the contact by clicking on To.";
				}
				errormsg += "\n\n";				
			}
			if(lenerrmsg == errormsg.Length)
				return false;
			return true;
		}

		private void cbUKFormate_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does nothing when the selected country has no code. Otherwise every valid row whose
		/// number passes Msisdn.ValidateLocal is rewritten in the table to international format.
		/// The recipient text is left unchanged.
		/// </summary>
		private void NumberCorrection()
		{
			System.Data.DataTable To = toContacts.GetToDtbl();
			string country_code = ((DataRowView)cmbCountry.SelectedItem)["country_code"].ToString().Trim();
            
            
            if (country_code != "")
            {
                foreach (System.Data.DataRow dr in To.Rows)
                {
                    if (Convert.ToInt32(dr["isvalid"]) == 1)
                    {
                        string number = dr["number"].ToString().Trim();

                        if (Msisdn.ValidateLocal(number, country_code))
                        {   
                            dr["number"] = Msisdn.GetInternationalFormat(number, country_code);
                        }
                    }
                }
            }

		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Skipped while the suggestion list has focus, so that clicking a suggestion is not undone
		/// by the Leave event. The legend shows when ?, ! or * appears anywhere after the first
		/// character.
		/// </summary>
		private void ToTextBox_Validate() 
		{
			if(!this.toListBox.Focused)
			{
				this.toListBox.Items.Clear();
				this.toListBox.Hide();

                this.Cursor = Cursors.WaitCursor;
                string country_code = ((DataRowView)cmbCountry.SelectedItem)["country_code"].ToString().Trim();
                toTextBox.Text = toContacts.LoadContacts(toTextBox.Text, country_code);
                if (this.toTextBox.Text.IndexOf("?", 0) > 0 || this.toTextBox.Text.IndexOf("!", 0) > 0 || this.toTextBox.Text.IndexOf("*", 0) > 0)
                    this.lblLegend.Visible = true;
                else
                    this.lblLegend.Visible = false;
                this.Cursor = Cursors.Default;

			}
		}

        /// <summary>
        /// The combo is bound to the table, which shows rows through its DefaultView, so sorting
        /// that view by country_code sets the order of the list.
        /// </summary>
        private void PopulateCmbCountry()
        {
            DataView dv = Msisdn.dtCountry.DefaultView;
            dv.Sort = "country_code";
            this.cmbCountry.DataSource = Msisdn.dtCountry;
            this.cmbCountry.DisplayMember = "country_name";
        }

        /// <summary>
        /// Saves the choice immediately. The first selection is only recorded. A later change to a
        /// different code while the To box has text warns that local numbers now belong to the new
        /// country. For example, switching from code "A" to "B" with "0123" typed shows the
        /// warning, and "0123" is then resolved as a "B" number.
        /// </summary>
        private void cmbCountry_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string country_code = ((DataRowView)cmbCountry.SelectedItem)["country_code"].ToString().Trim();
            string country = ((DataRowView)cmbCountry.SelectedItem)["country_name"].ToString().Trim();

            ManageSettings.Instance.SetValue("SelCountryCode", country_code);
            if (oldcountrycode == "-1")
            {
                oldcountrycode = country_code;
                oldcountry = country;
            }

            if (oldcountrycode != "" && oldcountrycode != country_code && toTextBox.Text.Trim() != "")
                System.Windows.Forms.MessageBox.Show("The current local numbers will be treated as " + country + " numbers");

            oldcountrycode = country_code;
            oldcountry = country;
            // Only on the first change, and only when the table has rows, the text is rebuilt
            // from the table before it is resolved again with the new code.
            if (first_change)
            {
                if (toContacts.GetToDtbl().Rows.Count > 0)
                    toTextBox.Text = toContacts.GetContactString();
                first_change = false;
            }
            toTextBox.Text = toContacts.LoadContacts(toTextBox.Text, country_code);
        }
        
        
        /// <summary>
        /// Saves each From selection as the "from" setting, including selections made by code in
        /// PopulateFromList and SelectFromItem.
        /// </summary>
        private void fromcomboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ManageSettings.Instance.SetValue("from", fromcomboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Paints every owner-drawn panel with the same background colour used in the toolbar
        /// gradient and draws its text in black.
        /// </summary>
        private void statusBar_DrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
        {
            using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(181, 174, 198)))
                sbdevent.Graphics.FillRectangle(backBrush, sbdevent.Bounds);
            sbdevent.Graphics.DrawString(sbdevent.Panel.Text, sbdevent.Font, Brushes.Black, sbdevent.Bounds);
        }

        private void GetContactGroupIDs()
        {
            int nrec = recipientsList.Count;
            for (int i = 0; i < nrec; i++)
            {
                Recipient rec = (Recipient)recipientsList[i];
            }
        }

        /// <summary>
        /// Loads the stored contact recipients (type 1) and then the group recipients (type 2) of
        /// message msgid into the document's Recipients list, and makes recipientsList that same
        /// list. The display is refreshed after each pass. messageDoc must be a MessageMTDocument,
        /// or the casts throw.
        /// </summary>
        public void LoadToTextBox_Details(int msgid)
        {
            //reload recipient details. introduced to clear recipeints after sending a text from the inbox (reply addresses should not be send with the next message)
            string strnam = "";
            string stvars = "";

            stvars = "SELECT t_message_mt_recipient.*, t_contact.* ";
            stvars = stvars + "FROM t_message_mt_recipient INNER JOIN t_contact ON t_message_mt_recipient.f_recipient_id = t_contact.id ";
            stvars = stvars + "where f_message_mt_id=" + msgid + " and f_recipient_type_id=1";

            System.Data.IDbConnection dbConnection;
            dbConnection = DatabaseManager.Instance.CreateDbConnection();
            System.Data.IDbCommand cmdVars = DatabaseManager.Instance.CreateCommand(stvars, dbConnection);
            System.Data.IDataReader dr = cmdVars.ExecuteReader();
            this.recipientsList.Clear();
            try
            {
                while (dr.Read())
                {
                    ContactRecipient t1 = new ContactRecipient(dr);
                    ((MessageMTDocument)messageDoc).Recipients.Add(t1);
                    strnam += GetTextFieldFromDataReader(dr, "first_name");
                }
            }
            finally
            {
                dr.Close();
            }
            this.recipientsList = ((MessageMTDocument)messageDoc).Recipients;

            DatabaseManager.Instance.CloseDbConnection(dbConnection);
            this.OnUpdateRecipients();
            dbConnection.Close();

            stvars = "SELECT t_message_mt_recipient.*, t_group.* ";
            stvars = stvars + "FROM t_message_mt_recipient INNER JOIN t_group ON t_message_mt_recipient.f_recipient_id = t_group.group_id ";
            stvars = stvars + "where f_message_mt_id=" + msgid + " and f_recipient_type_id=2";

            dbConnection = DatabaseManager.Instance.CreateDbConnection();
            // Reuses the first command object on a fresh connection for the group query.
            cmdVars.Connection = dbConnection;
            cmdVars.CommandText = stvars;
            dr = cmdVars.ExecuteReader();
            try
            {
                while (dr.Read())
                {
                    DistributionRecipient t1 = new DistributionRecipient(dr, "Y");
                    ((MessageMTDocument)messageDoc).Recipients.Add(t1);
                    strnam += GetTextFieldFromDataReader(dr, "groupname");
                }
            }
            finally
            {
                dr.Close();
            }
            this.recipientsList = ((MessageMTDocument)messageDoc).Recipients;

            DatabaseManager.Instance.CloseDbConnection(dbConnection);
            this.OnUpdateRecipients();

        }

        private String GetTextFieldFromDataReader(System.Data.IDataReader dataReader, string fieldname)
        {
            String val;
            if (!(Convert.IsDBNull(dataReader
                .GetValue(dataReader.GetOrdinal(fieldname)).ToString()))) 
            {
                val = dataReader.GetValue(dataReader
                    .GetOrdinal(fieldname)).ToString();
            } 
                    else 
                    {
                val = null;
            }
            return val;
        }

        /// <summary>
        /// Inserts the user's WAP URL into the body through CommonMessageFunc.
        /// </summary>
        private void mnuInsertWAPURL1_Activate(object sender, System.EventArgs e)
        {
            CommonMessageFunc.InsertWAPURL(contentTextBox); 
        }		



	}
}
