/*
 * Shows the options dialog. On load it copies the shared App.Pref values into check boxes and text
 * boxes, fills the abbreviation list from the t_abbreviation table, and binds the sender name list
 * to From.FromTable. Before any handler writes to the database, it takes the shared Preference
 * lock through LostPreferenceMutex and gives up if another user holds that lock. Sender names are
 * checked locally, then online, before the From object stores them. Abbreviations are entered in
 * the Translator dialog and saved through Abbreviation. The Ok handler checks its fields, stores
 * only the proxy settings in App.Pref and closes with DialogResult.OK; if the product is not
 * activated, the user is kept on the proxy tab.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;
using System.Web.Services;
using System.Text.RegularExpressions;
using System.Data;
using Melbevik.Common;
using Melbevik.Core.Model;
namespace Melbevik.SmsPress
{
    /// <summary>
    /// Summary description for Preference.
    /// </summary>
    public class Preference : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel AutoPanel;
        /// <summary>
        /// Index of the proxy tab, counted after the email tab has been removed. It stays -1 unless
        /// the product is not activated, and it is the only tab
        /// PreferencetabControl_SelectedIndexChanged lets such a user stay on.
        /// </summary>
        private int proxytabindex = -1;
        internal System.Windows.Forms.TextBox tbSignature;
        internal System.Windows.Forms.CheckBox cbSignature;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.CheckBox cbAuthentication;
        internal System.Windows.Forms.CheckBox cbAutoArreviation;
        public System.Windows.Forms.CheckBox cbShowPreviewHeader;
        public System.Windows.Forms.RadioButton rbBesideMsg;
        public System.Windows.Forms.RadioButton rbBelowMsg;
        public System.Windows.Forms.CheckBox cbShowPreview;
        public System.Windows.Forms.CheckBox cbToolBar;
        public System.Windows.Forms.CheckBox cbStatusBar;
        public System.Windows.Forms.CheckBox cbFolderList;
        public System.Windows.Forms.CheckBox cbFolderBar;
        internal System.Windows.Forms.CheckBox cbDeleteServer;
        /// <summary>
        /// Disabled by default with a minimum of 1. It is enabled only while cbCheckEvery is
        /// checked, so a polling interval can only be entered when polling is on.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown UpDownNoOfmin;
        internal System.Windows.Forms.CheckBox cbCheckEvery;
        internal System.Windows.Forms.CheckBox cbPlaySound;
        internal System.Windows.Forms.CheckBox cbRecMsgAtStartup;
        internal System.Windows.Forms.CheckBox cbAllowMsgGreater160;
        internal System.Windows.Forms.CheckBox cbShowSummary;
        /// <summary>
        /// Owns the abbreviation database calls and the in-memory Abbreviations dictionary. The
        /// list view is kept in step with it by hand after each add, edit and remove.
        /// </summary>
        private Abbreviation Abbreviat = new Abbreviation();
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnRemoveAbbrivate;
        private System.Windows.Forms.Button btnAddArrivate;
        private System.Windows.Forms.ListView AbbrivateListView;
        private System.Windows.Forms.TextBox tbFrom;
        /// <summary>
        /// After PopulateFromList it is bound to ObjFrom.FromTable, showing the smsfrom column and
        /// carrying from_id as the value. Any items set at design time are replaced by the binding.
        /// </summary>
        private System.Windows.Forms.ListBox lbFrom;
        private System.Windows.Forms.Button btnRemoveFrom;
        private System.Windows.Forms.Button btnAddFrom;
        private System.Windows.Forms.TabControl PreferencetabControl;
        private System.Windows.Forms.TabPage GeneralTab;
        private System.Windows.Forms.TabPage EmailTab;
        private System.Windows.Forms.TabPage LayoutTab;
        private System.Windows.Forms.TabPage FromTab;
        private System.Windows.Forms.TabPage SignatureTab;
        private System.Windows.Forms.TabPage ReceiveTab;
        private System.Windows.Forms.TabPage TranslatoreTab;
        private System.Windows.Forms.Button button3;
        private CtrlProxySetting ctrlProxySetting1;
        private System.Windows.Forms.TabPage ProxyTab;
        /// <summary>
        /// Source of the bound sender name table. It also performs every add, update, delete and
        /// "is mobile" lookup made from the From tab.
        /// </summary>
        public From ObjFrom = new From();
        private SMTPPref email_pref = new SMTPPref();
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbMobile;
        /// <summary>
        /// Its caption doubles as edit state. "Edit" means idle and "Update" means an edit is in
        /// progress. lbFrom_SelectedIndexChanged and btnEditFrom_Click both branch on this text, so
        /// the literal captions must stay unchanged.
        /// </summary>
        private System.Windows.Forms.Button btnEditFrom;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnReleaseLocks;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        public System.Windows.Forms.TextBox txtFromAddress;
        public System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Becomes true only at the end of Preference_Load. Tab changes made while loading,
        /// including the forced jump to the proxy tab, therefore skip the activation prompt.
        /// </summary>
        private bool form_loaded = false;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Preference()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Opens the dialog on a named tab. "Tab" is appended to the name and the result is
        /// compared case-insensitively with each page's Name. For example, "receive" becomes
        /// "receiveTab" and selects ReceiveTab. If no page matches, the first tab stays selected.
        /// </summary>
        public Preference(string strTabName)
        {
            InitializeComponent();

            // The email tab is removed before the search, so it can never be chosen and it does
            // not shift the indexes of the tabs before it.
            this.PreferencetabControl.TabPages.Remove(EmailTab);
            strTabName = strTabName + "Tab";
            for (int i = 0; i < this.PreferencetabControl.TabPages.Count; i++)
            {
                // Trim is applied after "Tab" is appended, so only leading spaces and the trailing
                // spaces of the whole string are ignored. A space inside the name prevents a
                // match.
                if (this.PreferencetabControl.TabPages[i].Name.ToLower() == strTabName.ToLower().Trim())
                {
                    this.PreferencetabControl.SelectedTab = PreferencetabControl.TabPages[i];
                    return;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Preference));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.GeneralTab = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.txtFromAddress = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnReleaseLocks = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.cbAuthentication = new System.Windows.Forms.CheckBox();
            this.cbShowSummary = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbAllowMsgGreater160 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.EmailTab = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.TranslatoreTab = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.AutoPanel = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.AbbrivateListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnRemoveAbbrivate = new System.Windows.Forms.Button();
            this.btnAddArrivate = new System.Windows.Forms.Button();
            this.cbAutoArreviation = new System.Windows.Forms.CheckBox();
            this.LayoutTab = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.cbShowPreviewHeader = new System.Windows.Forms.CheckBox();
            this.rbBesideMsg = new System.Windows.Forms.RadioButton();
            this.rbBelowMsg = new System.Windows.Forms.RadioButton();
            this.cbShowPreview = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cbToolBar = new System.Windows.Forms.CheckBox();
            this.cbStatusBar = new System.Windows.Forms.CheckBox();
            this.cbFolderList = new System.Windows.Forms.CheckBox();
            this.cbFolderBar = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.FromTab = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnEditFrom = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cbMobile = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.btnRemoveFrom = new System.Windows.Forms.Button();
            this.btnAddFrom = new System.Windows.Forms.Button();
            this.lbFrom = new System.Windows.Forms.ListBox();
            this.tbFrom = new System.Windows.Forms.TextBox();
            this.PreferencetabControl = new System.Windows.Forms.TabControl();
            this.SignatureTab = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbSignature = new System.Windows.Forms.TextBox();
            this.cbSignature = new System.Windows.Forms.CheckBox();
            this.ReceiveTab = new System.Windows.Forms.TabPage();
            this.label11 = new System.Windows.Forms.Label();
            this.cbDeleteServer = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.UpDownNoOfmin = new System.Windows.Forms.NumericUpDown();
            this.cbCheckEvery = new System.Windows.Forms.CheckBox();
            this.cbPlaySound = new System.Windows.Forms.CheckBox();
            this.cbRecMsgAtStartup = new System.Windows.Forms.CheckBox();
            this.ProxyTab = new System.Windows.Forms.TabPage();
            this.ctrlProxySetting1 = new CtrlProxySetting();
            this.GeneralTab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.EmailTab.SuspendLayout();
            this.TranslatoreTab.SuspendLayout();
            this.AutoPanel.SuspendLayout();
            this.LayoutTab.SuspendLayout();
            this.FromTab.SuspendLayout();
            this.PreferencetabControl.SuspendLayout();
            this.SignatureTab.SuspendLayout();
            this.ReceiveTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownNoOfmin)).BeginInit();
            this.ProxyTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(272, 440);
            this.button1.Name = "button1";
            this.button1.TabIndex = 1;
            this.button1.Text = "Ok";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(369, 440);
            this.button2.Name = "button2";
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // GeneralTab
            // 
            this.GeneralTab.Controls.Add(this.groupBox1);
            this.GeneralTab.Controls.Add(this.btnReleaseLocks);
            this.GeneralTab.Controls.Add(this.label25);
            this.GeneralTab.Controls.Add(this.cbAuthentication);
            this.GeneralTab.Controls.Add(this.cbShowSummary);
            this.GeneralTab.Controls.Add(this.label3);
            this.GeneralTab.Controls.Add(this.cbAllowMsgGreater160);
            this.GeneralTab.Controls.Add(this.label1);
            this.GeneralTab.Location = new System.Drawing.Point(4, 22);
            this.GeneralTab.Name = "GeneralTab";
            this.GeneralTab.Size = new System.Drawing.Size(456, 397);
            this.GeneralTab.TabIndex = 0;
            this.GeneralTab.Text = "General";
            this.GeneralTab.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtSubject);
            this.groupBox1.Controls.Add(this.txtFromAddress);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Location = new System.Drawing.Point(21, 251);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 125);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Send Email Preferences";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(112, 84);
            this.txtSubject.MaxLength = 100;
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(201, 20);
            this.txtSubject.TabIndex = 21;
            this.txtSubject.Text = "";
            // 
            // txtFromAddress
            // 
            this.txtFromAddress.Location = new System.Drawing.Point(112, 58);
            this.txtFromAddress.MaxLength = 50;
            this.txtFromAddress.Name = "txtFromAddress";
            this.txtFromAddress.Size = new System.Drawing.Size(123, 20);
            this.txtFromAddress.TabIndex = 20;
            this.txtFromAddress.Text = "";
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.Linen;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label19.Location = new System.Drawing.Point(11, 17);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(403, 27);
            this.label19.TabIndex = 19;
            this.label19.Text = "Specify the from address and the subject that you would like to appear when email" +
                " is sent.";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(20, 86);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(80, 16);
            this.label18.TabIndex = 1;
            this.label18.Text = "Email Subject :";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(22, 60);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(83, 16);
            this.label17.TabIndex = 0;
            this.label17.Text = "From Address :";
            // 
            // btnReleaseLocks
            // 
            this.btnReleaseLocks.Location = new System.Drawing.Point(22, 215);
            this.btnReleaseLocks.Name = "btnReleaseLocks";
            this.btnReleaseLocks.Size = new System.Drawing.Size(180, 23);
            this.btnReleaseLocks.TabIndex = 19;
            this.btnReleaseLocks.Text = "Release Network Locks";
            this.btnReleaseLocks.Click += new System.EventHandler(this.btnReleaseLocks_Click);
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Linen;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label25.Location = new System.Drawing.Point(20, 170);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(426, 39);
            this.label25.TabIndex = 18;
            this.label25.Text = "By checking the Authentication checkbox you will asked your username/password when you start e-txt. Provide the same username/password you did while registering e-txt. ";
            // 
            // cbAuthentication
            // 
            this.cbAuthentication.Location = new System.Drawing.Point(20, 151);
            this.cbAuthentication.Name = "cbAuthentication";
            this.cbAuthentication.Size = new System.Drawing.Size(162, 16);
            this.cbAuthentication.TabIndex = 17;
            this.cbAuthentication.Text = "Authentication Required.";
            // 
            // cbShowSummary
            // 
            this.cbShowSummary.Location = new System.Drawing.Point(20, 126);
            this.cbShowSummary.Name = "cbShowSummary";
            this.cbShowSummary.Size = new System.Drawing.Size(208, 16);
            this.cbShowSummary.TabIndex = 13;
            this.cbShowSummary.Text = "Show usage summary at startup.";
            this.cbShowSummary.Visible = false;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Linen;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(20, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(426, 52);
            this.label3.TabIndex = 12;
            this.label3.Text = "SMS messages larger than 160 characters will be split and sent to the recepient " +
                "in parts. e.g. If you enter a message of 350 characters, the recepient will get" +
                " 3 messages  of which 2 will be 160 characters in length and last one of 30 cha" +
                "racters. Your account will be charged with 3 message credits.";
            // 
            // cbAllowMsgGreater160
            // 
            this.cbAllowMsgGreater160.Location = new System.Drawing.Point(20, 42);
            this.cbAllowMsgGreater160.Name = "cbAllowMsgGreater160";
            this.cbAllowMsgGreater160.Size = new System.Drawing.Size(304, 16);
            this.cbAllowMsgGreater160.TabIndex = 11;
            this.cbAllowMsgGreater160.Text = "Allow me to enter message greater than 160 characters.";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(237)), ((System.Byte)(249)));
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(131)), ((System.Byte)(30)), ((System.Byte)(54)));
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(441, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "General";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EmailTab
            // 
            this.EmailTab.Controls.Add(this.label9);
            this.EmailTab.Controls.Add(this.lblStatus);
            this.EmailTab.Location = new System.Drawing.Point(4, 22);
            this.EmailTab.Name = "EmailTab";
            this.EmailTab.Size = new System.Drawing.Size(456, 397);
            this.EmailTab.TabIndex = 5;
            this.EmailTab.Text = "SMS via Email";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(237)), ((System.Byte)(249)));
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(131)), ((System.Byte)(30)), ((System.Byte)(54)));
            this.label9.Location = new System.Drawing.Point(8, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(441, 14);
            this.label9.TabIndex = 23;
            this.label9.Text = "SMS via Email";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(20, 51);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(432, 16);
            this.lblStatus.TabIndex = 10;
            this.lblStatus.Text = "Please wait while the SMTP Settings are being retreived from the Server...";
            // 
            // TranslatoreTab
            // 
            this.TranslatoreTab.Controls.Add(this.label10);
            this.TranslatoreTab.Controls.Add(this.AutoPanel);
            this.TranslatoreTab.Controls.Add(this.cbAutoArreviation);
            this.TranslatoreTab.Location = new System.Drawing.Point(4, 22);
            this.TranslatoreTab.Name = "TranslatoreTab";
            this.TranslatoreTab.Size = new System.Drawing.Size(456, 397);
            this.TranslatoreTab.TabIndex = 6;
            this.TranslatoreTab.Text = "Translator";
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(237)), ((System.Byte)(249)));
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(131)), ((System.Byte)(30)), ((System.Byte)(54)));
            this.label10.Location = new System.Drawing.Point(8, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(441, 23);
            this.label10.TabIndex = 24;
            this.label10.Text = "Translator";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AutoPanel
            // 
            this.AutoPanel.Controls.Add(this.button3);
            this.AutoPanel.Controls.Add(this.AbbrivateListView);
            this.AutoPanel.Controls.Add(this.btnRemoveAbbrivate);
            this.AutoPanel.Controls.Add(this.btnAddArrivate);
            this.AutoPanel.Location = new System.Drawing.Point(8, 82);
            this.AutoPanel.Name = "AutoPanel";
            this.AutoPanel.Size = new System.Drawing.Size(440, 216);
            this.AutoPanel.TabIndex = 13;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(372, 92);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(56, 23);
            this.button3.TabIndex = 15;
            this.button3.Text = "Edit";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // AbbrivateListView
            // 
            this.AbbrivateListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.AbbrivateListView.FullRowSelect = true;
            this.AbbrivateListView.Location = new System.Drawing.Point(10, 10);
            this.AbbrivateListView.MultiSelect = false;
            this.AbbrivateListView.Name = "AbbrivateListView";
            this.AbbrivateListView.Size = new System.Drawing.Size(350, 192);
            this.AbbrivateListView.TabIndex = 14;
            this.AbbrivateListView.View = System.Windows.Forms.View.Details;
            this.AbbrivateListView.DoubleClick += new System.EventHandler(this.AbbrivateListView_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Replace";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "With";
            this.columnHeader2.Width = 110;
            // 
            // btnRemoveAbbrivate
            // 
            this.btnRemoveAbbrivate.Location = new System.Drawing.Point(372, 134);
            this.btnRemoveAbbrivate.Name = "btnRemoveAbbrivate";
            this.btnRemoveAbbrivate.Size = new System.Drawing.Size(56, 23);
            this.btnRemoveAbbrivate.TabIndex = 13;
            this.btnRemoveAbbrivate.Text = "Remove";
            this.btnRemoveAbbrivate.Click += new System.EventHandler(this.btnRemoveAbbrivate_Click);
            // 
            // btnAddArrivate
            // 
            this.btnAddArrivate.Location = new System.Drawing.Point(372, 50);
            this.btnAddArrivate.Name = "btnAddArrivate";
            this.btnAddArrivate.Size = new System.Drawing.Size(56, 23);
            this.btnAddArrivate.TabIndex = 12;
            this.btnAddArrivate.Text = "Add";
            this.btnAddArrivate.Click += new System.EventHandler(this.btnAddArrivate_Click);
            // 
            // cbAutoArreviation
            // 
            this.cbAutoArreviation.Location = new System.Drawing.Point(20, 51);
            this.cbAutoArreviation.Name = "cbAutoArreviation";
            this.cbAutoArreviation.Size = new System.Drawing.Size(344, 24);
            this.cbAutoArreviation.TabIndex = 12;
            this.cbAutoArreviation.Text = "Auto translate message as per below dictionary.";
            this.cbAutoArreviation.Visible = false;
            this.cbAutoArreviation.CheckedChanged += new System.EventHandler(this.cbAutoArreviation_CheckedChanged);
            // 
            // LayoutTab
            // 
            this.LayoutTab.Controls.Add(this.label8);
            this.LayoutTab.Controls.Add(this.cbShowPreviewHeader);
            this.LayoutTab.Controls.Add(this.rbBesideMsg);
            this.LayoutTab.Controls.Add(this.rbBelowMsg);
            this.LayoutTab.Controls.Add(this.cbShowPreview);
            this.LayoutTab.Controls.Add(this.label16);
            this.LayoutTab.Controls.Add(this.label15);
            this.LayoutTab.Controls.Add(this.cbToolBar);
            this.LayoutTab.Controls.Add(this.cbStatusBar);
            this.LayoutTab.Controls.Add(this.cbFolderList);
            this.LayoutTab.Controls.Add(this.cbFolderBar);
            this.LayoutTab.Controls.Add(this.label14);
            this.LayoutTab.Controls.Add(this.label13);
            this.LayoutTab.Location = new System.Drawing.Point(4, 22);
            this.LayoutTab.Name = "LayoutTab";
            this.LayoutTab.Size = new System.Drawing.Size(456, 397);
            this.LayoutTab.TabIndex = 7;
            this.LayoutTab.Text = "Layout";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(237)), ((System.Byte)(249)));
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(131)), ((System.Byte)(30)), ((System.Byte)(54)));
            this.label8.Location = new System.Drawing.Point(8, 8);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(441, 23);
            this.label8.TabIndex = 22;
            this.label8.Text = "Layout";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbShowPreviewHeader
            // 
            this.cbShowPreviewHeader.Location = new System.Drawing.Point(35, 152);
            this.cbShowPreviewHeader.Name = "cbShowPreviewHeader";
            this.cbShowPreviewHeader.Size = new System.Drawing.Size(184, 24);
            this.cbShowPreviewHeader.TabIndex = 11;
            this.cbShowPreviewHeader.Text = "Show Preview Pane Header";
            // 
            // rbBesideMsg
            // 
            this.rbBesideMsg.Location = new System.Drawing.Point(169, 120);
            this.rbBesideMsg.Name = "rbBesideMsg";
            this.rbBesideMsg.Size = new System.Drawing.Size(112, 24);
            this.rbBesideMsg.TabIndex = 10;
            this.rbBesideMsg.Text = "Beside Message";
            // 
            // rbBelowMsg
            // 
            this.rbBelowMsg.Location = new System.Drawing.Point(52, 120);
            this.rbBelowMsg.Name = "rbBelowMsg";
            this.rbBelowMsg.TabIndex = 9;
            this.rbBelowMsg.Text = "Below Message";
            // 
            // cbShowPreview
            // 
            this.cbShowPreview.Location = new System.Drawing.Point(35, 96);
            this.cbShowPreview.Name = "cbShowPreview";
            this.cbShowPreview.Size = new System.Drawing.Size(136, 24);
            this.cbShowPreview.TabIndex = 8;
            this.cbShowPreview.Text = "Show Preview Pane";
            this.cbShowPreview.CheckedChanged += new System.EventHandler(this.checkBox18_CheckedChanged);
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Linen;
            this.label16.Location = new System.Drawing.Point(10, 64);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(428, 32);
            this.label16.TabIndex = 7;
            this.label16.Text = "Use the preview pane to quickly view a message without opening a separate window" +
                ".";
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label15.Location = new System.Drawing.Point(10, 41);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(80, 16);
            this.label15.TabIndex = 6;
            this.label15.Text = "Preview Pane";
            // 
            // cbToolBar
            // 
            this.cbToolBar.Location = new System.Drawing.Point(172, 283);
            this.cbToolBar.Name = "cbToolBar";
            this.cbToolBar.TabIndex = 5;
            this.cbToolBar.Text = "Tool Bar";
            // 
            // cbStatusBar
            // 
            this.cbStatusBar.Location = new System.Drawing.Point(172, 251);
            this.cbStatusBar.Name = "cbStatusBar";
            this.cbStatusBar.TabIndex = 4;
            this.cbStatusBar.Text = "Status Bar";
            // 
            // cbFolderList
            // 
            this.cbFolderList.Location = new System.Drawing.Point(36, 283);
            this.cbFolderList.Name = "cbFolderList";
            this.cbFolderList.TabIndex = 3;
            this.cbFolderList.Text = "Folder List";
            // 
            // cbFolderBar
            // 
            this.cbFolderBar.Location = new System.Drawing.Point(36, 251);
            this.cbFolderBar.Name = "cbFolderBar";
            this.cbFolderBar.TabIndex = 2;
            this.cbFolderBar.Text = "Folder Bar";
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Linen;
            this.label14.Location = new System.Drawing.Point(12, 215);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(428, 32);
            this.label14.TabIndex = 1;
            this.label14.Text = "You can show or hide parts of e-txt to best suit your needs. Check the components" +
                "  below to view ";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label13.Location = new System.Drawing.Point(12, 192);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(40, 16);
            this.label13.TabIndex = 0;
            this.label13.Text = "Basic";
            // 
            // FromTab
            // 
            this.FromTab.Controls.Add(this.label12);
            this.FromTab.Controls.Add(this.label5);
            this.FromTab.Controls.Add(this.btnEditFrom);
            this.FromTab.Controls.Add(this.label4);
            this.FromTab.Controls.Add(this.cbMobile);
            this.FromTab.Controls.Add(this.label21);
            this.FromTab.Controls.Add(this.btnRemoveFrom);
            this.FromTab.Controls.Add(this.btnAddFrom);
            this.FromTab.Controls.Add(this.lbFrom);
            this.FromTab.Controls.Add(this.tbFrom);
            this.FromTab.Location = new System.Drawing.Point(4, 22);
            this.FromTab.Name = "FromTab";
            this.FromTab.Size = new System.Drawing.Size(456, 397);
            this.FromTab.TabIndex = 8;
            this.FromTab.Text = "From";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Linen;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label12.Location = new System.Drawing.Point(12, 120);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(424, 44);
            this.label12.TabIndex = 21;
            this.label12.Text = "From Name will be validated on the Melbevik Messaging Platform. You need to be on" +
                "line to add or edit From names. Invalid From names will not be saved.";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(237)), ((System.Byte)(249)));
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(131)), ((System.Byte)(30)), ((System.Byte)(54)));
            this.label5.Location = new System.Drawing.Point(8, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(441, 23);
            this.label5.TabIndex = 20;
            this.label5.Text = "From: Enter Your Name or a Mobile Number";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEditFrom
            // 
            this.btnEditFrom.Location = new System.Drawing.Point(200, 288);
            this.btnEditFrom.Name = "btnEditFrom";
            this.btnEditFrom.Size = new System.Drawing.Size(59, 23);
            this.btnEditFrom.TabIndex = 19;
            this.btnEditFrom.Text = "Edit";
            this.btnEditFrom.Click += new System.EventHandler(this.btnEditFrom_Click);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Linen;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(424, 43);
            this.label4.TabIndex = 18;
            this.label4.Text = "Mobile Numbers should be entered in International format and without spaces. See" +
                " help on Importing Contacts for details of international number format. If ente" +
                "ring a mobile number check \"Is a Mobile Number\" box.";
            // 
            // cbMobile
            // 
            this.cbMobile.Location = new System.Drawing.Point(20, 200);
            this.cbMobile.Name = "cbMobile";
            this.cbMobile.Size = new System.Drawing.Size(127, 20);
            this.cbMobile.TabIndex = 17;
            this.cbMobile.Text = "Is a Mobile Number";
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Linen;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label21.Location = new System.Drawing.Point(12, 38);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(424, 31);
            this.label21.TabIndex = 16;
            this.label21.Text = "Enter your From name and click on Add to store. You can then select this name for" +
                " sending messages";
            // 
            // btnRemoveFrom
            // 
            this.btnRemoveFrom.Location = new System.Drawing.Point(200, 328);
            this.btnRemoveFrom.Name = "btnRemoveFrom";
            this.btnRemoveFrom.Size = new System.Drawing.Size(59, 23);
            this.btnRemoveFrom.TabIndex = 15;
            this.btnRemoveFrom.Text = "Remove";
            this.btnRemoveFrom.Click += new System.EventHandler(this.btnRemoveFrom_Click);
            // 
            // btnAddFrom
            // 
            this.btnAddFrom.Location = new System.Drawing.Point(200, 248);
            this.btnAddFrom.Name = "btnAddFrom";
            this.btnAddFrom.Size = new System.Drawing.Size(59, 23);
            this.btnAddFrom.TabIndex = 14;
            this.btnAddFrom.Text = "Add";
            this.btnAddFrom.Click += new System.EventHandler(this.btnAddFrom_Click);
            // 
            // lbFrom
            // 
            this.lbFrom.Items.AddRange(new object[] {
            "447700900000"});
            this.lbFrom.Location = new System.Drawing.Point(20, 224);
            this.lbFrom.Name = "lbFrom";
            this.lbFrom.Size = new System.Drawing.Size(159, 147);
            this.lbFrom.TabIndex = 13;
            // 
            // tbFrom
            // 
            this.tbFrom.Location = new System.Drawing.Point(20, 176);
            this.tbFrom.MaxLength = 15;
            this.tbFrom.Name = "tbFrom";
            this.tbFrom.Size = new System.Drawing.Size(159, 20);
            this.tbFrom.TabIndex = 12;
            this.tbFrom.Text = "";
            this.tbFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbFrom_KeyPress);
            // 
            // PreferencetabControl
            // 
            this.PreferencetabControl.Controls.Add(this.GeneralTab);
            this.PreferencetabControl.Controls.Add(this.FromTab);
            this.PreferencetabControl.Controls.Add(this.SignatureTab);
            this.PreferencetabControl.Controls.Add(this.LayoutTab);
            this.PreferencetabControl.Controls.Add(this.EmailTab);
            this.PreferencetabControl.Controls.Add(this.TranslatoreTab);
            this.PreferencetabControl.Controls.Add(this.ReceiveTab);
            this.PreferencetabControl.Controls.Add(this.ProxyTab);
            this.PreferencetabControl.ItemSize = new System.Drawing.Size(49, 18);
            this.PreferencetabControl.Location = new System.Drawing.Point(2, 9);
            this.PreferencetabControl.Multiline = true;
            this.PreferencetabControl.Name = "PreferencetabControl";
            this.PreferencetabControl.SelectedIndex = 0;
            this.PreferencetabControl.Size = new System.Drawing.Size(464, 423);
            this.PreferencetabControl.TabIndex = 0;
            this.PreferencetabControl.SelectedIndexChanged += new System.EventHandler(this.PreferencetabControl_SelectedIndexChanged);
            // 
            // SignatureTab
            // 
            this.SignatureTab.Controls.Add(this.label6);
            this.SignatureTab.Controls.Add(this.label7);
            this.SignatureTab.Controls.Add(this.tbSignature);
            this.SignatureTab.Controls.Add(this.cbSignature);
            this.SignatureTab.Location = new System.Drawing.Point(4, 22);
            this.SignatureTab.Name = "SignatureTab";
            this.SignatureTab.Size = new System.Drawing.Size(456, 397);
            this.SignatureTab.TabIndex = 9;
            this.SignatureTab.Text = "Signature";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(237)), ((System.Byte)(249)));
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(131)), ((System.Byte)(30)), ((System.Byte)(54)));
            this.label6.Location = new System.Drawing.Point(8, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(441, 23);
            this.label6.TabIndex = 21;
            this.label6.Text = "Signature";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Linen;
            this.label7.Location = new System.Drawing.Point(20, 51);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(292, 15);
            this.label7.TabIndex = 13;
            this.label7.Text = "(This will be appended to SMSs you send.) Max.50 char.";
            // 
            // tbSignature
            // 
            this.tbSignature.Location = new System.Drawing.Point(20, 80);
            this.tbSignature.Multiline = true;
            this.tbSignature.Name = "tbSignature";
            this.tbSignature.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbSignature.Size = new System.Drawing.Size(292, 95);
            this.tbSignature.TabIndex = 11;
            this.tbSignature.Text = "Thanks and Regards ";
            // 
            // cbSignature
            // 
            this.cbSignature.Location = new System.Drawing.Point(20, 187);
            this.cbSignature.Name = "cbSignature";
            this.cbSignature.Size = new System.Drawing.Size(175, 18);
            this.cbSignature.TabIndex = 12;
            this.cbSignature.Text = "Add this signature to all SMSs";
            this.cbSignature.CheckedChanged += new System.EventHandler(this.cbSignature_CheckedChanged);
            // 
            // ReceiveTab
            // 
            this.ReceiveTab.Controls.Add(this.label11);
            this.ReceiveTab.Controls.Add(this.cbDeleteServer);
            this.ReceiveTab.Controls.Add(this.label2);
            this.ReceiveTab.Controls.Add(this.UpDownNoOfmin);
            this.ReceiveTab.Controls.Add(this.cbCheckEvery);
            this.ReceiveTab.Controls.Add(this.cbPlaySound);
            this.ReceiveTab.Controls.Add(this.cbRecMsgAtStartup);
            this.ReceiveTab.Location = new System.Drawing.Point(4, 22);
            this.ReceiveTab.Name = "ReceiveTab";
            this.ReceiveTab.Size = new System.Drawing.Size(456, 397);
            this.ReceiveTab.TabIndex = 10;
            this.ReceiveTab.Text = "Receive";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(237)), ((System.Byte)(249)));
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(131)), ((System.Byte)(30)), ((System.Byte)(54)));
            this.label11.Location = new System.Drawing.Point(8, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(441, 23);
            this.label11.TabIndex = 25;
            this.label11.Text = "Receive";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDeleteServer
            // 
            this.cbDeleteServer.Location = new System.Drawing.Point(20, 149);
            this.cbDeleteServer.Name = "cbDeleteServer";
            this.cbDeleteServer.Size = new System.Drawing.Size(312, 24);
            this.cbDeleteServer.TabIndex = 19;
            this.cbDeleteServer.Text = "Delete messages from server after download.";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(250, 121);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 14);
            this.label2.TabIndex = 15;
            this.label2.Text = "minute(s).";
            // 
            // UpDownNoOfmin
            // 
            this.UpDownNoOfmin.Enabled = false;
            this.UpDownNoOfmin.Location = new System.Drawing.Point(207, 120);
            this.UpDownNoOfmin.Minimum = new System.Decimal(new int[] {
							1,
							0,
							0,
							0});
            this.UpDownNoOfmin.Name = "UpDownNoOfmin";
            this.UpDownNoOfmin.Size = new System.Drawing.Size(32, 20);
            this.UpDownNoOfmin.TabIndex = 14;
            this.UpDownNoOfmin.Value = new System.Decimal(new int[] {
							3,
							0,
							0,
							0});
            // 
            // cbCheckEvery
            // 
            this.cbCheckEvery.Location = new System.Drawing.Point(20, 117);
            this.cbCheckEvery.Name = "cbCheckEvery";
            this.cbCheckEvery.Size = new System.Drawing.Size(192, 24);
            this.cbCheckEvery.TabIndex = 13;
            this.cbCheckEvery.Text = "Check for new messages every";
            this.cbCheckEvery.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // cbPlaySound
            // 
            this.cbPlaySound.Location = new System.Drawing.Point(20, 51);
            this.cbPlaySound.Name = "cbPlaySound";
            this.cbPlaySound.Size = new System.Drawing.Size(344, 24);
            this.cbPlaySound.TabIndex = 12;
            this.cbPlaySound.Text = "Play sound when new message arrives.";
            // 
            // cbRecMsgAtStartup
            // 
            this.cbRecMsgAtStartup.Location = new System.Drawing.Point(20, 85);
            this.cbRecMsgAtStartup.Name = "cbRecMsgAtStartup";
            this.cbRecMsgAtStartup.Size = new System.Drawing.Size(344, 24);
            this.cbRecMsgAtStartup.TabIndex = 11;
            this.cbRecMsgAtStartup.Text = "Receive messages at startup.";
            // 
            // ProxyTab
            // 
            this.ProxyTab.Controls.Add(this.ctrlProxySetting1);
            this.ProxyTab.Location = new System.Drawing.Point(4, 22);
            this.ProxyTab.Name = "ProxyTab";
            this.ProxyTab.Size = new System.Drawing.Size(456, 397);
            this.ProxyTab.TabIndex = 11;
            this.ProxyTab.Text = "Connection";
            this.ProxyTab.ToolTipText = "Configure Proxy Settings";
            // 
            // ctrlProxySetting1
            // 
            this.ctrlProxySetting1.Location = new System.Drawing.Point(60, 16);
            this.ctrlProxySetting1.Name = "ctrlProxySetting1";
            this.ctrlProxySetting1.Size = new System.Drawing.Size(336, 250);
            this.ctrlProxySetting1.TabIndex = 0;
            // 
            // Preference
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(467, 471);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.PreferencetabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Preference";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Preference_Load);
            this.GeneralTab.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.EmailTab.ResumeLayout(false);
            this.TranslatoreTab.ResumeLayout(false);
            this.AutoPanel.ResumeLayout(false);
            this.LayoutTab.ResumeLayout(false);
            this.FromTab.ResumeLayout(false);
            this.PreferencetabControl.ResumeLayout(false);
            this.SignatureTab.ResumeLayout(false);
            this.ReceiveTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UpDownNoOfmin)).EndInit();
            this.ProxyTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Closes the dialog. The designer sets this button's DialogResult to Cancel and makes it
        /// the form's CancelButton, so the caller sees Cancel and Esc closes the dialog too.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure stops the handler. The order is: the
        /// shared lock, the send-email fields, the signature length, then the proxy values. Only a
        /// full pass sets DialogResult.OK.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // If the lock cannot be taken, the dialog closes as Cancel, so no preference change is
            // reported as accepted.
            if (LostPreferenceMutex())
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            // An empty string means the email fields are valid. Any other text is the combined
            // list of problems.
            string message = ValidateSendEmailOptions();
            if (message != "")
            {
                App.Instance.UserError(this, message);
                return;
            }

            // Signatures are limited to 50 characters. The tab stays at index 2 (General 0, From
            // 1, Signature 2) because the removed email tab came after it, so index 2 still shows
            // the signature box.
            if (tbSignature.Text.Length > 50)
            {
                App.Instance.UserError(this, "Maximum 50 charatcters are allowed in signature");
                PreferencetabControl.SelectedIndex = 2;
                tbSignature.Focus();
                return;
            }

            // The proxy control's values are copied into its proxy object and validated before
            // they replace App.Pref.ProxySettings. This is the only preference the handler writes
            // to App.Pref.
            if (this.ctrlProxySetting1.proxy != null)
            {
                string messsage = "";
                
              
                ctrlProxySetting1.PopulateValues();
                if (ctrlProxySetting1.proxy.ValidateProxySettings(out messsage) == false)
                {
                    App.Instance.UserInfo(this, messsage);
                    return;
                }
                App.Pref.ProxySettings = ctrlProxySetting1.proxy;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        private void checkBox8_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the minutes box usable only while periodic checking is on. Checking the box at
        /// load time raises this handler, so a saved interval is shown enabled.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbCheckEvery.Checked)
            {
                this.UpDownNoOfmin.Enabled = true;
            }
            else
            {
                this.UpDownNoOfmin.Enabled = false;
            }
        }

        /// <summary>
        /// Loads in a set order: control values, then the abbreviation list, then the sender list.
        /// After that it removes the email tab. The index of the proxy tab is found only after that
        /// removal, so it matches the visible tabs.
        /// </summary>
        private void Preference_Load(object sender, System.EventArgs e)
        {
            // Lock release only applies in network mode. It is greyed out when App.nw is false.
            if (App.nw == false)
            {
                btnReleaseLocks.Enabled = false;
            }
            PopulateControlWithValues();
            PopulateAbbreviationList();
            PopulateFromList();
            this.PreferencetabControl.TabPages.Remove(this.EmailTab);
            // For an unactivated product, the search runs from the last tab backwards and selects
            // the proxy tab. With the email tab gone the tabs are General, From, Signature,
            // Layout, Translator, Receive and Connection, so proxytabindex becomes 6.
            if (!App.Instance.User.IsProductActivated)
            {
                for (int i = PreferencetabControl.TabPages.Count - 1; i >= 0; i--)
                {
                    if (this.PreferencetabControl.TabPages[i].Name.ToLower() == "proxytab")
                    {
                        proxytabindex = i;
                        PreferencetabControl.SelectedIndex = i;
                        break;
                    }
                }
            }
            form_loaded = true;
        }

        /// <summary>
        /// Fills the abbreviation list view from t_abbreviation, longest replace word first. Column
        /// 0 is the id, column 1 the text to replace and column 2 the replacement. The id is kept
        /// in each item's Tag so that later edits can update the right row.
        /// </summary>
        private void PopulateAbbreviationList()
        {
            IDbConnection DBCon;
            IDbCommand dbcmd;
            IDataReader reader;

            string strSql = "";

            strSql = "select * from t_abbreviation order by len(replaceword) desc";

            DBCon = DatabaseManager.Instance.CreateDbConnection();
            dbcmd = DatabaseManager.Instance.CreateCommand(strSql, DBCon); ;
            dbcmd.CommandType = CommandType.Text;

            reader = dbcmd.ExecuteReader();

            // The reader is closed in finally so a read error does not leave it open. The
            // connection is handed back to DatabaseManager only after the reader is done.
            try
            {
                while (reader.Read())
                {
                    ListViewItem item1 = new ListViewItem(reader.GetString(1));
                    item1.SubItems.Add(reader.GetString(2));
                    item1.Tag = Convert.ToInt32(reader[0]);
                    AbbrivateListView.Items.Add(item1);
                }
            }
            finally
            {
                reader.Close();
                reader.Dispose();
            }

            DatabaseManager.Instance.CloseDbConnection(DBCon);

        }

        /// <summary>
        /// Only ever checks a box and never clears one. This works because every target box starts
        /// unchecked from the designer, so a false value simply leaves it unchecked.
        /// </summary>
        private void PopulateControl(CheckBox Cb, bool cbValue)
        {
            if (cbValue == true)
            {
                Cb.Checked = true;
            }
        }

        /// <summary>
        /// Copies App.Pref into the controls. Settings that enable other controls, such as the
        /// preview pane, the polling box and the signature box, decide whether their dependent
        /// controls are enabled.
        /// </summary>
        private void PopulateControlWithValues()
        {
            PopulateControl(cbAllowMsgGreater160, App.Pref.Allow_Message_Greater_160_Charecter);
            PopulateControl(cbShowSummary, App.Pref.Show_Summary_At_Startup);
            PopulateControl(cbAuthentication, App.Pref.Authentication_Required);
            PopulateControl(cbFolderBar, App.Pref.Show_Folder_Bar);
            PopulateControl(cbFolderList, App.Pref.Show_Folder_List);
            PopulateControl(cbStatusBar, App.Pref.Show_Status_Bar);
            PopulateControl(cbToolBar, App.Pref.Show_Tool_Bars);

            PopulateControl(cbShowPreview, App.Pref.Show_preview);
            PopulateControl(cbShowPreviewHeader, App.Pref.Show_Preview_Header);


            PopulateControl(cbSignature, App.Pref.Add_Signature);
            tbSignature.Text = App.Pref.SignatureText;
            tbSignature.Enabled = cbSignature.Checked;

            if (App.Pref.Show_preview)
            {
                rbBelowMsg.Enabled = true;
                rbBesideMsg.Enabled = true;
                cbShowPreviewHeader.Enabled = true;
            }
            else
            {
                rbBelowMsg.Enabled = false;
                rbBesideMsg.Enabled = false;
                cbShowPreviewHeader.Enabled = false;
            }
            // Exactly one layout radio button is checked: beside when Show_Preview_Beside is true,
            // and below otherwise.
            if (App.Pref.Show_Preview_Beside == true)
            {
                rbBesideMsg.Checked = true;
            }
            else
            {
                rbBelowMsg.Checked = true;
            }
            PopulateControl(cbAutoArreviation, App.Pref.Auto_Abbreviation);
            PopulateControl(cbPlaySound, App.Pref.Play_Sound_On_New_msg);
            PopulateControl(cbRecMsgAtStartup, App.Pref.Receive_Message_At_Startup);

            // A Check_After_Minute of 0 means polling is off, so the box stays unchecked and the
            // minutes show the minimum of 1. A positive value below the minimum is raised to it.
            // For example, 5 checks the box and shows 5.
            if (App.Pref.Check_After_Minute == 0)
            {
                PopulateControl(cbCheckEvery, false);
                UpDownNoOfmin.Value = UpDownNoOfmin.Minimum;
            }
            else
            {
                PopulateControl(cbCheckEvery, true);
                if ((decimal)App.Pref.Check_After_Minute >= UpDownNoOfmin.Minimum)
                {
                    UpDownNoOfmin.Value = (decimal)App.Pref.Check_After_Minute;
                }
                else
                {
                    UpDownNoOfmin.Value = UpDownNoOfmin.Minimum;
                }
            }
            PopulateControl(cbDeleteServer, App.Pref.Delete_Msg_From_Server);
            this.txtFromAddress.Text = App.Pref.FromAddress;
            this.txtSubject.Text = App.Pref.EmailSubject;

        }

        /// <summary>
        /// Handles changes to cbShowPreview. The pane position and header options only make sense
        /// while the preview pane is shown, so they are enabled and disabled together.
        /// </summary>
        private void checkBox18_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbShowPreview.Checked)
            {
                rbBelowMsg.Enabled = true;
                rbBesideMsg.Enabled = true;
                cbShowPreviewHeader.Enabled = true;

            }
            else
            {
                rbBelowMsg.Enabled = false;
                rbBesideMsg.Enabled = false;
                cbShowPreviewHeader.Enabled = false;
            }
        }

        private void tabPage1_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Deletes the selected abbreviation by its Replace text, after the lock is taken and the
        /// user confirms. The row is then removed from the view. Nothing happens if there is no
        /// selection.
        /// </summary>
        private void btnRemoveAbbrivate_Click(object sender, System.EventArgs e)
        {
            if (AbbrivateListView.SelectedItems.Count > 0)
            {
                if (LostPreferenceMutex())
                {
                    return;
                }
                if (MessageBox.Show(this, "Are you sure you want to remove the selected item.", "Delete Confirmation", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // The database row is deleted first and the list item afterwards, so the view
                    // never shows an entry that was removed from the view but left in storage.
                    Abbreviat.DeleteAbbreviation(AbbrivateListView.SelectedItems[0].Text);
                    AbbrivateListView.Items.RemoveAt(AbbrivateListView.SelectedItems[0].Index);
                    this.btnAddArrivate.Text = "Add";
                }
            }
            else
            {
                App.Instance.UserInfo(this, "Please select an item to remove.");

            }
        }

        /// <summary>
        /// Opens the Translator dialog for a new pair. A Replace text that is already present is
        /// refused. Otherwise the pair is saved and appended to the view with the new id as Tag.
        /// The view is sorted by length only when it is next reloaded.
        /// </summary>
        private void btnAddArrivate_Click(object sender, System.EventArgs e)
        {
            if (LostPreferenceMutex())
            {
                return;
            }
            using (Translator trans = new Translator())
            {
                DialogResult ret = trans.ShowDialog();

                if (ret == DialogResult.OK)
                {
                    // The duplicate check uses the trimmed text, the same text that is saved, so
                    // entries differing only by spaces count as the same.
                    if (Abbreviat.DuplicateAbbreviation(trans.tbReplace.Text.Trim()) == true)
                    {
                        App.Instance.UserError(this, "Abbreviation already added to the dictionary. Please add a different abbreviation.");
                        return;
                    }
                    Abbreviat.AddAbbreviation(trans.tbReplace.Text.Trim(), trans.tbWith.Text.Trim());
                    ListViewItem item1 = new ListViewItem(trans.tbReplace.Text.Trim());
                    item1.SubItems.Add(trans.tbWith.Text.Trim());
                    // AbbreviationId is read after AddAbbreviation, so it carries the id the insert
                    // produced. Later edits use that id.
                    item1.Tag = Abbreviat.AbbreviationId;
                    AbbrivateListView.Items.Add(item1);
                    item1 = null;
                }
            }
        }

        private void cbAutoArreviation_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void tbReplace_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.btnAddArrivate.Text = "Add";
        }

        /// <summary>
        /// Rebinds the sender list to FromTable. The selection handler is detached during
        /// rebinding, so the binding cannot copy a half-bound row into the edit box. Afterwards the
        /// list is deselected and the captions return to Add and Remove.
        /// </summary>
        private void PopulateFromList()
        {
            this.lbFrom.SelectedIndexChanged -= new System.EventHandler(this.lbFrom_SelectedIndexChanged);
            this.lbFrom.DataSource = this.ObjFrom.FromTable;
            this.lbFrom.DisplayMember = "smsfrom";
            this.lbFrom.ValueMember = "from_id";
            this.btnAddFrom.Text = "Add";
            this.btnRemoveFrom.Text = "Remove";
            this.lbFrom.SelectedIndexChanged += new System.EventHandler(this.lbFrom_SelectedIndexChanged);

            // Setting the index to -1 after the handler is reattached runs it once. Because the
            // edit caption is not "Update", the handler clears tbFrom and cbMobile.
            this.lbFrom.SelectedIndex = -1;
            tbFrom.Text = "";
            this.btnAddFrom.Text = "Add";
            this.btnRemoveFrom.Text = "Remove";
        }

        /// <summary>
        /// Copies the selected sender name and its mobile flag into the edit controls only while an
        /// edit is in progress. In every other case, and whenever the selection is cleared, the
        /// controls are emptied.
        /// </summary>
        private void lbFrom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListBox lstbox = (ListBox)sender;
            if ((lstbox.SelectedIndex != -1) && (this.btnEditFrom.Text == "Update"))
            {
                tbFrom.Text = lstbox.Text;
                DataRowView dr = (DataRowView)this.lbFrom.SelectedItem;
                this.cbMobile.Checked = this.ObjFrom.IsMobile(dr["smsfrom"].ToString());
            }
            else
            {
                tbFrom.Text = "";
                this.cbMobile.Checked = false;
            }


        }
        /// <summary>
        /// Runs the offline checks for a sender name. It rejects blank names. It passes a text name
        /// to Originator.Validate, which reports problems by throwing. A mobile number must match
        /// the digit pattern. It returns false after telling the user why.
        /// </summary>
        private bool ValidateFrom()
        {

            string strfrom = tbFrom.Text.Trim();
            if (strfrom == "")
            {
                App.Instance.UserWarning(this, "Sender Name cannot be empty.");
                return false;
            }

            if (this.cbMobile.Checked == false)
            {
                try
                {
                    Originator.Validate(strfrom);
                }
                catch (Exception ex)
                {
                    App.Instance.UserError(this, ex.Message);
                    return false;
                }
            }
            string strmessage;
            // A mobile number must have a first digit from 1 to 9 followed by 7 to 14 digits, 8 to
            // 15 digits in all. For example, 0123456789 fails on its leading zero, and 1234567
            // fails for having only seven digits.
            if (this.cbMobile.Checked == true && !Regex.IsMatch(strfrom, "^[1-9]{1}[0-9]{7,14}$"))
            {
                strmessage = "Invalid Mobile Number.\n";
                strmessage = strmessage + "Mobile Number should be between 8 and 15 characters long.\n";
                strmessage = strmessage + "Mobile Number should contain only numeric values.\n";
                strmessage = strmessage + "Mobile Number cannot start with 0.\n";

                App.Instance.UserWarning(this, strmessage);
                return false;
            }

            return true;
        }



        /// <summary>
        /// Adds a sender name. The steps are: take the lock, run the local checks, confirm the
        /// connection, then ask the server. Only then is the name stored, so a name is never saved
        /// offline or after the server has refused it. AddFrom returns false for a name that
        /// already exists.
        /// </summary>
        private void btnAddFrom_Click(object sender, System.EventArgs e)
        {

            if (LostPreferenceMutex())
            {
                return;
            }
            if (ValidateFrom() == false)
            {
                return;
            }
            string strfrom = tbFrom.Text.Trim();

            if (InternetConnection.DetermineConnectedState() == false)
            {

                System.Windows.Forms.MessageBox.Show(App.InternetConnectionErrorMessage);
                return;
            }
            if (this.isValidSenderName(strfrom) == false)
            {
                System.Windows.Forms.MessageBox.Show("From Name not accepted by Melbevik Server.");
                return;
            }

            if (this.ObjFrom.AddFrom(strfrom, this.cbMobile.Checked) == false)
            {
                App.Instance.UserWarning(this, "From " + this.tbFrom.Text.Trim() + " already exist. Please try other from name.");
                return;
            }
            this.ResetControls();
            this.PopulateFromList();
        }
        /// <summary>
        /// Asks the messaging service whether a sender name is acceptable while a status window is
        /// shown. The parameters are the user name, the password and the candidate name, in that
        /// order. The base address comes from the registry, with a built-in default.
        /// </summary>
        private bool isValidSenderName(String name)
        {
            bool retVal = false;
            StatusForm msg = new StatusForm();
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                string ErrorMessage = "";
                msg.Show();
                msg.Refresh();

                ArrayList Params = new ArrayList();
                Params.Add(App.Instance.User.UserName);
                Params.Add(App.Instance.User.Password);
                Params.Add(name);
                string baseurl = RegistryManager.Instance.GetStringValue("baseURL", "https://dmp.melbevik.example/");

                string surl = baseurl + "services/ServiceEndPoint.aspx" ;

                // Call the called service 
                string result = NetworkUtil.CallServiceEndPoint(Params, "IsValidSenderName", surl);

                // An empty reply leaves the result false. Otherwise ProcessResult supplies the
                // boolean, and any error message it returns overrides that result with false.
                if (result != "")
                {
                    retVal = (bool)NetworkUtil.ProcessResult(result, out ErrorMessage);
                    if (ErrorMessage != "")
                    {
                        App.Instance.UserError(null, ErrorMessage);
                        return false;
                    }
                }

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
                retVal = false;
                // Could not Get Status

            }
            finally
            {
                // The status window is closed in finally, so it also disappears after an exception
                // or an early return.
                msg.Close();
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return retVal;
        }

        /// <summary>
        /// While an edit is in progress this button's caption is "Cancel", and clicking it only
        /// leaves edit mode. Otherwise it deletes the selected sender name, matched by its
        /// displayed text, after the user confirms.
        /// </summary>
        private void btnRemoveFrom_Click(object sender, System.EventArgs e)
        {

            if (this.btnRemoveFrom.Text == "Cancel")
            {

                this.ResetControls();
                return;
            }

            if (this.lbFrom.SelectedIndex == -1)
            {
                App.Instance.UserInfo(this, "Please select a sender name to remove.");
                return;
            }

            if (LostPreferenceMutex())
            {
                return;
            }

            if (MessageBox.Show(this, "Are you sure you want to delete the selected sender name?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.ObjFrom.DeleFrom(lbFrom.Text);
                this.ResetControls();
                this.PopulateFromList();
            }

        }
        /// <summary>
        /// Returns the From tab to its idle state: Add enabled, captions Remove and Edit, and
        /// nothing selected. Clearing the selection also runs lbFrom_SelectedIndexChanged.
        /// </summary>
        private void ResetControls()
        {
            this.btnRemoveFrom.Text = "Remove";
            this.btnEditFrom.Text = "Edit";
            this.btnAddFrom.Enabled = true;
            this.tbFrom.Text = "";
            this.cbMobile.Checked = false;
            this.lbFrom.SelectedIndex = -1;
        }
        /// <summary>
        /// Works in two steps. The first click on "Edit" copies the selected name into the edit
        /// box, disables Add and changes the captions to Update and Cancel. The second click, on
        /// "Update", runs the same lock, local and online checks as Add. It then rewrites the row
        /// that is selected at that moment, found by its from_id.
        /// </summary>
        private void btnEditFrom_Click(object sender, System.EventArgs e)
        {

            if (this.btnEditFrom.Text == "Edit")
            {
                if (this.lbFrom.SelectedIndex == -1)
                {
                    App.Instance.UserWarning(this, "Please select a sender name to edit...");
                    return;
                }
                this.btnAddFrom.Enabled = false;
                this.btnRemoveFrom.Text = "Cancel";
                this.btnEditFrom.Text = "Update";
                this.tbFrom.Text = this.lbFrom.Text;
                DataRowView dr = (DataRowView)this.lbFrom.SelectedItem;
                this.cbMobile.Checked = this.ObjFrom.IsMobile(dr["smsfrom"].ToString());
            }
            else
            {
                if (LostPreferenceMutex())
                {
                    return;
                }
                if (ValidateFrom() == false)
                {
                    return;
                }
                string strfrom = tbFrom.Text.Trim();

                if (InternetConnection.DetermineConnectedState() == false)
                {

                    System.Windows.Forms.MessageBox.Show(App.InternetConnectionErrorMessage);
                    return;
                }
                if (this.isValidSenderName(strfrom) == false)
                {
                    System.Windows.Forms.MessageBox.Show("From Name not accepted by Melbevik Server.");
                    return;
                }

                // The row is taken from the current selection, not from the one selected when
                // editing began. Choosing another name while editing makes that name the target.
                DataRowView dr = (DataRowView)this.lbFrom.SelectedItem;
                this.ObjFrom.UpdateFrom(dr["from_id"].ToString(), this.tbFrom.Text.Trim(), this.cbMobile.Checked);
                this.ResetControls();
                this.PopulateFromList();
            }
        }

        private void tbFrom_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// The signature text can only be edited while the signature is set to be added to
        /// messages.
        /// </summary>
        private void cbSignature_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbSignature.Checked)
            {
                tbSignature.Enabled = true;
            }
            else
            {
                tbSignature.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the Edit button in the abbreviation panel. It shares DoEdit with a double-click
        /// on a list row.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            DoEdit();
        }
        /// <summary>
        /// Edits the selected abbreviation in the Translator dialog, with the dialog prefilled from
        /// the row. If the pair is accepted, it is checked against the others, saved by the id held
        /// in the row's Tag, and put back into the Abbreviations dictionary under its new Replace
        /// text.
        /// </summary>
        private void DoEdit()
        {
            if (AbbrivateListView.SelectedItems.Count > 0)
            {

                if (LostPreferenceMutex())
                {
                    return;
                }

                using (Translator trans = new Translator())
                {
                    trans.tbReplace.Text = AbbrivateListView.SelectedItems[0].Text;
                    trans.tbWith.Text = AbbrivateListView.SelectedItems[0].SubItems[1].Text;
                    DialogResult ret = trans.ShowDialog();
                    if (ret == DialogResult.OK)
                    {
                        // The old Replace text is passed along with the new pair, so that keeping an
                        // entry unchanged is not reported as a duplicate of itself.
                        if (Abbreviat.IsAbbreviationPresent(AbbrivateListView.SelectedItems[0].Text, trans.tbReplace.Text.Trim(), trans.tbWith.Text.Trim()) == true)
                        {
                            App.Instance.UserError(this, "Abbreviation already added to the dictionary. Please add a different abbreviation.");
                            return;
                        }
                        Abbreviat.UpdateAbbreviation(trans.tbReplace.Text.Trim(), trans.tbWith.Text.Trim(), int.Parse(AbbrivateListView.SelectedItems[0].Tag.ToString()));

                        //Update the dictionary
                        Abbreviat.Abbreviations.Remove(trans.tbReplace.Text.Trim());
                        Abbreviat.Abbreviations.Add(trans.tbReplace.Text.Trim(), trans.tbWith.Text.Trim());



                        // A new item replaces the old one at the same index with the same Tag. This
                        // keeps the row's position and its database id.
                        ListViewItem item1 = new ListViewItem(trans.tbReplace.Text.Trim());
                        item1.SubItems.Add(trans.tbWith.Text.Trim());
                        item1.Tag = AbbrivateListView.SelectedItems[0].Tag;
                        int i = AbbrivateListView.SelectedItems[0].Index;
                        AbbrivateListView.SelectedItems[0].Remove();
                        AbbrivateListView.Items.Insert(i, item1);



                    }
                }
            }
            else
            {
                App.Instance.UserInfo(this, "Please select an item to edit.");

            }
        }

        private void PopulateSMTPTab()
        {
            this.EmailTab.Controls.Add(email_pref);

            email_pref.Visible = false;
        }

        /// <summary>
        /// Repaints and then enforces activation. Once loading has finished, an unactivated product
        /// is sent back to the proxy tab whenever another tab is picked. Setting the index here
        /// runs this handler again, and that second run passes because the index then equals
        /// proxytabindex.
        /// </summary>
        private void PreferencetabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.Refresh();
            if (!App.Instance.User.IsProductActivated && this.form_loaded == true && this.PreferencetabControl.SelectedIndex != proxytabindex)
            {
                App.Instance.UserInfo(this, "Please activate e-txt to use this option.");
                PreferencetabControl.SelectedIndex = proxytabindex;
                return;
            }
            if ((this.PreferencetabControl.TabPages[this.PreferencetabControl.SelectedIndex].Name == "EmailTab"))
            {

                if (App.Instance.getEmailPreference() == null)
                {
                    CSmtpPref SmtpPref = App.Instance.CreateEmailPreference(email_pref.LoadSMTPPreferences());
                    if (App.Instance.getEmailPreference() != null)
                    {
                        if (SmtpPref.EmailPreference.status_String == "Success")
                        {
                            lblStatus.Visible = false;
                            email_pref.PopulatePreferences(SmtpPref.EmailPreference);
                            email_pref.Visible = true;
                        }
                        else
                        {
                            this.lblStatus.Text = SmtpPref.EmailPreference.status_String;
                        }
                    }
                }
                else if (App.Instance.getEmailPreference().LastAssignedTime() >= 3)
                {
                    CSmtpPref SmtpPref = App.Instance.CreateEmailPreference(email_pref.LoadSMTPPreferences());
                    if (App.Instance.getEmailPreference() != null)
                    {
                        if (SmtpPref.EmailPreference.status_String == "Success")
                        {
                            lblStatus.Visible = false;
                            email_pref.PopulatePreferences(SmtpPref.EmailPreference);
                            email_pref.Visible = true;
                        }
                        else
                        {
                            this.lblStatus.Text = SmtpPref.EmailPreference.status_String;
                        }
                    }

                }
                else
                {
                    lblStatus.Visible = false;
                    email_pref.PopulatePreferences(App.Instance.getEmailPreference().EmailPreference);
                    email_pref.Visible = true;

                }


            }
        }

        /// <summary>
        /// Handles a double-click on an abbreviation row in the same way as the Edit button.
        /// </summary>
        private void AbbrivateListView_DoubleClick(object sender, System.EventArgs e)
        {
            DoEdit();
        }

        /// <summary>
        /// Tries to take the shared Preference lock through the network lock helper. It returns
        /// true, after telling the user, when another user holds the lock. Every handler that
        /// writes preferences, sender names or abbreviations calls this first and stops on true.
        /// </summary>
        private bool LostPreferenceMutex()
        {
            if (LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance, "Preference", App.Instance.mutex_Preference_Key, false, "", 0) == false)
            {
                App.Instance.UserError(this, "You will not be able to save preferences as they are being edited by another user. Please try again later.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// The button is disabled while the release runs, so repeated clicks cannot start a second
        /// release at the same time.
        /// </summary>
        private void btnReleaseLocks_Click(object sender, System.EventArgs e)
        {
            btnReleaseLocks.Enabled = false;
            this.ForceRelease_NetworkLocks();
            btnReleaseLocks.Enabled = true;
        }
        /// <summary>
        /// After a yes/no confirmation, it resets every t_mutex row except the Preference lock,
        /// clearing its flag, key and message. Leaving the Preference lock in place means this
        /// dialog's own lock and any other editor's hold on preferences are unaffected.
        /// </summary>
        private void ForceRelease_NetworkLocks()
        {
            DialogResult res = App.Instance.UserYesNo(this, "Make sure no user is active in critiacal process...\nAre you sure you want to clear all locks?");
            if (res == DialogResult.Yes)
            {
                //Force to clear mutex table
                DatabaseManager DBMan = DatabaseManager.Instance;
                System.Data.IDbConnection con = DBMan.CreateDbConnection();
                System.Data.IDbCommand cmd = DBMan.CreateCommand();
                cmd.Connection = con;
                try
                {
                    cmd.CommandText = string.Format("UPDATE t_mutex set mutex=0,mutexkey='',message='' where mutexname<>'Preference'"); //Do not update preference mutex
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception er)
                {
                    App.Instance.UserError(this, er.Message);
                    return;
                }
                finally
                {
                    cmd.Dispose();
                    DatabaseManager.Instance.CloseDbConnection(con);
                }
                MessageBox.Show("All locks has been cleared...", "e-txt");

            }


        }
        /// <summary>
        /// Leaving both email fields blank is valid. Filling either one requires a well-formed from
        /// address and a non-blank subject, and the messages for both problems are joined with
        /// newlines.
        /// </summary>
        private string ValidateSendEmailOptions()
        {
            string Message = "";
            if (txtFromAddress.Text.Trim() == "" && txtSubject.Text.Trim() == "")
            {
                //user wants to use smtp preferences so don't validate
                return Message;
            }

            if (txtFromAddress.Text.Trim() != "" || txtSubject.Text.Trim() != "")
            {

                string emailmatch = @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";
                Regex rxemailmatch = new Regex(emailmatch);
                if (rxemailmatch.IsMatch(txtFromAddress.Text) == false)
                {
                    Message = Message + "Please enter valid email address.\n";
                }

                if (this.txtSubject.Text.Trim() == "")
                {
                    Message = Message + "Email subject cannot be blank.\n";

                }

            }
            return Message;
        }




    }
}
