/*
 * Runs a four-step ordering wizard inside one form by showing one of four panels at a time, with
 * the byte iActivePanel recording the step that Next and Prev move between. When the form is first
 * activated, the MOService web service is asked for the user's current account; if there is none,
 * the plan list is loaded into cboMessageType. Each plan change recomputes fees and VAT through
 * SetValues. Step 3 asks the service for free numbers and lays out either a number picker, a
 * contact form or a keyword box. Step 4 validates the card and either assigns a number or places
 * an order, then records the outcome in the local database.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Web;
using System.Globalization;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The counters, fee fields and datasets below are shared by the step methods, so they must run
	/// in the order the wizard reaches them: SetValues before ShowCreditCardPage, and
	/// ShowCreditCardPage before ShowFinishPage.
	/// </summary>
	public class OrderMOWizard : System.Windows.Forms.Form
	{
		private string strInterntNotAvailableMsg = "Could not connect to Internet. Please try again later.\nIf e-txt can not connect to the Internet, please configure your firewall to allow e-txt access.";
		internal System.Windows.Forms.Button btnNext;
		internal System.Windows.Forms.Button btnPrev;
		/// <summary>
		/// Current step: 1 is the intro panel (Panel1), 2 is the plans (Panel2), 3 is numbers and
		/// payment (Panel3), and 4 is the result (Panel4); btnNext_Click never raises it past 4.
		/// </summary>
		byte iActivePanel = (byte) 0;
		internal System.Windows.Forms.Panel Panel3;
		internal System.Windows.Forms.GroupBox GroupBox3;
		internal System.Windows.Forms.Panel panelCont;
		internal System.Windows.Forms.TextBox tbCont_SpIns;
		internal System.Windows.Forms.TextBox tbCont_PhoneNo;
		internal System.Windows.Forms.TextBox tbCont_EmailId;
		internal System.Windows.Forms.Label Label23;
		internal System.Windows.Forms.Label Label22;
		internal System.Windows.Forms.Label Label11;
		internal System.Windows.Forms.Panel panelPayment;
		internal System.Windows.Forms.PictureBox PictureBox2;
		internal System.Windows.Forms.GroupBox grpPaymentDetails;
		internal System.Windows.Forms.Label Label21;
		internal System.Windows.Forms.Label Label20;
		internal System.Windows.Forms.Label Label19;
		internal System.Windows.Forms.Label Label18;
		internal System.Windows.Forms.Label Label17;
		internal System.Windows.Forms.Label Label16;
		internal System.Windows.Forms.TextBox tbIssueNo;
		internal System.Windows.Forms.Label Label15;
		/// <summary>
		/// Bounds for the year lists built in the constructor; only CardStartYearMin and
		/// CardStartYearMax are named, and the other two bounds are literals there.
		/// </summary>
		private const int CardStartYearMin = 1996;
		private const int CardStartYearMax = 2015;
		internal System.Windows.Forms.ComboBox cboExpiry_Year;
		internal System.Windows.Forms.ComboBox cboExpiry_Month;
		internal System.Windows.Forms.ComboBox cboValidFrom_Year;
		internal System.Windows.Forms.ComboBox cboValidFrom_Month;
		internal System.Windows.Forms.Label Label14;
		internal System.Windows.Forms.TextBox tbCardHoldersName;
		internal System.Windows.Forms.Label Label13;
		internal System.Windows.Forms.TextBox tbCardNo;
		internal System.Windows.Forms.Label Label12;
		internal System.Windows.Forms.ComboBox cboPhoneList;
		internal System.Windows.Forms.Label lblAvailablePhoneNo;
		private System.Windows.Forms.Label lblAvailableMOInfo;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.Button btnCancel;
		internal System.Windows.Forms.Panel Panel4;
		internal System.Windows.Forms.Label Label4;
		internal System.Windows.Forms.Panel Panel2;
		internal System.Windows.Forms.GroupBox GroupBox1;
		internal System.Windows.Forms.Label lblMonthlyRent;
		internal System.Windows.Forms.Label lblSetupFee;
		internal System.Windows.Forms.Label lblDescription;
		internal System.Windows.Forms.TextBox tbKeyword;
		internal System.Windows.Forms.Label lblKeyword;
		internal System.Windows.Forms.Label Label10;
		internal System.Windows.Forms.Label Label9;
		internal System.Windows.Forms.Label Label5;
		internal System.Windows.Forms.ComboBox cboMessageType;
		internal System.Windows.Forms.ComboBox comboBoxCurrency;
	    internal System.Windows.Forms.PictureBox PictureBox1;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.GroupBox groupAvailablePlans;
		internal System.Windows.Forms.Label lblInfo;
		
		/// <summary>
		/// These fee values are already converted by the selected currency rate in SetValues, and
		/// SetupFee and MonthlyRent include their VAT parts.
		/// </summary>
		private decimal SetupFee = 0.0M;
		private decimal MonthlyRent = 0.0M;
		/// <summary>
		/// SetupFee plus MonthlyRent rounded to 2 places, shown by ShowTotalCost.
		/// </summary>
		private decimal TotalCost = 0.0M;
		
		/// <summary>
		/// VAT shares of the two fees, subtracted in SetValues to get the ex-VAT labels and summed
		/// in ShowTotalCost.
		/// </summary>
		private decimal vat_SetupFee = 0.0M;
		private decimal vat_MonthlyRent = 0.0M;
		
		internal System.Windows.Forms.GroupBox grpAvailPhone;
		
		/// <summary>
		/// Plan list from the service; it stays null until RetreiveMOAccountList succeeds, and that
		/// null acts as the guard against loading it twice.
		/// </summary>
		private DataSet DSMOAccountList = null;
		/// <summary>
		/// Trimmed keyword taken when leaving step 2, or the new keyword in the shared retry path;
		/// StoreMODetails saves it.
		/// </summary>
		private string KeyWord = "";
		private System.Windows.Forms.Label lblUsage;
		private System.Windows.Forms.TextBox tbNewKeyword;
		private System.Windows.Forms.Label lblTransactionResult;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		
		/// <summary>
		/// Filled by RetreiveMoNumbers through out parameters; only DSNumbers is read afterwards.
		/// </summary>
		private DataSet DSNumbers=null;
		private DataSet DSKeywords=null;
		
		private System.Windows.Forms.Panel Panel1;
		private System.Windows.Forms.RichTextBox rtfMO_CurrentAccountInfo;
		internal System.Windows.Forms.Label lblMOStatus;
		/// <summary>
		/// Becomes true once account details or a plan list have been fetched, so
		/// OrderMOWizard_Activated stops re-fetching each time the form is activated.
		/// </summary>
		private bool gotinfo = false;
		private string success_message = "";
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox txtCCV;
        /// <summary>
        /// Built once in the constructor; every MOService proxy created in this form takes its Url
        /// from here.
        /// </summary>
        private string moservurl = "";
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set by txtCCV_KeyDown and read by txtCCV_KeyPress, which fires next for the same
        /// keystroke.
        /// </summary>
        private bool nonNumberEntered = false;
        
		/// <summary>
		/// InitializeComponent must run first, because the lines after it refill combo boxes that
		/// the designer created.
		/// </summary>
		public OrderMOWizard()
		{
			InitializeComponent();
			
			//------>Message print.
			success_message = "Thank you for your order.\n\n\nYou will be contacted shortly regarding your order and will be sent an invoice and order confirmation via e-mail.";
			success_message += "\n\n\n\nThis email will also contain the contract which will govern the use of the number.\n\n\n\nThank you for using e-txt.";
            // The service address is the baseServiceURL value read through RegistryManager, with
            // moservice.asmx appended.
            moservurl = RegistryManager.Instance.GetStringValue("baseServiceURL", "http://services.example/services/", "") + "moservice.asmx";
            cboValidFrom_Year.Items.Clear();
            cboExpiry_Year.Items.Clear();
            // Replaces the designer's two-digit year strings; for example, 1996 to 2006 gives a
            // blank item followed by ComboBoxObject items whose text is "96" through "06".
            PopulateYearComboBox(cboValidFrom_Year, CardStartYearMin, 2006);
            PopulateYearComboBox(cboExpiry_Year, 2005, CardStartYearMax);
            // Removes the blank item PopulateYearComboBox put first, so the first expiry choice is
            // the 2005 entry.
            cboExpiry_Year.Items.RemoveAt(0);
            // Appends a blank ComboBoxObject after the twelve designer month strings, as index 12.
            cboValidFrom_Month.Items.Add(new ComboBoxObject("", ""));
        }
        /// <summary>
        /// Adds a blank item first, then one item per year from yearMin to yearMax inclusive; the
        /// value is the full year and the text drops the first two characters, so 2012 shows as
        /// "12".
        /// </summary>
        private void PopulateYearComboBox(ComboBox comboBox, int yearMin, int yearMax)
        {
            comboBox.Items.Add(new ComboBoxObject("", ""));
            for (int i = yearMin; i <= yearMax; i++)
            {
                string value = i.ToString();
                string text = i.ToString().Substring(2);
                comboBox.Items.Add(new ComboBoxObject(value, text));
            }
        }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the four stacked page panels and wires the button, key and form events; the two
		/// currency and plan SelectedIndexChanged handlers are not wired here but later in
		/// setEvents.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OrderMOWizard));
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrev = new System.Windows.Forms.Button();
			this.Panel3 = new System.Windows.Forms.Panel();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.panelCont = new System.Windows.Forms.Panel();
			this.tbCont_SpIns = new System.Windows.Forms.TextBox();
			this.tbCont_PhoneNo = new System.Windows.Forms.TextBox();
			this.tbCont_EmailId = new System.Windows.Forms.TextBox();
			this.Label23 = new System.Windows.Forms.Label();
			this.Label22 = new System.Windows.Forms.Label();
			this.Label11 = new System.Windows.Forms.Label();
			this.panelPayment = new System.Windows.Forms.Panel();
			this.PictureBox2 = new System.Windows.Forms.PictureBox();
			this.grpPaymentDetails = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.txtCCV = new System.Windows.Forms.TextBox();
			this.Label21 = new System.Windows.Forms.Label();
			this.Label20 = new System.Windows.Forms.Label();
			this.Label19 = new System.Windows.Forms.Label();
			this.Label18 = new System.Windows.Forms.Label();
			this.Label17 = new System.Windows.Forms.Label();
			this.Label16 = new System.Windows.Forms.Label();
			this.tbIssueNo = new System.Windows.Forms.TextBox();
			this.Label15 = new System.Windows.Forms.Label();
			this.cboExpiry_Year = new System.Windows.Forms.ComboBox();
			this.cboExpiry_Month = new System.Windows.Forms.ComboBox();
			this.cboValidFrom_Year = new System.Windows.Forms.ComboBox();
			this.cboValidFrom_Month = new System.Windows.Forms.ComboBox();
			this.Label14 = new System.Windows.Forms.Label();
			this.tbCardHoldersName = new System.Windows.Forms.TextBox();
			this.Label13 = new System.Windows.Forms.Label();
			this.tbCardNo = new System.Windows.Forms.TextBox();
			this.Label12 = new System.Windows.Forms.Label();
			this.grpAvailPhone = new System.Windows.Forms.GroupBox();
			this.tbNewKeyword = new System.Windows.Forms.TextBox();
			this.cboPhoneList = new System.Windows.Forms.ComboBox();
			this.lblAvailablePhoneNo = new System.Windows.Forms.Label();
			this.lblAvailableMOInfo = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.Panel4 = new System.Windows.Forms.Panel();
			this.lblTransactionResult = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.Panel2 = new System.Windows.Forms.Panel();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.rtfMO_CurrentAccountInfo = new System.Windows.Forms.RichTextBox();
			this.groupAvailablePlans = new System.Windows.Forms.GroupBox();
			this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.lblUsage = new System.Windows.Forms.Label();
			this.lblMonthlyRent = new System.Windows.Forms.Label();
			this.lblSetupFee = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.tbKeyword = new System.Windows.Forms.TextBox();
			this.lblKeyword = new System.Windows.Forms.Label();
			this.Label10 = new System.Windows.Forms.Label();
			this.Label9 = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.cboMessageType = new System.Windows.Forms.ComboBox();
			this.lblMOStatus = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.Panel3.SuspendLayout();
			this.GroupBox3.SuspendLayout();
			this.panelCont.SuspendLayout();
			this.panelPayment.SuspendLayout();
			this.grpPaymentDetails.SuspendLayout();
			this.grpAvailPhone.SuspendLayout();
			this.Panel4.SuspendLayout();
			this.Panel2.SuspendLayout();
			this.GroupBox1.SuspendLayout();
			this.groupAvailablePlans.SuspendLayout();
			this.Panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(356, 542);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(80, 24);
			this.btnNext.TabIndex = 12;
			this.btnNext.Text = "Next >>";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.Location = new System.Drawing.Point(268, 542);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(80, 24);
			this.btnPrev.TabIndex = 11;
			this.btnPrev.Text = "<< Prev";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// Panel3
			// 
			this.Panel3.Controls.Add(this.GroupBox3);
			this.Panel3.Controls.Add(this.Label3);
			this.Panel3.Location = new System.Drawing.Point(4, -6);
			this.Panel3.Name = "Panel3";
			this.Panel3.Size = new System.Drawing.Size(520, 537);
			this.Panel3.TabIndex = 15;
			// 
			// GroupBox3
			// 
			this.GroupBox3.Controls.Add(this.panelCont);
			this.GroupBox3.Controls.Add(this.panelPayment);
			this.GroupBox3.Controls.Add(this.grpAvailPhone);
			this.GroupBox3.Controls.Add(this.lblAvailableMOInfo);
			this.GroupBox3.Location = new System.Drawing.Point(8, 64);
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.Size = new System.Drawing.Size(512, 468);
			this.GroupBox3.TabIndex = 2;
			this.GroupBox3.TabStop = false;
			// 
			// panelCont
			// 
			this.panelCont.Controls.Add(this.tbCont_SpIns);
			this.panelCont.Controls.Add(this.tbCont_PhoneNo);
			this.panelCont.Controls.Add(this.tbCont_EmailId);
			this.panelCont.Controls.Add(this.Label23);
			this.panelCont.Controls.Add(this.Label22);
			this.panelCont.Controls.Add(this.Label11);
			this.panelCont.Location = new System.Drawing.Point(16, 104);
			this.panelCont.Name = "panelCont";
			this.panelCont.Size = new System.Drawing.Size(288, 124);
			this.panelCont.TabIndex = 1;
			// 
			// tbCont_SpIns
			// 
			this.tbCont_SpIns.Location = new System.Drawing.Point(96, 57);
			this.tbCont_SpIns.MaxLength = 512;
			this.tbCont_SpIns.Multiline = true;
			this.tbCont_SpIns.Name = "tbCont_SpIns";
			this.tbCont_SpIns.Size = new System.Drawing.Size(184, 56);
			this.tbCont_SpIns.TabIndex = 8;
			this.tbCont_SpIns.Text = "";
			// 
			// tbCont_PhoneNo
			// 
			this.tbCont_PhoneNo.Location = new System.Drawing.Point(96, 33);
			this.tbCont_PhoneNo.MaxLength = 50;
			this.tbCont_PhoneNo.Name = "tbCont_PhoneNo";
			this.tbCont_PhoneNo.Size = new System.Drawing.Size(184, 20);
			this.tbCont_PhoneNo.TabIndex = 7;
			this.tbCont_PhoneNo.Text = "";
			// 
			// tbCont_EmailId
			// 
			this.tbCont_EmailId.Location = new System.Drawing.Point(96, 9);
			this.tbCont_EmailId.MaxLength = 50;
			this.tbCont_EmailId.Name = "tbCont_EmailId";
			this.tbCont_EmailId.Size = new System.Drawing.Size(184, 20);
			this.tbCont_EmailId.TabIndex = 5;
			this.tbCont_EmailId.Text = "";
			// 
			// Label23
			// 
			this.Label23.Location = new System.Drawing.Point(8, 65);
			this.Label23.Name = "Label23";
			this.Label23.Size = new System.Drawing.Size(88, 33);
			this.Label23.TabIndex = 3;
			this.Label23.Text = "Special Instruction:";
			// 
			// Label22
			// 
			this.Label22.Location = new System.Drawing.Point(8, 33);
			this.Label22.Name = "Label22";
			this.Label22.Size = new System.Drawing.Size(88, 16);
			this.Label22.TabIndex = 2;
			this.Label22.Text = "Phone Number:";
			// 
			// Label11
			// 
			this.Label11.Location = new System.Drawing.Point(8, 9);
			this.Label11.Name = "Label11";
			this.Label11.Size = new System.Drawing.Size(88, 16);
			this.Label11.TabIndex = 1;
			this.Label11.Text = "Email Address:";
			// 
			// panelPayment
			// 
			this.panelPayment.Controls.Add(this.PictureBox2);
			this.panelPayment.Controls.Add(this.grpPaymentDetails);
			this.panelPayment.Location = new System.Drawing.Point(21, 252);
			this.panelPayment.Name = "panelPayment";
			this.panelPayment.Size = new System.Drawing.Size(472, 205);
			this.panelPayment.TabIndex = 2;
			// 
			// PictureBox2
			// 
			this.PictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox2.Image")));
			this.PictureBox2.Location = new System.Drawing.Point(3, 8);
			this.PictureBox2.Name = "PictureBox2";
			this.PictureBox2.Size = new System.Drawing.Size(46, 48);
			this.PictureBox2.TabIndex = 4;
			this.PictureBox2.TabStop = false;
			// 
			// grpPaymentDetails
			// 
			this.grpPaymentDetails.Controls.Add(this.button1);
			this.grpPaymentDetails.Controls.Add(this.label8);
			this.grpPaymentDetails.Controls.Add(this.label24);
			this.grpPaymentDetails.Controls.Add(this.txtCCV);
			this.grpPaymentDetails.Controls.Add(this.Label21);
			this.grpPaymentDetails.Controls.Add(this.Label20);
			this.grpPaymentDetails.Controls.Add(this.Label19);
			this.grpPaymentDetails.Controls.Add(this.Label18);
			this.grpPaymentDetails.Controls.Add(this.Label17);
			this.grpPaymentDetails.Controls.Add(this.Label16);
			this.grpPaymentDetails.Controls.Add(this.tbIssueNo);
			this.grpPaymentDetails.Controls.Add(this.Label15);
			this.grpPaymentDetails.Controls.Add(this.cboExpiry_Year);
			this.grpPaymentDetails.Controls.Add(this.cboExpiry_Month);
			this.grpPaymentDetails.Controls.Add(this.cboValidFrom_Year);
			this.grpPaymentDetails.Controls.Add(this.cboValidFrom_Month);
			this.grpPaymentDetails.Controls.Add(this.Label14);
			this.grpPaymentDetails.Controls.Add(this.tbCardHoldersName);
			this.grpPaymentDetails.Controls.Add(this.Label13);
			this.grpPaymentDetails.Controls.Add(this.tbCardNo);
			this.grpPaymentDetails.Controls.Add(this.Label12);
			this.grpPaymentDetails.Location = new System.Drawing.Point(55, 8);
			this.grpPaymentDetails.Name = "grpPaymentDetails";
			this.grpPaymentDetails.Size = new System.Drawing.Size(407, 188);
			this.grpPaymentDetails.TabIndex = 0;
			this.grpPaymentDetails.TabStop = false;
			this.grpPaymentDetails.Text = "Payment Details";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(231, 54);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(87, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "What\'s this ?";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(179, 59);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 16);
			this.label8.TabIndex = 3;
			this.label8.Text = "(required)";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 57);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(135, 17);
			this.label24.TabIndex = 2;
			this.label24.Text = "&Card Verification Number:";
			// 
			// txtCCV
			// 
			this.txtCCV.Location = new System.Drawing.Point(144, 54);
			this.txtCCV.MaxLength = 4;
			this.txtCCV.Name = "txtCCV";
			this.txtCCV.Size = new System.Drawing.Size(32, 20);
			this.txtCCV.TabIndex = 3;
			this.txtCCV.Text = "";
			this.txtCCV.KeyDown += new KeyEventHandler(txtCCV_KeyDown);
			this.txtCCV.KeyPress += new KeyPressEventHandler(txtCCV_KeyPress);
			// 
			// Label21
			// 
			this.Label21.Location = new System.Drawing.Point(322, 154);
			this.Label21.Name = "Label21";
			this.Label21.Size = new System.Drawing.Size(72, 16);
			this.Label21.TabIndex = 16;
			this.Label21.Text = "(if applicable)";
			// 
			// Label20
			// 
			this.Label20.Location = new System.Drawing.Point(322, 132);
			this.Label20.Name = "Label20";
			this.Label20.Size = new System.Drawing.Size(72, 16);
			this.Label20.TabIndex = 15;
			this.Label20.Text = "(required)";
			// 
			// Label19
			// 
			this.Label19.Location = new System.Drawing.Point(322, 107);
			this.Label19.Name = "Label19";
			this.Label19.Size = new System.Drawing.Size(72, 16);
			this.Label19.TabIndex = 14;
			this.Label19.Text = "(if applicable)";
			// 
			// Label18
			// 
			this.Label18.Location = new System.Drawing.Point(322, 85);
			this.Label18.Name = "Label18";
			this.Label18.Size = new System.Drawing.Size(55, 16);
			this.Label18.TabIndex = 13;
			this.Label18.Text = "(required)";
			// 
			// Label17
			// 
			this.Label17.Location = new System.Drawing.Point(322, 30);
			this.Label17.Name = "Label17";
			this.Label17.Size = new System.Drawing.Size(54, 16);
			this.Label17.TabIndex = 12;
			this.Label17.Text = "(required)";
			// 
			// Label16
			// 
			this.Label16.Location = new System.Drawing.Point(8, 131);
			this.Label16.Name = "Label16";
			this.Label16.Size = new System.Drawing.Size(112, 16);
			this.Label16.TabIndex = 10;
			this.Label16.Text = "Expiry Date:";
			// 
			// tbIssueNo
			// 
			this.tbIssueNo.Location = new System.Drawing.Point(144, 153);
			this.tbIssueNo.MaxLength = 30;
			this.tbIssueNo.Name = "tbIssueNo";
			this.tbIssueNo.Size = new System.Drawing.Size(174, 20);
			this.tbIssueNo.TabIndex = 14;
			this.tbIssueNo.Text = "";
			// 
			// Label15
			// 
			this.Label15.Location = new System.Drawing.Point(8, 154);
			this.Label15.Name = "Label15";
			this.Label15.Size = new System.Drawing.Size(112, 16);
			this.Label15.TabIndex = 13;
			this.Label15.Text = "Issue Number:";
			// 
			// cboExpiry_Year
			// 
			this.cboExpiry_Year.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboExpiry_Year.Items.AddRange(new object[] {
																"04",
																"05",
																"06",
																"07",
																"08",
																"09",
																"10",
																"11"});
			this.cboExpiry_Year.Location = new System.Drawing.Point(208, 129);
			this.cboExpiry_Year.Name = "cboExpiry_Year";
			this.cboExpiry_Year.Size = new System.Drawing.Size(56, 21);
			this.cboExpiry_Year.TabIndex = 12;
			// 
			// cboExpiry_Month
			// 
			this.cboExpiry_Month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboExpiry_Month.Items.AddRange(new object[] {
																 "01",
																 "02",
																 "03",
																 "04",
																 "05",
																 "06",
																 "07",
																 "08",
																 "09",
																 "10",
																 "11",
																 "12"});
			this.cboExpiry_Month.Location = new System.Drawing.Point(144, 129);
			this.cboExpiry_Month.Name = "cboExpiry_Month";
			this.cboExpiry_Month.Size = new System.Drawing.Size(48, 21);
			this.cboExpiry_Month.TabIndex = 11;
			// 
			// cboValidFrom_Year
			// 
			this.cboValidFrom_Year.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboValidFrom_Year.Items.AddRange(new object[] {
																   "98",
																   "99",
																   "00",
																   "01",
																   "02",
																   "03",
																   "04"});
			this.cboValidFrom_Year.Location = new System.Drawing.Point(208, 105);
			this.cboValidFrom_Year.Name = "cboValidFrom_Year";
			this.cboValidFrom_Year.Size = new System.Drawing.Size(56, 21);
			this.cboValidFrom_Year.TabIndex = 9;
			// 
			// cboValidFrom_Month
			// 
			this.cboValidFrom_Month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboValidFrom_Month.Items.AddRange(new object[] {
																	"01",
																	"02",
																	"03",
																	"04",
																	"05",
																	"06",
																	"07",
																	"08",
																	"09",
																	"10",
																	"11",
																	"12"});
			this.cboValidFrom_Month.Location = new System.Drawing.Point(144, 105);
			this.cboValidFrom_Month.Name = "cboValidFrom_Month";
			this.cboValidFrom_Month.Size = new System.Drawing.Size(48, 21);
			this.cboValidFrom_Month.TabIndex = 8;
			// 
			// Label14
			// 
			this.Label14.Location = new System.Drawing.Point(8, 107);
			this.Label14.Name = "Label14";
			this.Label14.Size = new System.Drawing.Size(112, 16);
			this.Label14.TabIndex = 7;
			this.Label14.Text = "Valid From:";
			// 
			// tbCardHoldersName
			// 
			this.tbCardHoldersName.Location = new System.Drawing.Point(144, 81);
			this.tbCardHoldersName.MaxLength = 50;
			this.tbCardHoldersName.Name = "tbCardHoldersName";
			this.tbCardHoldersName.Size = new System.Drawing.Size(173, 20);
			this.tbCardHoldersName.TabIndex = 6;
			this.tbCardHoldersName.Text = "";
			// 
			// Label13
			// 
			this.Label13.Location = new System.Drawing.Point(8, 83);
			this.Label13.Name = "Label13";
			this.Label13.Size = new System.Drawing.Size(112, 16);
			this.Label13.TabIndex = 5;
			this.Label13.Text = "Card Holders Name:";
			// 
			// tbCardNo
			// 
			this.tbCardNo.Location = new System.Drawing.Point(144, 26);
			this.tbCardNo.MaxLength = 25;
			this.tbCardNo.Name = "tbCardNo";
			this.tbCardNo.Size = new System.Drawing.Size(173, 20);
			this.tbCardNo.TabIndex = 1;
			this.tbCardNo.Text = "";
			// 
			// Label12
			// 
			this.Label12.Location = new System.Drawing.Point(8, 29);
			this.Label12.Name = "Label12";
			this.Label12.Size = new System.Drawing.Size(88, 16);
			this.Label12.TabIndex = 0;
			this.Label12.Text = "Card Number:";
			// 
			// grpAvailPhone
			// 
			this.grpAvailPhone.Controls.Add(this.tbNewKeyword);
			this.grpAvailPhone.Controls.Add(this.cboPhoneList);
			this.grpAvailPhone.Controls.Add(this.lblAvailablePhoneNo);
			this.grpAvailPhone.Location = new System.Drawing.Point(14, 52);
			this.grpAvailPhone.Name = "grpAvailPhone";
			this.grpAvailPhone.Size = new System.Drawing.Size(480, 43);
			this.grpAvailPhone.TabIndex = 0;
			this.grpAvailPhone.TabStop = false;
			// 
			// tbNewKeyword
			// 
			this.tbNewKeyword.Location = new System.Drawing.Point(328, 14);
			this.tbNewKeyword.Name = "tbNewKeyword";
			this.tbNewKeyword.Size = new System.Drawing.Size(148, 20);
			this.tbNewKeyword.TabIndex = 2;
			this.tbNewKeyword.Text = "";
			// 
			// cboPhoneList
			// 
			this.cboPhoneList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPhoneList.Location = new System.Drawing.Point(168, 13);
			this.cboPhoneList.Name = "cboPhoneList";
			this.cboPhoneList.Size = new System.Drawing.Size(160, 21);
			this.cboPhoneList.TabIndex = 1;
			// 
			// lblAvailablePhoneNo
			// 
			this.lblAvailablePhoneNo.Location = new System.Drawing.Point(8, 16);
			this.lblAvailablePhoneNo.Name = "lblAvailablePhoneNo";
			this.lblAvailablePhoneNo.Size = new System.Drawing.Size(152, 16);
			this.lblAvailablePhoneNo.TabIndex = 0;
			this.lblAvailablePhoneNo.Text = "Available Phone No.:";
			// 
			// lblAvailableMOInfo
			// 
			this.lblAvailableMOInfo.BackColor = System.Drawing.Color.OldLace;
			this.lblAvailableMOInfo.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAvailableMOInfo.ForeColor = System.Drawing.Color.Maroon;
			this.lblAvailableMOInfo.Location = new System.Drawing.Point(13, 11);
			this.lblAvailableMOInfo.Name = "lblAvailableMOInfo";
			this.lblAvailableMOInfo.Size = new System.Drawing.Size(491, 83);
			this.lblAvailableMOInfo.TabIndex = 3;
			this.lblAvailableMOInfo.Text = "Please wait while the available Inbound Numbers are being retreived...";
			// 
			// Label3
			// 
			this.Label3.BackColor = System.Drawing.Color.White;
			this.Label3.Location = new System.Drawing.Point(8, 8);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(504, 51);
			this.Label3.TabIndex = 1;
			this.Label3.Text = "Page3";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(444, 542);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Panel4
			// 
			this.Panel4.Controls.Add(this.lblTransactionResult);
			this.Panel4.Controls.Add(this.Label4);
			this.Panel4.Location = new System.Drawing.Point(4, 3);
			this.Panel4.Name = "Panel4";
			this.Panel4.Size = new System.Drawing.Size(520, 480);
			this.Panel4.TabIndex = 16;
			// 
			// lblTransactionResult
			// 
			this.lblTransactionResult.Location = new System.Drawing.Point(13, 124);
			this.lblTransactionResult.Name = "lblTransactionResult";
			this.lblTransactionResult.Size = new System.Drawing.Size(495, 277);
			this.lblTransactionResult.TabIndex = 1;
			// 
			// Label4
			// 
			this.Label4.BackColor = System.Drawing.Color.White;
			this.Label4.Location = new System.Drawing.Point(2, 3);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(516, 51);
			this.Label4.TabIndex = 0;
			this.Label4.Text = "Page4";
			// 
			// Panel2
			// 
			this.Panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel2.Controls.Add(this.GroupBox1);
			this.Panel2.Controls.Add(this.Label2);
			this.Panel2.Controls.Add(this.Panel1);
			this.Panel2.Location = new System.Drawing.Point(4, 0);
			this.Panel2.Name = "Panel2";
			this.Panel2.Size = new System.Drawing.Size(520, 538);
			this.Panel2.TabIndex = 10;
			// 
			// GroupBox1
			// 
			this.GroupBox1.Controls.Add(this.rtfMO_CurrentAccountInfo);
			this.GroupBox1.Controls.Add(this.groupAvailablePlans);
			this.GroupBox1.Controls.Add(this.lblMOStatus);
			this.GroupBox1.Controls.Add(this.lblInfo);
			this.GroupBox1.Controls.Add(this.PictureBox1);
			this.GroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.GroupBox1.Location = new System.Drawing.Point(8, 80);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(504, 456);
			this.GroupBox1.TabIndex = 1;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = " Inbound Number ";
			this.GroupBox1.Enter += new System.EventHandler(this.GroupBox1_Enter);
			// 
			// rtfMO_CurrentAccountInfo
			// 
			this.rtfMO_CurrentAccountInfo.BackColor = System.Drawing.Color.OldLace;
			this.rtfMO_CurrentAccountInfo.ForeColor = System.Drawing.Color.Maroon;
			this.rtfMO_CurrentAccountInfo.Location = new System.Drawing.Point(72, 53);
			this.rtfMO_CurrentAccountInfo.Name = "rtfMO_CurrentAccountInfo";
			this.rtfMO_CurrentAccountInfo.ReadOnly = true;
			this.rtfMO_CurrentAccountInfo.Size = new System.Drawing.Size(414, 96);
			this.rtfMO_CurrentAccountInfo.TabIndex = 5;
			this.rtfMO_CurrentAccountInfo.Text = "";
			// 
			// groupAvailablePlans
			// 
			this.groupAvailablePlans.Controls.Add(this.comboBoxCurrency);
			this.groupAvailablePlans.Controls.Add(this.label7);
			this.groupAvailablePlans.Controls.Add(this.lblUsage);
			this.groupAvailablePlans.Controls.Add(this.lblMonthlyRent);
			this.groupAvailablePlans.Controls.Add(this.lblSetupFee);
			this.groupAvailablePlans.Controls.Add(this.lblDescription);
			this.groupAvailablePlans.Controls.Add(this.tbKeyword);
			this.groupAvailablePlans.Controls.Add(this.lblKeyword);
			this.groupAvailablePlans.Controls.Add(this.Label10);
			this.groupAvailablePlans.Controls.Add(this.Label9);
			this.groupAvailablePlans.Controls.Add(this.Label5);
			this.groupAvailablePlans.Controls.Add(this.cboMessageType);
			this.groupAvailablePlans.Location = new System.Drawing.Point(73, 216);
			this.groupAvailablePlans.Name = "groupAvailablePlans";
			this.groupAvailablePlans.Size = new System.Drawing.Size(424, 224);
			this.groupAvailablePlans.TabIndex = 3;
			this.groupAvailablePlans.TabStop = false;
			this.groupAvailablePlans.Text = "Available Plans";
			this.groupAvailablePlans.Visible = false;
			// 
			// comboBoxCurrency
			// 
			this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCurrency.Location = new System.Drawing.Point(176, 187);
			this.comboBoxCurrency.Name = "comboBoxCurrency";
			this.comboBoxCurrency.Size = new System.Drawing.Size(121, 23);
			this.comboBoxCurrency.TabIndex = 13;
			this.comboBoxCurrency.Visible = false;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(16, 190);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 20);
			this.label7.TabIndex = 12;
			this.label7.Text = "Currency :";
			this.label7.Visible = false;
			// 
			// lblUsage
			// 
			this.lblUsage.Location = new System.Drawing.Point(304, 133);
			this.lblUsage.Name = "lblUsage";
			this.lblUsage.Size = new System.Drawing.Size(100, 18);
			this.lblUsage.TabIndex = 11;
			this.lblUsage.Text = "lblUsage";
			this.lblUsage.Visible = false;
			// 
			// lblMonthlyRent
			// 
			this.lblMonthlyRent.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblMonthlyRent.Location = new System.Drawing.Point(176, 132);
			this.lblMonthlyRent.Name = "lblMonthlyRent";
			this.lblMonthlyRent.Size = new System.Drawing.Size(120, 20);
			this.lblMonthlyRent.TabIndex = 10;
			// 
			// lblSetupFee
			// 
			this.lblSetupFee.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblSetupFee.Location = new System.Drawing.Point(176, 104);
			this.lblSetupFee.Name = "lblSetupFee";
			this.lblSetupFee.Size = new System.Drawing.Size(120, 20);
			this.lblSetupFee.TabIndex = 9;
			// 
			// lblDescription
			// 
			this.lblDescription.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblDescription.Location = new System.Drawing.Point(96, 56);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(320, 40);
			this.lblDescription.TabIndex = 8;
			// 
			// tbKeyword
			// 
			this.tbKeyword.Location = new System.Drawing.Point(176, 159);
			this.tbKeyword.MaxLength = 10;
			this.tbKeyword.Name = "tbKeyword";
			this.tbKeyword.Size = new System.Drawing.Size(120, 21);
			this.tbKeyword.TabIndex = 7;
			this.tbKeyword.Text = "";
			// 
			// lblKeyword
			// 
			this.lblKeyword.ForeColor = System.Drawing.Color.DarkRed;
			this.lblKeyword.Location = new System.Drawing.Point(15, 164);
			this.lblKeyword.Name = "lblKeyword";
			this.lblKeyword.Size = new System.Drawing.Size(88, 15);
			this.lblKeyword.TabIndex = 6;
			this.lblKeyword.Text = "Keyword:";
			// 
			// Label10
			// 
			this.Label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label10.Location = new System.Drawing.Point(8, 134);
			this.Label10.Name = "Label10";
			this.Label10.Size = new System.Drawing.Size(144, 20);
			this.Label10.TabIndex = 5;
			this.Label10.Text = "Quarterly Rent: (ex VAT)";
			// 
			// Label9
			// 
			this.Label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label9.Location = new System.Drawing.Point(8, 104);
			this.Label9.Name = "Label9";
			this.Label9.Size = new System.Drawing.Size(160, 20);
			this.Label9.TabIndex = 4;
			this.Label9.Text = "Setup Fee: (ex VAT)";
			// 
			// Label5
			// 
			this.Label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label5.Location = new System.Drawing.Point(8, 56);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(88, 20);
			this.Label5.TabIndex = 3;
			this.Label5.Text = "Description:";
			// 
			// cboMessageType
			// 
			this.cboMessageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMessageType.Location = new System.Drawing.Point(8, 24);
			this.cboMessageType.Name = "cboMessageType";
			this.cboMessageType.Size = new System.Drawing.Size(408, 23);
			this.cboMessageType.TabIndex = 0;
			// 
			// lblMOStatus
			// 
			this.lblMOStatus.Location = new System.Drawing.Point(27, 167);
			this.lblMOStatus.Name = "lblMOStatus";
			this.lblMOStatus.Size = new System.Drawing.Size(464, 35);
			this.lblMOStatus.TabIndex = 2;
			this.lblMOStatus.Text = "Please wait while Available Plans are being retrieved...";
			this.lblMOStatus.Visible = false;
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.Color.OldLace;
			this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfo.ForeColor = System.Drawing.Color.Maroon;
			this.lblInfo.Location = new System.Drawing.Point(72, 16);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(416, 32);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Please wait while your current Inbound Number account details are retreived...";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PictureBox1
			// 
			this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
			this.PictureBox1.Location = new System.Drawing.Point(8, 16);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.Size = new System.Drawing.Size(48, 48);
			this.PictureBox1.TabIndex = 2;
			this.PictureBox1.TabStop = false;
			// 
			// Label2
			// 
			this.Label2.BackColor = System.Drawing.Color.White;
			this.Label2.Location = new System.Drawing.Point(8, 8);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(504, 56);
			this.Label2.TabIndex = 0;
			this.Label2.Text = "Page 1";
			// 
			// Panel1
			// 
			this.Panel1.Controls.Add(this.label6);
			this.Panel1.Controls.Add(this.label1);
			this.Panel1.Location = new System.Drawing.Point(3, 8);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new System.Drawing.Size(512, 520);
			this.Panel1.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(77, 219);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(171, 20);
			this.label6.TabIndex = 1;
			this.label6.Text = "Some nice image will come here";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(4, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(502, 49);
			this.label1.TabIndex = 0;
			this.label1.Text = "Inbound Number Account Order Wizard";
			// 
			// OrderMOWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(533, 569);
			this.Controls.Add(this.Panel2);
			this.Controls.Add(this.Panel4);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.Panel3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "OrderMOWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Order Inbound Number Wizard";
			this.Load += new System.EventHandler(this.OrderMOWizard_Load);
			this.Activated += new System.EventHandler(this.OrderMOWizard_Activated);
			this.Panel3.ResumeLayout(false);
			this.GroupBox3.ResumeLayout(false);
			this.panelCont.ResumeLayout(false);
			this.panelPayment.ResumeLayout(false);
			this.grpPaymentDetails.ResumeLayout(false);
			this.grpAvailPhone.ResumeLayout(false);
			this.Panel4.ResumeLayout(false);
			this.Panel2.ResumeLayout(false);
			this.GroupBox1.ResumeLayout(false);
			this.groupAvailablePlans.ResumeLayout(false);
			this.Panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Panel1 stays visible until the Activated handler moves to step 2, because the counter is
		/// set to 2 here rather than advanced by a Next click.
		/// </summary>
		private void OrderMOWizard_Load(object sender, System.EventArgs e)
		{
			Panel2.Visible=false;
			Panel3.Visible=false;
			Panel4.Visible=false;
			
			btnPrev.Enabled = false;
			
			rtfMO_CurrentAccountInfo.Visible=false;
			iActivePanel=2;
			Label2.Text="Dedicated Numbers allow individuals and organisations to have message sent to these numbers delivered to e-txt.";
            Label2.Text += "Such numbers come in two varieties \nShort Codes - 5 digits, and \nLong Numbers - the same as normal mobile numbers."; 

			Label3.Text="If numbers are available they can be selected from the drop down list,";
			Label3.Text+=" otherwise they will be ordered following your order.\nPlease allow 21";
			Label3.Text+=" working days from the time of ordering for number availability.";
			
			Label4.Text="Your order was successful.";
		}

		/// <summary>
		/// Raises the step first and then acts on the new value; a step-3 check that fails moves
		/// the counter back down itself, so a repeated Next retries the same step.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if(iActivePanel<4){iActivePanel++;}

			switch(iActivePanel){
				case 2:
					ShowCurrentMOAccountDetails();
					break;
				case 3:
					ShowCreditCardPage();
					break;
				case 4:
					// sError stays null only when every check passes; the first message is
					// assigned and later ones are appended, and appending to a null string in C#
					// simply yields the appended text.
					string sError = null;
					
					if (this.tbCardNo.Text == string.Empty || this.tbCardNo.Text.Length == 0)
					{	
						sError = "Kindly enter Card Number.";
					}
					if (this.tbCardNo.Text != string.Empty || this.tbCardNo.Text.Length !=0)
					{	
						if(Helper.ValidateCardNumber(this.tbCardNo.Text) == false)
						{
							sError = "\nEnter a valid Card Number.";
						}
					}
					// Only fires for a CCV text whose length is not exactly 3; the inner checks
					// then choose between the empty message and the too-short message.
					if (this.txtCCV.Text == string.Empty || this.txtCCV.Text.Length !=3)
					{
						if (this.txtCCV.Text.Trim().Length == 0)
						{
							sError += "\nKindly enter Card Verification Number.";
						}
						if (this.txtCCV.Text.Trim() != string.Empty && this.txtCCV.Text.Trim().Length < 3)
						{
							sError += "\nKindly enter a valid Card Verification Number.";
						}
					}
					if (this.cboExpiry_Month.SelectedIndex == -1)
					{
						sError += "\nKindly select a valid card expiry month.";
					}
					if (this.cboExpiry_Year.SelectedIndex == -1 || this.cboExpiry_Year.SelectedIndex == 0)
					{
						sError += "\nKindly select a valid card expiry year.";
					}
					// At step 4 the counter stays at 4 whether or not the checks pass, so after a
					// failure the next Next press re-runs these same checks.
					if(sError == null)
					{
						//----Verify Card and then show finish screen.
						ShowFinishPage();
					}
					else 
					{
						MessageBox.Show(sError, "eTxt", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					break;
				default:   // .. something wrong
					throw new Exception("unknown");
			}

		}
		//1.
		private void ShowCurrentMOAccountDetails()
		{
			// Prev is kept disabled on this page, so step 2 can only be left by Next.
			Panel1.Visible=false;
			Panel2.Visible=true;
			btnPrev.Enabled = false;
			
			RetreiveMODetails();
			
			// RetreiveMODetails writes "None." when the service returns an empty string; only then
			// are plans offered for ordering.
			if(rtfMO_CurrentAccountInfo.Text.StartsWith("None"))
			{
				if(DSMOAccountList == null)
				{
					RetreiveMOAccountList();
				}
			}
			else
			{
				// Any other text, whether existing account details or an error message from
				// RetreiveMODetails, ends the wizard here: Next is disabled and gotinfo stops
				// further retries.
				lblMOStatus.Visible=true;
				lblMOStatus.Text = "For further info regarding Inbound Number Accounts please contact:support@inbound.example.";
				btnNext.Enabled=false;
				gotinfo = true;
			}			
		}

		// cculcate and show total cost
		private string ShowTotalCost(bool order)
		{
			// Builds the cost block for the step-3 banner; the two fee lines reuse the ex-VAT
			// label texts, while VAT and total are formatted from the fields with the current
			// culture's decimal separator.
			System.Text.StringBuilder sResult = new System.Text.StringBuilder();
			//we show cost with vat
				sResult.Append("Setup Fee (ex VAT)      : " + lblSetupFee.Text + "\n");
				sResult.Append("Quarterly Rent (ex VAT) : " + lblMonthlyRent.Text + "\n");
				// With a vat_MonthlyRent of 5.00 and a vat_SetupFee of 20.00, this line shows
				// 25.00.
				decimal vat = vat_MonthlyRent + vat_SetupFee; 
				sResult.Append("VAT                     : " + vat.ToString("f2").Trim().Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator) + ShowCurrency() + "\n");
				sResult.Append("Total Cost              : " + TotalCost.ToString("f2").Trim().Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator) + ShowCurrency());
			return sResult.ToString();
		}

		/// <summary>
		/// Every amount label appends this fixed currency suffix, whatever row is chosen in
		/// comboBoxCurrency.
		/// </summary>
		private string ShowCurrency()
		{
			return " GB Pounds";
		}

		private void ShowCreditCardPage()
		{
			// lblUsage holds the AccountType of the selected plan ("SHA" or "DED", set in
			// SetValues). A shared plan needs a keyword before the number search.
			if(lblUsage.Text=="SHA" && tbKeyword.Text.Trim() == "")
			{
				MessageBox.Show("Please enter a keyword.");
				tbKeyword.Focus();
				// Undoes the increment btnNext_Click made, so the wizard stays on step 2.
				iActivePanel -- ;
				return;
			}
			btnPrev.Enabled = true;
			KeyWord = tbKeyword.Text.Trim();
			
			Panel2.Visible=false;
			Panel3.Visible=true;
			
			grpAvailPhone.Visible=false;
			panelCont.Visible=false;
			panelPayment.Visible=false;
			
			// Repaints the hidden and shown panels before the blocking web-service call.
			this.Refresh();
            string sResult = RetreiveMoNumbers(out DSNumbers, out DSKeywords);
			
			// Only a result string beginning with "Error:" is treated as failure; anything else
			// reads DSNumbers.
			if(sResult.StartsWith("Error:") == false)
			{
				// When numbers are free, the picker group takes the contact panel's position and
				// the card panel is shown; ShowFinishPage later sees cboPhoneList.Visible and
				// takes the assign path.
				if(DSNumbers.Tables[0].Rows.Count>0)
				{
					if(lblUsage.Text=="DED")
						lblAvailableMOInfo.Text="Available Dedicated Inbound Numbers:\n"+ShowTotalCost(false);
					else
						lblAvailableMOInfo.Text="Available Shared Inbound Numbers for keyword '"+tbKeyword.Text+"':\n"+ShowTotalCost(false);
						

					tbNewKeyword.Visible = false;
					cboPhoneList.Visible=true;
					grpAvailPhone.Visible=true;
					panelCont.Visible = false;
					grpAvailPhone.Location = panelCont.Location;
					panelPayment.Visible = true;
					DisplayAvailableNumbers(DSNumbers);
				}
				else
				{
					// A dedicated plan with no free numbers shows the contact form and the card
					// panel, so ShowFinishPage places an order instead of assigning a number.
					if(lblUsage.Text=="DED")
					{
						lblAvailableMOInfo.ForeColor=Color.Maroon;
						lblAvailableMOInfo.Text="No Dedicated Inbound Numbers were available. Please order an Inbound Number by filling the order form below:" + "\n" + ShowTotalCost(true);
						grpAvailPhone.Visible=false;
						panelCont.Visible=true;

						panelPayment.Visible=true;

						panelPayment.Left=18;
						panelPayment.Top=252;
						panelCont.Left=18;
						panelCont.Top = 104;
						lblAvailablePhoneNo.Text="Select Phone Number:";
					}
					else
					{
						// A shared plan with no free numbers hides the card panel and puts
						// tbNewKeyword where the picker was; ShowFinishPage then treats Next as a
						// retry with the new keyword.
						lblAvailableMOInfo.ForeColor=Color.Maroon;
						lblAvailableMOInfo.Text = "No Shared Inbound Numbers were available for keyword '" + tbKeyword.Text + "'. Please enter another keyword."+ "\n" + ShowTotalCost(true);
						tbNewKeyword.Location = cboPhoneList.Location;
						
						
						cboPhoneList.Visible = false;
						panelCont.Visible = false;
			
						panelPayment.Visible=false;
						grpAvailPhone.Visible=true;
						panelPayment.Left=18;
						panelPayment.Top=252;
						panelCont.Left=18;
						panelCont.Top = 104;
						lblAvailablePhoneNo.Text="Enter Keyword:";
					}
				}
			}
			else
			{
				// Shows the service's "Error:" text in place of the number list.
				lblAvailableMOInfo.Text=sResult;
			}
		}
	
		/// <summary>
		/// Chooses the action from the current layout. A visible picker assigns the selected
		/// number, a hidden picker with a "DED" plan places an order, and a hidden picker with a
		/// "SHA" plan retries the search. Reaching the end shows Panel4.
		/// </summary>
		private void ShowFinishPage()
		{
			try
			{
				// Once the result page has been reached, the same Next button closes the form.
				if(btnNext.Text == "Finish")
				{
					this.Close();
					return;
				}

				if (ValidDetails())
				{
					Melbevik.SmsPress.wks20.MOService oWebService = new Melbevik.SmsPress.wks20.MOService();
					oWebService.Url = this.moservurl;
					// cboPhoneList is visible only when ShowCreditCardPage found free numbers.
					if(cboPhoneList.Visible == true)
					{
						//-get Number and assign it to user.
						string sVersion=GetVersion();
						// SelectedValue is the "id" column bound in DisplayAvailableNumbers.
						int intOriginatorId = int.Parse(cboPhoneList.SelectedValue.ToString());
						Melbevik.SmsPress.wks20.PaymentInfo oPaymentInfo= GetPaymentInfo();
						string strResult = oWebService.AssignMONumberWithVerCCV(intOriginatorId, tbKeyword.Text, lblUsage.Text, 
							int.Parse(cboMessageType.SelectedValue.ToString()), oPaymentInfo, App.Instance.User.UserName, App.Instance.User.Password, sVersion,this.txtCCV.Text);
					
						if (strResult.StartsWith("Success:"))
						{																	   
							Label4.Text+=" A dedicated number has been assigned to you.";
							ShowTransactionResult(success_message);
							DataRowView drNumber = (DataRowView)cboPhoneList.SelectedItem;
							// Stores the displayed "originator" of the chosen row, together with
							// the keyword and plan type, as the local account record.
							StoreMODetails(drNumber["originator"].ToString(),KeyWord,lblUsage.Text);
						}
						else
						{
							Label4.Text="Error occured during Inbound Number Ordering process. Please repeat the process again.";
							lblAvailableMOInfo.ForeColor=Color.Red;
							lblAvailableMOInfo.Text=strResult;
							return;
						}
					}
					else
					{
						// Only the contact form is checked here, and only while visible;
						// PlaceOrderForNumber repeats the email and card checks before calling the
						// service.
						if(lblUsage.Text=="DED")
						{
							if(tbCont_EmailId.Visible && !IsValidEmail(tbCont_EmailId.Text))
							{
								string sMsg;
								sMsg = "Please enter a valid email address.\nSetup Instructions of the Inbound Number will be sent on this address.\n";
								sMsg += ValidateCard();
								MessageBox.Show(sMsg);
								return;
							}
							
							string sResult = PlaceOrderForNumber();
							if (sResult.StartsWith("Success:"))
							{					
								Label4.Text = "";
								Label4.Text += " A dedicated number order process has been initiated.";
								ShowTransactionResult(success_message);
								SetPendingRequest();
							}
							else
							{
								// Reduces a doubled prefix from the service. For example, "Error:
								// Error: card declined" splits on ':' into "Error", " Error" and "
								// card declined", the first two both read "error", and the result
								// becomes "Error: card declined".
								try
								{
									string[] fields= sResult.Split(':');
									if(fields.Length>2)
									{
										if(fields[0].Trim().ToLower()=="error")
										{
											if(fields[1].Trim().ToLower()=="error")
											{
												sResult="Error: "+fields[2].Trim();
											}
										}
									}
								}
								catch{}
								// Catches the exact doubled form even when the split above left it
								// unchanged.
								if(sResult.StartsWith("Error: Error:"))
								{
									sResult=sResult.Replace("Error: Error:","Error: ");	
								}
								Label4.Text="Error occured during Inbound Number Ordering process. Please repeat the process again.";
								lblAvailableMOInfo.ForeColor=Color.Red;
								lblAvailableMOInfo.Text=sResult;
								return;
							}
						}
						// The shared retry path copies the entered keyword into tbKeyword, steps
						// the counter back to 3 and re-runs the number search, which lays out the
						// page again.
						if(lblUsage.Text=="SHA")
						{
							tbKeyword.Text = tbNewKeyword.Text;
							KeyWord = tbKeyword.Text;
							tbKeyword.Visible = true;
							iActivePanel--;
							ShowCreditCardPage();
							return;
						}
					}
				}
				else
				{
					return;
				}
			}
			catch(Exception ex)
			{
				// Any exception raised in the steps above, including a parse of an empty
				// selection, is shown on the result page, which the lines after this block then
				// open.
				ShowTransactionResult(ex.Message);
				Label4.Text="Error occured during Inbound Number Ordering process. Please repeat the process again.";
			}
			Panel1.Visible = false;
			Panel2.Visible =false;
			Panel3.Visible= false;
			Panel4.Visible=true;
			btnNext.Text = "Finish";
		}

		/// <summary>
		/// Keeps a single-row flag table at requestpending = 1: it inserts when the table is empty
		/// and otherwise updates every row.
		/// </summary>
		private void SetPendingRequest()
		{
			string strSQL="";
			System.Data.IDbConnection oDbCon = DatabaseManager.Instance.CreateDbConnection();
			System.Data.IDbCommand oDbCmd = DatabaseManager.Instance.CreateCommand();
			oDbCmd.Connection = oDbCon;
			oDbCmd.CommandText = "select count(*) from t_morequestpending";
			// The reader is closed before the second command runs on the same connection, because
			// ADO.NET allows one open reader per connection.
			System.Data.IDataReader oDbReader = oDbCmd.ExecuteReader();
			try
			{
				if (oDbReader.Read())
				{
					 if (Convert.ToInt32(oDbReader[0]) == 0){
						strSQL = "insert into t_morequestpending(requestpending) values(1)";
					 }else {
						strSQL = "update t_morequestPending set requestpending=1";
					 }
				}
			}
			finally
			{
				oDbReader.Close();
				oDbReader.Dispose();
			}
			oDbCmd.Dispose();


			// strSQL is set only when Read returned a row; a count query always returns one.
			oDbCmd = DatabaseManager.Instance.CreateCommand();
			oDbCmd.Connection = oDbCon;
			oDbCmd.CommandText = strSQL;
			oDbCmd.ExecuteNonQuery();

			oDbCmd.Dispose();
			DatabaseManager.Instance.CloseDbConnection(oDbCon);
		}

		/// <summary>
		/// Writes a message on the Panel4 label; ShowFinishPage decides when Panel4 becomes
		/// visible.
		/// </summary>
		private void ShowTransactionResult(string result)
		{
			lblTransactionResult.BackColor = Color.OldLace;
			lblTransactionResult.ForeColor = Color.Maroon;
			lblTransactionResult.Text = result;
		}

		/// <summary>
		/// Keeps t_modetails at one record of type, number and keyword, inserting into an empty
		/// table and otherwise updating all rows.
		/// </summary>
		private void StoreMODetails(string phone, string keyword, string usage)
		{
			string strSQL = "select count(*) from t_modetails";
			System.Data.IDbConnection oDbCon = DatabaseManager.Instance.CreateDbConnection();
			System.Data.IDbCommand oDbCmd = DatabaseManager.Instance.CreateCommand();
			oDbCmd.Connection = oDbCon;
			oDbCmd.CommandType = System.Data.CommandType.Text;
			oDbCmd.CommandText = strSQL;
			System.Data.IDataReader oDbReader = oDbCmd.ExecuteReader();
			try
			{
				if (oDbReader.Read())
				{
					// Single quotes are doubled so the values can sit inside the quoted SQL
					// literals built below; null usage or phone becomes an empty string.
					string safeUsage = (usage == null) ? "" : usage.Replace("'","''");
					string safePhone = (phone == null) ? "" : phone.Replace("'","''");
					if (Convert.ToInt32(oDbReader[0]) == 0){
						strSQL = "insert into t_modetails(motype,monumber,mokeyword) values(";
						strSQL += "'"+safeUsage+"','"+safePhone+"','"+keyword.Replace("'","''")+"')";
					}else {
						strSQL = "update t_modetails set motype='"+safeUsage+"', monumber='"+safePhone+"', mokeyword='"+keyword.Replace("'","''")+"'";
					}
				}
			}
			finally
			{
				oDbReader.Close();
				oDbReader.Dispose();
			}
			oDbCmd.Dispose();


			oDbCmd = DatabaseManager.Instance.CreateCommand();
			oDbCmd.Connection = oDbCon;
			oDbCmd.CommandType = System.Data.CommandType.Text;
			oDbCmd.CommandText = strSQL;
			oDbCmd.ExecuteNonQuery();

			oDbCmd.Dispose();
			DatabaseManager.Instance.CloseDbConnection(oDbCon);
		}

		/// <summary>
		/// Copies the card fields into the service's PaymentInfo; the date parts are concatenated
		/// as month text followed by year text.
		/// </summary>
		private Melbevik.SmsPress.wks20.PaymentInfo GetPaymentInfo()
		{
			Melbevik.SmsPress.wks20.PaymentInfo oPayment = new Melbevik.SmsPress.wks20.PaymentInfo();
			oPayment.CardHolder= tbCardHoldersName.Text.Trim() ;
			oPayment.CardNumber=tbCardNo.Text.Trim() ;
			String sYear= String.Empty;
			// When no month is selected, FromDate keeps its initial value and the year is appended
			// to that.
			if (cboValidFrom_Month.SelectedIndex != -1)
			{
				oPayment.FromDate =cboValidFrom_Month.SelectedItem.ToString() ;
			}
			if (cboValidFrom_Year.SelectedIndex != -1)
			{
				sYear= cboValidFrom_Year.SelectedItem.ToString();
				// Only a valid-from year longer than four characters is cut to characters 2 and 3.
				if(sYear.Length> 4 )
				{
					sYear = sYear.Substring(2,2);
				}
				oPayment.FromDate = oPayment.FromDate +sYear;
			}
			if (cboExpiry_Month.SelectedIndex != -1)
			{
				oPayment.ToDate =cboExpiry_Month.SelectedItem.ToString() ; ;
			}
			if (cboExpiry_Year.SelectedIndex != -1)
			{
				sYear= cboExpiry_Year.SelectedItem.ToString();
				// An expiry year longer than three characters is cut to characters 2 and 3, so
				// "2012" would become "12".
				if(sYear.Length> 3 )
				{
					sYear = sYear.Substring(2,2);
				}
				oPayment.ToDate = oPayment.ToDate +sYear;
			}
			oPayment.IssueNumber=tbIssueNo.Text.Trim() ;		
			return oPayment;
		}
		/// <summary>
		/// A shared plan whose keyword box is showing only needs a keyword; in every other visible
		/// case the card fields are checked. All messages are joined into one box, and false stops
		/// ShowFinishPage.
		/// </summary>
		private bool ValidDetails()
		{
			string strMsg="";
			if(lblUsage.Text=="SHA")
			{
				if(tbNewKeyword.Visible)
				{
					if(tbNewKeyword.Text.Trim()=="")
					{
						strMsg+="Keyword cannot be empty.";
					}
				}
				else
				{
					strMsg+=ValidateCard();
				}
			}
			if(lblUsage.Text=="DED")
			{
				strMsg+=ValidateCard();
			}
			
			if(strMsg.Trim()!="")
			{
				MessageBox.Show(strMsg);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the joined messages with one newline after each, or an empty string when the
		/// card fields pass; callers treat a non-empty string as failure.
		/// </summary>
		private string ValidateCard()
		{
			string sMsg = "";
			if (tbCardNo.Text.Trim() == "")
			{
				sMsg += "Card number cannot be empty.\n";
			}
			if(txtCCV.Text.Trim() == "")
			{
				sMsg+="Card verification number cannot be empty.\n";
			}
			if(txtCCV.Text.Trim() != "" && txtCCV.Text.Trim().Length < 3)
			{
				sMsg+="Card verification number should be 3 digit number.\n";
			}
			if (tbCardHoldersName.Text.Trim() == "")
			{	
				sMsg += "Card Holder's Name cannot be empty.\n";
			}
			// Index -1 means nothing has been chosen in that list.
			if (cboExpiry_Month.SelectedIndex == -1 || cboExpiry_Year.SelectedIndex == -1)
			{
				sMsg += "Expiry Date not valid.\n";
			}
			return sMsg;
		}

		/// <summary>
		/// Steps the counter down and shows the matching panel; step 0 is the floor.
		/// </summary>
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			
			if(iActivePanel == 0){return;}
			
			iActivePanel-- ;
			
			switch(iActivePanel){
				case 1:
					Panel2.Visible=false;
					Panel1.Visible=true;
					btnPrev.Enabled = false;
					break;
				case 2:
					Panel3.Visible=false;
					Panel2.Visible=true;
					btnPrev.Enabled = false;
					break;
				// Going back from step 4 shows the payment page again and restores the Next text
				// that ShowFinishPage changed to Finish.
				case 3:
					Panel4.Visible=false;
					Panel3.Visible=true;
					btnNext.Text="Next >>";
					break;
				default:
					Panel2.Visible=false;
					Panel1.Visible=true;
					btnPrev.Enabled = false;
					break;
			}
		}
		#region  MO Account Methods

		/// <summary>
		/// Fills rtfMO_CurrentAccountInfo with one of four results: account details, "None.", the
		/// connection message, or the exception text. The last two disable Next.
		/// </summary>
		private void RetreiveMODetails()
		{
			Cursor.Current=Cursors.WaitCursor;
			try
			{
				this.Refresh();

				// The web service is called only when DetermineConnectedState returns true.
				if (InternetConnection.DetermineConnectedState())
				{
					Melbevik.SmsPress.wks20.MOService oWebService = new Melbevik.SmsPress.wks20.MOService();
					oWebService.Url = this.moservurl;
					string sDetails = oWebService.GetUserMOAccountInfo(App.Instance.User.UserName,App.Instance.User.Password);
				
					// An empty reply is turned into "None.", which ShowCurrentMOAccountDetails
					// checks for.
					if (sDetails != "")
					{
						lblInfo.Text="Your current Inbound Number Details:";
						rtfMO_CurrentAccountInfo.Visible=true;
						rtfMO_CurrentAccountInfo.Text = sDetails;
					}
					else
					{
						lblInfo.Text="Your current Inbound Number Details:";
						rtfMO_CurrentAccountInfo.Visible=true;
						rtfMO_CurrentAccountInfo.Text = "None.";
					}
				}
				else
				{
					rtfMO_CurrentAccountInfo.Visible=true;
					rtfMO_CurrentAccountInfo.Text = App.InternetConnectionErrorMessage;
					this.btnNext.Enabled = false;
				}
			}
			catch(Exception exc)
			{
				rtfMO_CurrentAccountInfo.Visible=true;
				rtfMO_CurrentAccountInfo.Text="Some error occured while downloading Inbound Number Account details. Error was :-" + exc.Message;
				this.btnNext.Enabled = false;
			}

			
			// Runs after the try/catch, so the cursor is restored on every path that leaves the
			// catch.
			Cursor.Current=Cursors.Default;
		}

		/// <summary>
		/// The "ETMO" argument and the client version are passed unchanged to
		/// GetMOAccountListWithVer.
		/// </summary>
		private void RetreiveMOAccountList()
		{
			try{
				string sVersion = GetVersion();
				this.Refresh();
				Melbevik.SmsPress.wks20.MOService oWebService = new Melbevik.SmsPress.wks20.MOService();
				oWebService.Url = this.moservurl;
				DSMOAccountList = oWebService.GetMOAccountListWithVer(App.Instance.User.UserName, App.Instance.User.Password, "ETMO",sVersion);
				// Set before the dataset is checked, so an empty plan list still stops Activated
				// from fetching again; a thrown call leaves gotinfo false and the next activation
				// retries.
				gotinfo = true;
				
				// .. fill combo
				if (DSMOAccountList != null && DSMOAccountList.Tables.Count > 0 && DSMOAccountList.Tables[0].Rows.Count > 0)
				{
					// Must run before the plan list is bound, because SetValues casts
					// comboBoxCurrency.SelectedItem to a DataRowView.
					retrieveCurrencyList();
					this.groupAvailablePlans.Visible=true;
												
					System.Windows.Forms.BindingContext myBindingContext2 = new System.Windows.Forms.BindingContext();
					cboMessageType.BindingContext = myBindingContext2;
					cboMessageType.DataSource = DSMOAccountList.Tables[0].DefaultView;
					cboMessageType.DisplayMember="title";
					cboMessageType.ValueMember="BillingProductId";
                    // Clearing the selection, wiring the handlers and then choosing index 0 makes
                    // one SelectedIndexChanged fire after binding, so SetValues fills the fee
                    // labels for the first plan.
                    cboMessageType.SelectedIndex = -1;
					setEvents();
					cboMessageType.SelectedIndex = 0;
				}
			}
			catch(Exception exc)
			{
				rtfMO_CurrentAccountInfo.Visible=true;
				rtfMO_CurrentAccountInfo.Text="Some error occured while downloading Inbound Number Account details. Error was :-" + exc.Message;
				this.btnNext.Enabled = false;
			}

		}
		//currency types in conversion table
		private void retrieveCurrencyList()
		{
			// Calls the conversion endpoint with an empty argument list; an empty reply leaves
			// comboBoxCurrency unbound.
			ArrayList arrExpectedInput = new ArrayList();
			string strResult = NetworkUtil.CallServiceEndPoint(arrExpectedInput, "GetConvertionValue", RegistryManager.Instance.GetStringValue("baseURL", "http://services.example/", "") + "services/ServiceEndPoint.aspx");
			if(strResult != "")
			{
				string sret= strResult;
				DataSet dsConversion;
				DataTable dtConversion;
				
				string Error = null;
				// The Error output is not examined; the first table of the result is bound
				// directly.
				dsConversion = (DataSet)NetworkUtil.ProcessResult(sret, out Error);
				dtConversion = dsConversion.Tables[0];
				comboBoxCurrency.DataSource = dtConversion.DefaultView;
				comboBoxCurrency.DisplayMember = "CURRENCY";   
				comboBoxCurrency.ValueMember = "CONVERSION";
				// Selects the row whose CONVERSION equals "1", which gives fees a multiplier of 1.
				comboBoxCurrency.SelectedIndex = ComboBoxHelper.FindIndexForDataRowViewItem(comboBoxCurrency, "CONVERSION", "1");
			}
		}
		//SHOW AL VALUES	
		private void cboMessageType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Recomputes fees each time the plan changes; this handler is attached only by
			// setEvents.
			SetValues();
		}

		/// <summary>
		/// Returns the service's status string; a thrown exception becomes "Error: " and its
		/// Message, and both datasets start as null.
		/// </summary>
		private string RetreiveMoNumbers(out DataSet DSNumbers, out DataSet DSKeywords)
		{
			int intOriginatorTypeId = int.Parse(cboMessageType.SelectedValue.ToString());
			
			DSNumbers = null;
			DSKeywords = null;
			
			string sResult = "";
			try
			{
				Melbevik.SmsPress.wks20.MOService oWebService = new Melbevik.SmsPress.wks20.MOService();
				oWebService.Url = this.moservurl;
				sResult = oWebService.GetAvailableMONumbers(intOriginatorTypeId, lblUsage.Text, tbKeyword.Text, App.Instance.User.UserName, App.Instance.User.Password, out DSNumbers, out DSKeywords); 
			}
			catch(Exception exc)
			{
				// The exception text is given the "Error:" prefix, so ShowCreditCardPage shows it
				// instead of reading DSNumbers.
				sResult = "Error: " + exc.Message;
			}
			return sResult;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Binds the free numbers so that the list shows "originator" and SelectedValue yields
		/// "id".
		/// </summary>
		private void DisplayAvailableNumbers(DataSet DSNumbers)
		{
			cboPhoneList.DataSource = DSNumbers.Tables[0].DefaultView;
			cboPhoneList.DisplayMember = "originator";
			cboPhoneList.ValueMember="id";
		}

		/// <summary>
		/// Shows one message box and returns "" when the email or card check fails; otherwise it
		/// returns the service reply, whose "Success:" prefix the caller tests.
		/// </summary>
		private string PlaceOrderForNumber()
		{
			string sMsg = "";
			string sResult ="";
			if (!IsValidEmail(tbCont_EmailId.Text))
			{
				sMsg += "Please enter a valid email address.\nSetup Instructions of the Inbound Number will be sent on this address.\n";
			}
			sMsg+=ValidateCard();
			
			if(sMsg != "")
			{
				MessageBox.Show(sMsg);
			}
			else
			{
				string sVersion=GetVersion();
				int intMessageType = int.Parse(cboMessageType.SelectedValue.ToString());

				Melbevik.SmsPress.wks20.PaymentInfo oPaymentInfo= GetPaymentInfo();
				
				Melbevik.SmsPress.wks20.MOService oWebService = new Melbevik.SmsPress.wks20.MOService();
				oWebService.Url = this.moservurl;
				sResult = oWebService.PlaceMORequestWithVerCCV(intMessageType, tbCont_EmailId.Text.Trim(), tbCont_PhoneNo.Text.Trim(),
					tbCont_SpIns.Text.Trim(), oPaymentInfo, App.Instance.User.UserName, App.Instance.User.Password, sVersion,this.txtCCV.Text);
			
				return sResult;
			}
			return "";
		}

		#endregion

		private bool IsValidEmail(string text)
		{
			bool ret=true; 

			string strp = "\\w+([-+.]\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*";
			ret = System.Text.RegularExpressions.Regex.IsMatch(text,strp);
			if(ret == true)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Fires on every activation; the gotinfo check limits the account fetch until one has
		/// succeeded.
		/// </summary>
		private void OrderMOWizard_Activated(object sender, System.EventArgs e)
		{
			if(gotinfo == false)
			{
				ShowCurrentMOAccountDetails();
			}
		}

		private void GroupBox1_Enter(object sender, System.EventArgs e)
		{

		}

		private void comboBoxCurrency_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetValues();
		}

		/// <summary>
		/// Reads the selected plan row and the currency rate to set the fee fields, the ex-VAT
		/// labels, lblUsage and whether the keyword box is shown.
		/// </summary>
		private void SetValues()
		{
			int intMessageType = int.Parse(cboMessageType.SelectedValue.ToString());
			// BillingProductId is an integer column here, so the filter needs no quotes; with no
			// match, the fee fields keep their previous values.
			DataRow[] drSelected = DSMOAccountList.Tables[0].Select("BillingProductId=" + intMessageType);
			if (drSelected.Length > 0)
			{
				DataRowView drConversion = (DataRowView)comboBoxCurrency.SelectedItem;
				string sConversion = drConversion["CONVERSION"].ToString();
				// Service numbers use '.', so the dot is swapped for the current culture's
				// separator before parsing; for example, "1.15" becomes "1,15" under a comma
				// culture.
				sConversion = sConversion.Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
				decimal conversionValue = Convert.ToDecimal(sConversion);
				lblDescription.Text = drSelected[0]["Description"].ToString();
				
				SetupFee= decimal.Parse(drSelected[0]["SetupFee"].ToString().Trim().Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator));
				SetupFee *= conversionValue;
				vat_SetupFee = decimal.Parse(drSelected[0]["vat_SetupFee"].ToString().Trim().Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator));
				vat_SetupFee  *= conversionValue;
				// The stored fee includes VAT. For example, SetupFee 120.00 with vat_SetupFee
				// 20.00 at rate 1 shows "100.00 GB Pounds".
				decimal SetupValueWithoutVAT = SetupFee - vat_SetupFee;
				lblSetupFee.Text = SetupValueWithoutVAT.ToString("f2").Replace(".",NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator) +  ShowCurrency();
                
				MonthlyRent= decimal.Parse(drSelected[0]["Monthly_Rent"].ToString().Trim().Replace(".",NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator));
				MonthlyRent *= conversionValue;
				vat_MonthlyRent = decimal.Parse(drSelected[0]["vat_Monthly_Rent"].ToString().Trim().Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator));
				vat_MonthlyRent *= conversionValue;
				decimal RentWithoutVAT = MonthlyRent - vat_MonthlyRent;
				lblMonthlyRent.Text = RentWithoutVAT.ToString("f2").Replace(".",NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator) + ShowCurrency();
				// "SHA" or "DED" from this column drives the keyword box, the number search and
				// the final action.
				lblUsage.Text=drSelected[0]["AccountType"].ToString();				
				// With the figures above and MonthlyRent 30.00, TotalCost is 150.00, VAT included.
				TotalCost = SetupFee + MonthlyRent;
				TotalCost = decimal.Round(TotalCost,2);
			}
			// Only shared plans show the keyword box.
			if(lblUsage.Text=="SHA")
			{
				tbKeyword.Visible = true;
				lblKeyword.Visible = true;
			}
			else
			{
				tbKeyword.Visible = false;
				lblKeyword.Visible = false;
			}					
		}

		#region Events
		/// <summary>
		/// Attached only after both combo boxes are bound, because the handlers call SetValues,
		/// which reads both selections.
		/// </summary>
		private void setEvents()
		{
			this.comboBoxCurrency.SelectedIndexChanged += new System.EventHandler(comboBoxCurrency_SelectedIndexChanged);
			this.cboMessageType.SelectedIndexChanged += new System.EventHandler(cboMessageType_SelectedIndexChanged);
		}
		#region Version Support
		private string GetVersion()
		{
			string sVersion=System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString()
				+ "."
				+ System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString()
				+ "."
				+ System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build.ToString();
			
			return sVersion;
		}
		#endregion

		#endregion

        /// <summary>
        /// Opens the CCV help page in a 640 by 300 modal browser window when connected; otherwise
        /// it shows strInterntNotAvailableMsg.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (InternetConnection.DetermineConnectedState())
            {
                frmBrowse oBrwForm = new frmBrowse();
                // The address comes from the baseURL app setting in the configuration file, not
                // from the registry value the other URLs use.
                oBrwForm.url = System.Configuration.ConfigurationSettings.AppSettings["baseURL"].Trim() + "etxtweb/help/ccv.aspx";
                oBrwForm.WindowState = FormWindowState.Normal;
                oBrwForm.Height = 300;
                oBrwForm.Width = 640 ;
                oBrwForm.ShowDialog();
            }
            else
            {
                App.Instance.UserInfo(this, strInterntNotAvailableMsg);
            }
        }
        /// <summary>
        /// KeyPress follows KeyDown for the same key, so the flag set there decides whether this
        /// character is dropped.
        /// </summary>
        private void txtCCV_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (nonNumberEntered == true)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Clears the flag for each key, then sets it for any key other than a top-row digit, a
        /// keypad digit or Backspace.
        /// </summary>
        private void txtCCV_KeyDown(object sender, KeyEventArgs e)
        {
            nonNumberEntered = false;
            // Determine whether the keystroke is a number from the top of the keyboard.
            if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
            {
                // Determine whether the keystroke is a number from the keypad.
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                {
                    // Determine whether the keystroke is a backspace.
                    if (e.KeyCode != Keys.Back)
                    {
                        // A non-numerical keystroke was pressed.
                        // Set the flag to true and evaluate in KeyPress event.
                        nonNumberEntered = true;
                    }
                }
            }
        }
	}
}
