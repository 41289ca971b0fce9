/*
 * Runs a four-page wizard for buying message credits: a WizardController shows one panel per
 * WizardPageID and calls back into the IWizard methods here to validate each page before moving
 * on. Leaving the intro page fetches the currency table and then the user's credit balance,
 * product list and VAT rate. Choosing a product or a currency refreshes the prices through
 * ConvertValues. Leaving the buy page builds the card and fills the confirm page, and leaving the
 * confirm page checks the card fields again and runs the purchase under a named mutex. The fields
 * product, card, VATRate, dsCurrency and defaultCurrency carry state from one page to the next, so
 * the pages only work in their wizard order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Melbevik.SmsPress.Rpc;
using Melbevik.Common;
namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for BuyCreditsWizardDialog.
	/// </summary>
	public class BuyCreditsWizardDialog : Form, IWizard, IInternetConnectionClient
	{
        #region Constants

        /// <summary>
        /// Lowest year offered in the card start-year list; the constructor passes it as the first
        /// year of that list.
        /// </summary>
        private const int CardStartYearMin = 1996;
        private const int CardStartYearMax = 2015;
        /// <summary>
        /// Last year offered in the expiry-year list.
        /// </summary>
        private const int CardExpiryYearMax = 2015;
        private int cardExpiryYearMin;

        /// <summary>
        /// The numeric values are the page IDs registered with the wizard controller and switched
        /// on in the IWizard callbacks, so the two must stay in step.
        /// </summary>
        private enum WizardPageID
        {
            Intro = 0,
            BuyMessageCredits,
            ConfirmPurchaseCredits,
            Finish
        }
        #endregion


        #region Object State
        private WizardController wizardController;
        private User user;
        private InternetConnection internetConnection;

        /// <summary>
        /// Pack chosen in productComboBox; it is null until the product list has been loaded and an
        /// item selected, and PopulateConfirmPage later writes VATRate onto it.
        /// </summary>
        private SmsMTCreditsProduct product; 
        /// <summary>
        /// Filled as an out parameter by the credits RPC and used as a multiplier, so a value of
        /// 1.175 means 17.5% VAT on the confirm page.
        /// </summary>
        private decimal VATRate; 
        /// <summary>
        /// Built from the card fields when the buy page is left, and consumed by the purchase
        /// command on the confirm page.
        /// </summary>
        private UserCreditCard card;
        /// <summary>
        /// Set by txtCCV_KeyDown and read by txtCCV_KeyPress for the same keystroke, because
        /// KeyPress alone does not see the key code.
        /// </summary>
        private bool nonNumberEntered = false;

        #region Internet & Client Implementation
        
        /// <summary>
        /// Created on first use so that no connection exists unless an RPC or the purchase needs
        /// one; the closing handler checks the backing field so it does not create a connection
        /// just to close it.
        /// </summary>
        private InternetConnection InternetConnection
        {
            get
            {
                if(internetConnection == null)
                {
                    internetConnection = new InternetConnection(this);
                }
                return internetConnection;
            }
        }

        /// <summary>
        /// Gives the connection this dialog as its owner window.
        /// </summary>
        public IWin32Window IInternetConnectionClient_Owner
        {
            get
            {
                return this;
            }
        }

        #endregion
        #endregion

        #region Special Code Added for Currency
        /// <summary>
        /// Holds the currency table returned by the exchange service so that GetSelectedCurrencyId
        /// can look up the ID of the chosen currency at purchase time.
        /// </summary>
        System.Data.DataSet dsCurrency = null;
        /// <summary>
        /// Shown by the help button when no connection is detected.
        /// </summary>
        string strInterntNotAvailableMsg = "Could not connect to Internet. Please try again later.\nIf e-txt can not connect to the Internet, please configure your firewall to allow e-txt access.";
        /// <summary>
        /// CURRENCY text of the row whose CONVERSION is "1"; it stays empty if no such row is
        /// found, and then every selected currency is treated as foreign.
        /// </summary>
        string defaultCurrency = "";
        /// <summary>
        /// DECIMALCURRENCY text of that same row, used as the unit after the per-credit price.
        /// </summary>
        string defaultDecimalCurrency = "";
        #endregion
        





        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Label panelNameLabel;
		private System.Windows.Forms.Label panelInstructionsLabel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox productComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox cardNumberTextBox;
		private System.Windows.Forms.TextBox cardCustomerNameTextBox;
		private System.Windows.Forms.ComboBox cardStartMonthComboBox;
		private System.Windows.Forms.ComboBox cardStartYearComboBox;
		private System.Windows.Forms.ComboBox cardExpiryYearComboBox;
		private System.Windows.Forms.ComboBox cardExpiryMonthComboBox;
		private System.Windows.Forms.TextBox cardIssueTextBox;
		private System.Windows.Forms.Label productAmountLabel;
		private System.Windows.Forms.Label productQuantityLabel;
		private System.Windows.Forms.Panel buyMessageCreditsPanel;
		private System.Windows.Forms.Label creditsRemainingLabel;
		private System.Windows.Forms.Panel introPanel;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel finishPanel;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label updatedCreditsRemainingLabel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label cardDebitedLabel;
		private System.Windows.Forms.Label creditsAddedLabel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ComboBox comboBoxCurrency;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Panel ConfirmPurchaseCreditsPanel;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label lblConfirmQuantity;
		private System.Windows.Forms.Label lblConfirmCurrency;
		private System.Windows.Forms.Label lblConfirmCreditCard;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label lblConfirmPerUnitCost;
		private System.Windows.Forms.Label lblConfirmPerUnitCostLocal;
		private System.Windows.Forms.Label lblConfirmExVat;
		private System.Windows.Forms.Label lblConfirmExVatLocal;
		private System.Windows.Forms.Label lblConfirmVAT;
		private System.Windows.Forms.Label lblConfirmVATCost;
		private System.Windows.Forms.Label lblConfirmVATCostLocal;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label lblConfirmTotal;
		private System.Windows.Forms.Label lblConfirmTotalLocal;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label productBillingLineAmountLabelConverted;
		private System.Windows.Forms.Label productAmountLabelConverted;
		private System.Windows.Forms.Label productBillingLineAmountLabel;
		private System.Windows.Forms.Label lblLocaleCurrencyString;
		private System.Windows.Forms.Label lblMsgQty;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox txtCCV;
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because the wizard controller and the combo fillers
		/// below use the controls it creates.
		/// </summary>
		public BuyCreditsWizardDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

            // Get the user
            this.user = App.Instance.User;

            // Create the wizard controller
            this.wizardController = new WizardController(this, panelNameLabel, panelInstructionsLabel,
                backButton, nextButton, finishButton);

            // Initialize some controls
            this.cardExpiryYearMin = DateTime.Now.Year;
            // Clears the placeholder text the designer puts in the card boxes, so the user starts
            // with empty fields.
            this.cardNumberTextBox.Text = "";
            this.cardCustomerNameTextBox.Text = "";
            this.cardIssueTextBox.Text="";
            // Each date box gets a blank entry at index 0 followed by the real values; the
            // validation treats index 0 as "nothing chosen".
            this.PopulateMonthComboBox(this.cardStartMonthComboBox);
            this.PopulateYearComboBox(this.cardStartYearComboBox, CardStartYearMin, 2006);
            this.PopulateMonthComboBox(this.cardExpiryMonthComboBox);
            this.PopulateYearComboBox(this.cardExpiryYearComboBox, 2005, CardExpiryYearMax);

            // Initialize the wizard controller
            this.wizardController.InitializePageInfo();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Disposes the designer component container only when called from Dispose(), not from
            // the finalizer.
            if(disposing)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BuyCreditsWizardDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelInstructionsLabel = new System.Windows.Forms.Label();
            this.panelNameLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.finishButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.buyMessageCreditsPanel = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblLocaleCurrencyString = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.productQuantityLabel = new System.Windows.Forms.Label();
            this.productAmountLabel = new System.Windows.Forms.Label();
            this.productBillingLineAmountLabelConverted = new System.Windows.Forms.Label();
            this.productBillingLineAmountLabel = new System.Windows.Forms.Label();
            this.productAmountLabelConverted = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.productComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCCV = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.cardIssueTextBox = new System.Windows.Forms.TextBox();
            this.cardExpiryYearComboBox = new System.Windows.Forms.ComboBox();
            this.cardExpiryMonthComboBox = new System.Windows.Forms.ComboBox();
            this.cardStartYearComboBox = new System.Windows.Forms.ComboBox();
            this.cardStartMonthComboBox = new System.Windows.Forms.ComboBox();
            this.cardCustomerNameTextBox = new System.Windows.Forms.TextBox();
            this.cardNumberTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.creditsRemainingLabel = new System.Windows.Forms.Label();
            this.introPanel = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.finishPanel = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.creditsAddedLabel = new System.Windows.Forms.Label();
            this.cardDebitedLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.updatedCreditsRemainingLabel = new System.Windows.Forms.Label();
            this.ConfirmPurchaseCreditsPanel = new System.Windows.Forms.Panel();
            this.lblConfirmTotalLocal = new System.Windows.Forms.Label();
            this.lblConfirmTotal = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.lblConfirmVATCostLocal = new System.Windows.Forms.Label();
            this.lblConfirmVATCost = new System.Windows.Forms.Label();
            this.lblConfirmVAT = new System.Windows.Forms.Label();
            this.lblConfirmExVatLocal = new System.Windows.Forms.Label();
            this.lblConfirmExVat = new System.Windows.Forms.Label();
            this.lblMsgQty = new System.Windows.Forms.Label();
            this.lblConfirmPerUnitCostLocal = new System.Windows.Forms.Label();
            this.lblConfirmPerUnitCost = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lblConfirmCurrency = new System.Windows.Forms.Label();
            this.lblConfirmQuantity = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.lblConfirmCreditCard = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.buyMessageCreditsPanel.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.introPanel.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.finishPanel.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.ConfirmPurchaseCreditsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.panelInstructionsLabel);
            this.panel1.Controls.Add(this.panelNameLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(466, 72);
            this.panel1.TabIndex = 0;
            // 
            // panelInstructionsLabel
            // 
            this.panelInstructionsLabel.Location = new System.Drawing.Point(24, 24);
            this.panelInstructionsLabel.Name = "panelInstructionsLabel";
            this.panelInstructionsLabel.Size = new System.Drawing.Size(400, 32);
            this.panelInstructionsLabel.TabIndex = 3;
            this.panelInstructionsLabel.Text = "Panel instructions label.";
            // 
            // panelNameLabel
            // 
            this.panelNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.panelNameLabel.Location = new System.Drawing.Point(16, 8);
            this.panelNameLabel.Name = "panelNameLabel";
            this.panelNameLabel.Size = new System.Drawing.Size(384, 16);
            this.panelNameLabel.TabIndex = 2;
            this.panelNameLabel.Text = "Panel Name Label";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cancelButton);
            this.panel2.Controls.Add(this.backButton);
            this.panel2.Controls.Add(this.finishButton);
            this.panel2.Controls.Add(this.nextButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 565);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(466, 40);
            this.panel2.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(376, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 108;
            this.cancelButton.Text = "Cancel";
            // 
            // backButton
            // 
            this.backButton.Location = new System.Drawing.Point(208, 8);
            this.backButton.Name = "backButton";
            this.backButton.TabIndex = 100;
            this.backButton.Text = "< &Back";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // finishButton
            // 
            this.finishButton.Location = new System.Drawing.Point(288, 8);
            this.finishButton.Name = "finishButton";
            this.finishButton.TabIndex = 107;
            this.finishButton.Text = "&Finish";
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.Location = new System.Drawing.Point(288, 8);
            this.nextButton.Name = "nextButton";
            this.nextButton.TabIndex = 102;
            this.nextButton.Text = "&Next >";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // buyMessageCreditsPanel
            // 
            this.buyMessageCreditsPanel.Controls.Add(this.groupBox3);
            this.buyMessageCreditsPanel.Controls.Add(this.groupBox2);
            this.buyMessageCreditsPanel.Controls.Add(this.groupBox1);
            this.buyMessageCreditsPanel.Location = new System.Drawing.Point(0, 72);
            this.buyMessageCreditsPanel.Name = "buyMessageCreditsPanel";
            this.buyMessageCreditsPanel.Size = new System.Drawing.Size(464, 485);
            this.buyMessageCreditsPanel.TabIndex = 2;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblLocaleCurrencyString);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.comboBoxCurrency);
            this.groupBox3.Controls.Add(this.productQuantityLabel);
            this.groupBox3.Controls.Add(this.productAmountLabel);
            this.groupBox3.Controls.Add(this.productBillingLineAmountLabelConverted);
            this.groupBox3.Controls.Add(this.productBillingLineAmountLabel);
            this.groupBox3.Controls.Add(this.productAmountLabelConverted);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.productComboBox);
            this.groupBox3.Location = new System.Drawing.Point(8, 72);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(448, 184);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Buy Additional Message Credits";
            // 
            // lblLocaleCurrencyString
            // 
            this.lblLocaleCurrencyString.Location = new System.Drawing.Point(237, 78);
            this.lblLocaleCurrencyString.Name = "lblLocaleCurrencyString";
            this.lblLocaleCurrencyString.Size = new System.Drawing.Size(202, 16);
            this.lblLocaleCurrencyString.TabIndex = 15;
            this.lblLocaleCurrencyString.Text = "Equivalent UK price";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(256, 42);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(54, 16);
            this.label22.TabIndex = 14;
            this.label22.Text = "Currency:";
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.Location = new System.Drawing.Point(310, 38);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(129, 21);
            this.comboBoxCurrency.TabIndex = 13;
            this.comboBoxCurrency.SelectedIndexChanged += new System.EventHandler(this.comboBoxCurrency_SelectedIndexChanged);
            // 
            // productQuantityLabel
            // 
            this.productQuantityLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.productQuantityLabel.Location = new System.Drawing.Point(172, 81);
            this.productQuantityLabel.Name = "productQuantityLabel";
            this.productQuantityLabel.Size = new System.Drawing.Size(48, 13);
            this.productQuantityLabel.TabIndex = 12;
            this.productQuantityLabel.Text = "5000";
            // 
            // productAmountLabel
            // 
            this.productAmountLabel.AutoSize = true;
            this.productAmountLabel.Location = new System.Drawing.Point(172, 108);
            this.productAmountLabel.Name = "productAmountLabel";
            this.productAmountLabel.Size = new System.Drawing.Size(45, 16);
            this.productAmountLabel.TabIndex = 11;
            this.productAmountLabel.Text = "8888.88";
            // 
            // productBillingLineAmountLabelConverted
            // 
            this.productBillingLineAmountLabelConverted.AutoSize = true;
            this.productBillingLineAmountLabelConverted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
            this.productBillingLineAmountLabelConverted.Location = new System.Drawing.Point(308, 146);
            this.productBillingLineAmountLabelConverted.Name = "productBillingLineAmountLabelConverted";
            this.productBillingLineAmountLabelConverted.Size = new System.Drawing.Size(45, 16);
            this.productBillingLineAmountLabelConverted.TabIndex = 10;
            this.productBillingLineAmountLabelConverted.Text = "8888.88";
            this.productBillingLineAmountLabelConverted.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // productBillingLineAmountLabel
            // 
            this.productBillingLineAmountLabel.AutoSize = true;
            this.productBillingLineAmountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
            this.productBillingLineAmountLabel.Location = new System.Drawing.Point(172, 146);
            this.productBillingLineAmountLabel.Name = "productBillingLineAmountLabel";
            this.productBillingLineAmountLabel.Size = new System.Drawing.Size(10, 16);
            this.productBillingLineAmountLabel.TabIndex = 9;
            this.productBillingLineAmountLabel.Text = "£";
            // 
            // productAmountLabelConverted
            // 
            this.productAmountLabelConverted.AutoSize = true;
            this.productAmountLabelConverted.Location = new System.Drawing.Point(308, 107);
            this.productAmountLabelConverted.Name = "productAmountLabelConverted";
            this.productAmountLabelConverted.Size = new System.Drawing.Size(35, 16);
            this.productAmountLabelConverted.TabIndex = 8;
            this.productAmountLabelConverted.Text = "pence";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
            this.label5.Location = new System.Drawing.Point(8, 146);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 16);
            this.label5.TabIndex = 7;
            this.label5.Text = "TOTAL COST:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 27);
            this.label4.TabIndex = 6;
            this.label4.Text = "Cost per message credit: (excluding VAT)";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "Number of message credits :";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(432, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Choose the number of additional message credits you wish to &buy from the list be" +
                "low.";
            // 
            // productComboBox
            // 
            this.productComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.productComboBox.Location = new System.Drawing.Point(8, 38);
            this.productComboBox.Name = "productComboBox";
            this.productComboBox.Size = new System.Drawing.Size(239, 21);
            this.productComboBox.TabIndex = 3;
            this.productComboBox.SelectedIndexChanged += new System.EventHandler(this.productComboBox_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txtCCV);
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.cardIssueTextBox);
            this.groupBox2.Controls.Add(this.cardExpiryYearComboBox);
            this.groupBox2.Controls.Add(this.cardExpiryMonthComboBox);
            this.groupBox2.Controls.Add(this.cardStartYearComboBox);
            this.groupBox2.Controls.Add(this.cardStartMonthComboBox);
            this.groupBox2.Controls.Add(this.cardCustomerNameTextBox);
            this.groupBox2.Controls.Add(this.cardNumberTextBox);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Location = new System.Drawing.Point(8, 256);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(448, 220);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Payment Details";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(236, 75);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(109, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "What\'s this ?";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(187, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 16);
            this.label7.TabIndex = 8;
            this.label7.Text = "(required)";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(9, 79);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(134, 17);
            this.label6.TabIndex = 7;
            this.label6.Text = "&Card Verification Number:";
            // 
            // txtCCV
            // 
            this.txtCCV.Location = new System.Drawing.Point(152, 76);
            this.txtCCV.MaxLength = 4;
            this.txtCCV.Name = "txtCCV";
            this.txtCCV.Size = new System.Drawing.Size(34, 20);
            this.txtCCV.TabIndex = 8;
            this.txtCCV.Text = "";
            this.txtCCV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCCV_KeyDown);
            this.txtCCV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCCV_KeyPress);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(256, 162);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(56, 16);
            this.label21.TabIndex = 19;
            this.label21.Text = "(required)";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(352, 104);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(56, 16);
            this.label20.TabIndex = 18;
            this.label20.Text = "(required)";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(352, 50);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(56, 16);
            this.label19.TabIndex = 17;
            this.label19.Text = "(required)";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(10, 26);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(296, 16);
            this.label18.TabIndex = 14;
            this.label18.Text = "Type your credit or debit card details in the boxes below.";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(256, 130);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(80, 16);
            this.label17.TabIndex = 13;
            this.label17.Text = "(if applicable)";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(200, 184);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(80, 16);
            this.label16.TabIndex = 12;
            this.label16.Text = "(if applicable)";
            // 
            // cardIssueTextBox
            // 
            this.cardIssueTextBox.Location = new System.Drawing.Point(152, 184);
            this.cardIssueTextBox.MaxLength = 5;
            this.cardIssueTextBox.Name = "cardIssueTextBox";
            this.cardIssueTextBox.Size = new System.Drawing.Size(40, 20);
            this.cardIssueTextBox.TabIndex = 19;
            this.cardIssueTextBox.Text = "88888";
            this.cardIssueTextBox.Enter += new System.EventHandler(this.cardIssueTextBox_Enter);
            // 
            // cardExpiryYearComboBox
            // 
            this.cardExpiryYearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cardExpiryYearComboBox.Location = new System.Drawing.Point(200, 156);
            this.cardExpiryYearComboBox.Name = "cardExpiryYearComboBox";
            this.cardExpiryYearComboBox.Size = new System.Drawing.Size(48, 21);
            this.cardExpiryYearComboBox.TabIndex = 17;
            // 
            // cardExpiryMonthComboBox
            // 
            this.cardExpiryMonthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cardExpiryMonthComboBox.Location = new System.Drawing.Point(152, 156);
            this.cardExpiryMonthComboBox.Name = "cardExpiryMonthComboBox";
            this.cardExpiryMonthComboBox.Size = new System.Drawing.Size(40, 21);
            this.cardExpiryMonthComboBox.TabIndex = 16;
            // 
            // cardStartYearComboBox
            // 
            this.cardStartYearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cardStartYearComboBox.Location = new System.Drawing.Point(200, 130);
            this.cardStartYearComboBox.Name = "cardStartYearComboBox";
            this.cardStartYearComboBox.Size = new System.Drawing.Size(48, 21);
            this.cardStartYearComboBox.TabIndex = 14;
            // 
            // cardStartMonthComboBox
            // 
            this.cardStartMonthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cardStartMonthComboBox.Location = new System.Drawing.Point(152, 130);
            this.cardStartMonthComboBox.Name = "cardStartMonthComboBox";
            this.cardStartMonthComboBox.Size = new System.Drawing.Size(40, 21);
            this.cardStartMonthComboBox.TabIndex = 13;
            // 
            // cardCustomerNameTextBox
            // 
            this.cardCustomerNameTextBox.Location = new System.Drawing.Point(152, 104);
            this.cardCustomerNameTextBox.MaxLength = 100;
            this.cardCustomerNameTextBox.Name = "cardCustomerNameTextBox";
            this.cardCustomerNameTextBox.Size = new System.Drawing.Size(192, 20);
            this.cardCustomerNameTextBox.TabIndex = 11;
            this.cardCustomerNameTextBox.Text = "textBox3";
            this.cardCustomerNameTextBox.Enter += new System.EventHandler(this.cardCustomerNameTextBox_Enter);
            // 
            // cardNumberTextBox
            // 
            this.cardNumberTextBox.Location = new System.Drawing.Point(152, 48);
            this.cardNumberTextBox.MaxLength = 30;
            this.cardNumberTextBox.Name = "cardNumberTextBox";
            this.cardNumberTextBox.Size = new System.Drawing.Size(192, 20);
            this.cardNumberTextBox.TabIndex = 6;
            this.cardNumberTextBox.Text = "888888888888888888888888888888";
            this.cardNumberTextBox.Enter += new System.EventHandler(this.cardNumberTextBox_Enter);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(10, 184);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(80, 16);
            this.label15.TabIndex = 18;
            this.label15.Text = "&Issue Number:";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 157);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 16);
            this.label14.TabIndex = 15;
            this.label14.Text = "Expiry &Date:";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(10, 132);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(64, 16);
            this.label13.TabIndex = 12;
            this.label13.Text = "Valid &From:";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 107);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 16);
            this.label12.TabIndex = 10;
            this.label12.Text = "Card &Holder\'s Name:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 50);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 16);
            this.label11.TabIndex = 5;
            this.label11.Text = "&Card Number:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.creditsRemainingLabel);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(448, 56);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Current Message Credits";
            // 
            // creditsRemainingLabel
            // 
            this.creditsRemainingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.creditsRemainingLabel.Location = new System.Drawing.Point(16, 24);
            this.creditsRemainingLabel.Name = "creditsRemainingLabel";
            this.creditsRemainingLabel.Size = new System.Drawing.Size(392, 24);
            this.creditsRemainingLabel.TabIndex = 1;
            this.creditsRemainingLabel.Text = "You currently have 888888 message credits left.";
            // 
            // introPanel
            // 
            this.introPanel.Controls.Add(this.groupBox4);
            this.introPanel.Location = new System.Drawing.Point(0, 72);
            this.introPanel.Name = "introPanel";
            this.introPanel.Size = new System.Drawing.Size(464, 448);
            this.introPanel.TabIndex = 3;
            this.introPanel.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(8, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(448, 432);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Information";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 96);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(424, 24);
            this.label10.TabIndex = 2;
            this.label10.Text = "The card details are only transported to a bank to authorise your purchase.";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(424, 32);
            this.label8.TabIndex = 1;
            this.label8.Text = "You can be assured that your credit or debit card details will be securely encryp" +
                "ted during transport over the Internet so that no one can read your card informa" +
                "tion. ";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(424, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "This Wizard lets you buy message credits online using a credit or debit card.";
            // 
            // finishPanel
            // 
            this.finishPanel.Controls.Add(this.groupBox5);
            this.finishPanel.Location = new System.Drawing.Point(0, 72);
            this.finishPanel.Name = "finishPanel";
            this.finishPanel.Size = new System.Drawing.Size(464, 448);
            this.finishPanel.TabIndex = 4;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.creditsAddedLabel);
            this.groupBox5.Controls.Add(this.cardDebitedLabel);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.updatedCreditsRemainingLabel);
            this.groupBox5.Location = new System.Drawing.Point(8, 8);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(448, 432);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Message Credits Information";
            // 
            // creditsAddedLabel
            // 
            this.creditsAddedLabel.Location = new System.Drawing.Point(16, 88);
            this.creditsAddedLabel.Name = "creditsAddedLabel";
            this.creditsAddedLabel.Size = new System.Drawing.Size(424, 16);
            this.creditsAddedLabel.TabIndex = 5;
            this.creditsAddedLabel.Text = "5000 message credits have been added to your account.";
            // 
            // cardDebitedLabel
            // 
            this.cardDebitedLabel.Location = new System.Drawing.Point(16, 48);
            this.cardDebitedLabel.Name = "cardDebitedLabel";
            this.cardDebitedLabel.Size = new System.Drawing.Size(424, 32);
            this.cardDebitedLabel.TabIndex = 4;
            this.cardDebitedLabel.Text = "Your credit or debit card has been debited by £450.00.";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(192, 16);
            this.label9.TabIndex = 3;
            this.label9.Text = "Your payment has been authorised.";
            // 
            // updatedCreditsRemainingLabel
            // 
            this.updatedCreditsRemainingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.updatedCreditsRemainingLabel.Location = new System.Drawing.Point(16, 112);
            this.updatedCreditsRemainingLabel.Name = "updatedCreditsRemainingLabel";
            this.updatedCreditsRemainingLabel.Size = new System.Drawing.Size(424, 16);
            this.updatedCreditsRemainingLabel.TabIndex = 2;
            this.updatedCreditsRemainingLabel.Text = "You now have 888888 message credits left.";
            // 
            // ConfirmPurchaseCreditsPanel
            // 
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmTotalLocal);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmTotal);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.label29);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmVATCostLocal);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmVATCost);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmVAT);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmExVatLocal);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmExVat);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblMsgQty);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmPerUnitCostLocal);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmPerUnitCost);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.label26);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmCurrency);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmQuantity);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.label27);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.lblConfirmCreditCard);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.label25);
            this.ConfirmPurchaseCreditsPanel.Controls.Add(this.groupBox6);
            this.ConfirmPurchaseCreditsPanel.Location = new System.Drawing.Point(0, 72);
            this.ConfirmPurchaseCreditsPanel.Name = "ConfirmPurchaseCreditsPanel";
            this.ConfirmPurchaseCreditsPanel.Size = new System.Drawing.Size(464, 448);
            this.ConfirmPurchaseCreditsPanel.TabIndex = 5;
            // 
            // lblConfirmTotalLocal
            // 
            this.lblConfirmTotalLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
            this.lblConfirmTotalLocal.Location = new System.Drawing.Point(297, 189);
            this.lblConfirmTotalLocal.Name = "lblConfirmTotalLocal";
            this.lblConfirmTotalLocal.Size = new System.Drawing.Size(154, 15);
            this.lblConfirmTotalLocal.TabIndex = 17;
            this.lblConfirmTotalLocal.Text = "8888";
            // 
            // lblConfirmTotal
            // 
            this.lblConfirmTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
            this.lblConfirmTotal.Location = new System.Drawing.Point(173, 189);
            this.lblConfirmTotal.Name = "lblConfirmTotal";
            this.lblConfirmTotal.Size = new System.Drawing.Size(116, 15);
            this.lblConfirmTotal.TabIndex = 16;
            this.lblConfirmTotal.Text = "8888";
            // 
            // label29
            // 
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline);
            this.label29.Location = new System.Drawing.Point(14, 190);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(100, 15);
            this.label29.TabIndex = 15;
            this.label29.Text = "TOTAL AMOUNT:";
            // 
            // lblConfirmVATCostLocal
            // 
            this.lblConfirmVATCostLocal.Location = new System.Drawing.Point(297, 164);
            this.lblConfirmVATCostLocal.Name = "lblConfirmVATCostLocal";
            this.lblConfirmVATCostLocal.Size = new System.Drawing.Size(154, 15);
            this.lblConfirmVATCostLocal.TabIndex = 14;
            this.lblConfirmVATCostLocal.Text = "8888";
            // 
            // lblConfirmVATCost
            // 
            this.lblConfirmVATCost.Location = new System.Drawing.Point(173, 164);
            this.lblConfirmVATCost.Name = "lblConfirmVATCost";
            this.lblConfirmVATCost.Size = new System.Drawing.Size(116, 15);
            this.lblConfirmVATCost.TabIndex = 13;
            this.lblConfirmVATCost.Text = "8888";
            // 
            // lblConfirmVAT
            // 
            this.lblConfirmVAT.Location = new System.Drawing.Point(14, 164);
            this.lblConfirmVAT.Name = "lblConfirmVAT";
            this.lblConfirmVAT.Size = new System.Drawing.Size(107, 15);
            this.lblConfirmVAT.TabIndex = 12;
            this.lblConfirmVAT.Text = "VAT";
            // 
            // lblConfirmExVatLocal
            // 
            this.lblConfirmExVatLocal.Location = new System.Drawing.Point(297, 142);
            this.lblConfirmExVatLocal.Name = "lblConfirmExVatLocal";
            this.lblConfirmExVatLocal.Size = new System.Drawing.Size(154, 15);
            this.lblConfirmExVatLocal.TabIndex = 11;
            this.lblConfirmExVatLocal.Text = "8888";
            // 
            // lblConfirmExVat
            // 
            this.lblConfirmExVat.Location = new System.Drawing.Point(173, 142);
            this.lblConfirmExVat.Name = "lblConfirmExVat";
            this.lblConfirmExVat.Size = new System.Drawing.Size(116, 15);
            this.lblConfirmExVat.TabIndex = 10;
            this.lblConfirmExVat.Text = "8888";
            // 
            // lblMsgQty
            // 
            this.lblMsgQty.Location = new System.Drawing.Point(14, 142);
            this.lblMsgQty.Name = "lblMsgQty";
            this.lblMsgQty.Size = new System.Drawing.Size(159, 15);
            this.lblMsgQty.TabIndex = 9;
            this.lblMsgQty.Text = "Ex-VAT Cost:";
            // 
            // lblConfirmPerUnitCostLocal
            // 
            this.lblConfirmPerUnitCostLocal.Location = new System.Drawing.Point(297, 117);
            this.lblConfirmPerUnitCostLocal.Name = "lblConfirmPerUnitCostLocal";
            this.lblConfirmPerUnitCostLocal.Size = new System.Drawing.Size(154, 15);
            this.lblConfirmPerUnitCostLocal.TabIndex = 8;
            this.lblConfirmPerUnitCostLocal.Text = "8888";
            // 
            // lblConfirmPerUnitCost
            // 
            this.lblConfirmPerUnitCost.Location = new System.Drawing.Point(173, 117);
            this.lblConfirmPerUnitCost.Name = "lblConfirmPerUnitCost";
            this.lblConfirmPerUnitCost.Size = new System.Drawing.Size(117, 15);
            this.lblConfirmPerUnitCost.TabIndex = 7;
            this.lblConfirmPerUnitCost.Text = "8888";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(14, 117);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(155, 15);
            this.label26.TabIndex = 6;
            this.label26.Text = "Cost per Message Credit:";
            // 
            // lblConfirmCurrency
            // 
            this.lblConfirmCurrency.Location = new System.Drawing.Point(233, 93);
            this.lblConfirmCurrency.Name = "lblConfirmCurrency";
            this.lblConfirmCurrency.Size = new System.Drawing.Size(223, 15);
            this.lblConfirmCurrency.TabIndex = 5;
            this.lblConfirmCurrency.Text = "Approximate Price ";
            // 
            // lblConfirmQuantity
            // 
            this.lblConfirmQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblConfirmQuantity.Location = new System.Drawing.Point(170, 94);
            this.lblConfirmQuantity.Name = "lblConfirmQuantity";
            this.lblConfirmQuantity.Size = new System.Drawing.Size(43, 15);
            this.lblConfirmQuantity.TabIndex = 4;
            this.lblConfirmQuantity.Text = "8888";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(14, 94);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(148, 15);
            this.label27.TabIndex = 3;
            this.label27.Text = "Number of Message Credits:";
            // 
            // lblConfirmCreditCard
            // 
            this.lblConfirmCreditCard.Location = new System.Drawing.Point(127, 64);
            this.lblConfirmCreditCard.Name = "lblConfirmCreditCard";
            this.lblConfirmCreditCard.Size = new System.Drawing.Size(318, 15);
            this.lblConfirmCreditCard.TabIndex = 2;
            this.lblConfirmCreditCard.Text = "**********8888";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(14, 64);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(109, 15);
            this.label25.TabIndex = 1;
            this.label25.Text = "Credit Card Number:";
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point(8, 8);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(451, 434);
            this.groupBox6.TabIndex = 18;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Confirm Credits Purchase";
            // 
            // BuyCreditsWizardDialog
            // 
            this.AcceptButton = this.finishButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(466, 605);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buyMessageCreditsPanel);
            this.Controls.Add(this.finishPanel);
            this.Controls.Add(this.introPanel);
            this.Controls.Add(this.ConfirmPurchaseCreditsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuyCreditsWizardDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Buy Message Credits Wizard";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.BuyCreditsWizardDialog_Closing);
            this.Load += new System.EventHandler(this.BuyCreditsWizardDialog_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.buyMessageCreditsPanel.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.introPanel.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.finishPanel.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ConfirmPurchaseCreditsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region IWizard Implementation

        /// <summary>
        /// Registers each panel with its page ID, heading and instruction text; the controller
        /// shows these on the header labels passed to it in the constructor.
        /// </summary>
        public void IWizard_InitializePageInfo()
        {
            this.wizardController.AddPageInfo(
                (int)WizardPageID.Intro, 
                this.introPanel, 
                "Welcome to the Buy Message Credits Wizard",
				"This Wizard lets you buy SMS Press message credits online. Click Next to begin.");
            
			this.wizardController.AddPageInfo(
                (int)WizardPageID.BuyMessageCredits, 
                this.buyMessageCreditsPanel,
				"Buy Message Credits", 
				"Choose the number of message credits you wish to buy, fill in your credit or debit card details, then click Next to continue.");
            
			this.wizardController.AddPageInfo(
				(int)WizardPageID.ConfirmPurchaseCredits, 
				this.ConfirmPurchaseCreditsPanel,
				"Confirm Message Credits Purchase", 
				"Please review your order. To make any corrections please hit the 'Back' button. Click 'Next' to finish ordering.");
            
			this.wizardController.AddPageInfo(
                (int)WizardPageID.Finish, 
                this.finishPanel, 
                "Payment Authorised",
				"Your payment has been authorised and your messages have been credited. Click Finish to leave the Wizard.");
        }

        /// <summary>
        /// The Back button is turned on only on the confirm page, so the user can return there to
        /// correct card details, and it is turned off on the buy page and after payment.
        /// </summary>
        public void IWizard_OnPageActivated(WizardPageInfo pageInfo)
        {
            switch((WizardPageID)pageInfo.ID)
            {
                case WizardPageID.Intro:
                    break;
                    
                case WizardPageID.BuyMessageCredits:
                    this.wizardController.EnableBackButton(false);
                    break;
                    
                case WizardPageID.ConfirmPurchaseCredits:
                    this.wizardController.EnableBackButton(true);
                    break;
                    
                case WizardPageID.Finish:
                    this.wizardController.EnableBackButton(false);
                    break;

            }
        }

        /// <summary>
        /// Runs when the user leaves a page and does that page's work: fetching data, building the
        /// confirmation, or buying. Any exception is reported through UserError and leaves valid
        /// false, so the caller sees the page as not valid.
        /// </summary>
        public bool IWizard_ValidateAndStoreActivePageData(WizardPageInfo pageInfo)
        {
            bool valid = false;

            try
            {
                switch((WizardPageID)pageInfo.ID)
                {
                    case WizardPageID.Intro:
                        // Fetches exchange rates, balance, products and VAT rate; a missing
                        // connection throws InternetConnectionNotAvailableException, which the
                        // catch below reports.
                        this.UserSmsMTCreditsGet();
                        valid = true;
                        break;
                        
                    case WizardPageID.BuyMessageCredits:
                        // Builds the card object and the confirm labels from the buy page's inputs
                        // and prices.
                        this.PopulateConfirmPage();
                        valid = true;
                        break;
                        
                    case WizardPageID.ConfirmPurchaseCredits:
                        
                        #region Validation

                        // Collects every message; appending to a null string yields only the
                        // appended text, so null means all checks passed.
                        string strValidate = null;
                        //Check that card number has been entered
                        if(this.cardNumberTextBox.Text == string.Empty  || this.cardNumberTextBox.Text.Length==0)
                        {
                            strValidate="Kindly enter Card Number.";
                        }
                        //Check that card number is in right format
                        if(this.cardNumberTextBox.Text != string.Empty || this.cardNumberTextBox.Text.Length!=0)
                        {
                            // This check is reached only when the number box has text.
                            if(!Helper.ValidateCardNumber(this.cardNumberTextBox.Text))
                            {
                                strValidate ="\nEnter a valid Card Number.";
                            }
                        }
                        //Check that CCV has been entered
                        if(this.txtCCV.Text == string.Empty || this.txtCCV.Text.Length<3)
                        {
                            // A CCV that is blank after trimming gets one message, and a non-blank
                            // CCV shorter than three characters gets another, so the two never
                            // both fire.
                            if(this.txtCCV.Text.Trim().Length==0)
                                strValidate+="\nKindly enter Card Verification Number.";
                            
                            if(this.txtCCV.Text.Trim() != string.Empty && this.txtCCV.Text.Trim().Length <3)
                                strValidate+="\nKindly enter a valid Card Verification Number.";
                        }
                        //Check that Expiry Month is Entered
                        if(this.cardExpiryMonthComboBox.SelectedIndex==-1 || this.cardExpiryMonthComboBox.SelectedIndex==0)
                        {
                            // Index 0 is the blank entry added by PopulateMonthComboBox, and -1
                            // means nothing has been selected.
                            strValidate+="\nKindly select a valid card expiry month.";
                        }
                        //Check that Expiry Year is Entered
                        if(this.cardExpiryYearComboBox.SelectedIndex==-1 || this.cardExpiryYearComboBox.SelectedIndex==0)
                        {
                            strValidate+="\nKindly select a valid card expiry year.";
                        }
                        // All collected messages are thrown as one exception, so the catch shows
                        // them in a single UserError message.
                        if(strValidate!=null)
                            throw new Exception(strValidate);

                        #endregion
                        // Only runs when every check passed; a cancelled or failed purchase throws
                        // and leaves valid false.
                        this.UserSmsMTCreditsBuy();
                        valid = true;
                        break;
                        
                    case WizardPageID.Finish:
                        valid = true;
                        break;
                        
                    default:
                        valid = false;
                        break;
                }
            }
            catch(Exception ex)
            {
                App.Instance.UserError(this, ex.Message);
            }
            
            return valid;
        }

        public void IWizard_OnFinish()
        {
        }

        #endregion
        
        #region Event Handlers
        
        /// <summary>
        /// Loads the currency table before the product list on purpose: setting the product
        /// selection triggers ConvertValues, which reads the selected currency row and
        /// defaultCurrency.
        /// </summary>
        private void UserSmsMTCreditsGet()
        {
            // Without a detected connection nothing is fetched and
            // InternetConnectionNotAvailableException is thrown instead.
            bool bMode=Melbevik.SmsPress.InternetConnection.DetermineConnectedState();
            if(bMode)
            {
                #region Foreign Exchange Code
                string status="";
                //BUILD SERVICE ENDPOINT REQUEST
                ArrayList values=new ArrayList();

                //GET DATA FROM SERVER
                string strExchangeResult=NetworkUtil.CallServiceEndPoint(values,"GetConvertionValue",RegistryManager.Instance.GetStringValue("baseURL", "http://dmp.example/", "")+"services/ServiceEndPoint.aspx");
                // An empty response leaves the currency list unbound, and later price conversions
                // then fail inside ConvertValues.
                if(strExchangeResult != "")
                {
                    //GET CURRENCY DATASET FROM THE RESPONSE
                    dsCurrency=(System.Data.DataSet)NetworkUtil.ProcessResult(strExchangeResult,out status);

                    //PARSE THE DATASET
                    System.Data.DataTable dt=dsCurrency.Tables[0];
                    // Rows are bound through their DefaultView, so SelectedItem is a DataRowView,
                    // which the conversion code casts to when it reads columns by name.
                    this.comboBoxCurrency.DataSource=dt.DefaultView;
                    this.comboBoxCurrency.DisplayMember="CURRENCY";
                    this.comboBoxCurrency.ValueMember="CONVERSION";

                    //SET THE DEFAULT SELECTED VALUE TO 1
                    this.comboBoxCurrency.SelectedIndex=0;
                    // Records which row has a conversion rate of 1 as the base currency for all
                    // displayed prices.
                    this.FindDefaultCurrencyRowIndex(comboBoxCurrency);
                    
                }
                #endregion
            

                // Requests the balance and pack list with the current user's name and password,
                // through the lazily created connection.
                RpcUserSmsMTCreditsGet rpcUserSmsMTCreditsGet = new RpcUserSmsMTCreditsGet(this, this.InternetConnection);
                rpcUserSmsMTCreditsGet.SetInputParameters(App.Instance.User.UserName,App.Instance.User.Password);
                rpcUserSmsMTCreditsGet.Invoke();
            
                int creditsRemaining;  
                ArrayList productList;

                // Returns the balance, an ArrayList of SmsMTCreditsProduct items and the VAT
                // multiplier, which is stored straight into the VATRate field.
                rpcUserSmsMTCreditsGet.GetOutputParameters(
                    out creditsRemaining, 
                    out productList,
                    out this.VATRate);

                this.creditsRemainingLabel.Text =string.Format("You currently have {0} message credits left.", creditsRemaining);
                // Selecting the first product here fires the product handler, which fills the
                // price labels for the first time.
                this.PopulateProductComboBox(productList);            
            }
            else
            {
                throw new InternetConnectionNotAvailableException();
            }
                
        }

        /// <summary>
        /// Reads from labels that ConvertValues has already filled, so the buy page prices and the
        /// confirm page prices stay identical.
        /// </summary>
        private void PopulateConfirmPage()
        {
            //Populate Credit card Information
            this.card = new UserCreditCard(
                this.cardCustomerNameTextBox.Text,
                this.GetCardNumber(),
                this.GetCardStart(),
                this.GetCardExpiry(),
                this.cardIssueTextBox.Text,this.txtCCV.Text!=""?int.Parse(this.txtCCV.Text):0);

            // The product gets the VAT rate here, before its VAT amount and VAT-inclusive total
            // are read below.
            this.product.VATRate=this.VATRate;
            
            this.lblConfirmCreditCard.Text=card.Number;
            // Keeps only the last four digits, for example 1234567890123456 is shown as
            // ************3456; a number of four characters or fewer is fully masked.
            if(this.lblConfirmCreditCard.Text.Length > 4)
                this.lblConfirmCreditCard.Text="************"+this.lblConfirmCreditCard.Text.Substring(this.lblConfirmCreditCard.Text.Length-4);
            else
                this.lblConfirmCreditCard.Text="************";

            //Update Labels
            this.lblConfirmVAT.Text="VAT ("+((product.VATRate-1)*100).ToString("f1")+"%)";
            this.lblConfirmQuantity.Text=this.productQuantityLabel.Text;
            this.lblMsgQty.Text="Cost of "+product.Quantity.ToString()+" Message Credits: ";

            double confirmTotal= Convert.ToDouble(product.AmountText);
            confirmTotal=(double)(decimal)Math.Round((decimal)confirmTotal,2);

            // Reuses the ex-VAT totals already formatted on the buy page, in the base currency and
            // in the selected currency.
            this.lblConfirmExVat.Text=this.productBillingLineAmountLabel.Text;
            this.lblConfirmExVatLocal.Text=this.productBillingLineAmountLabelConverted.Text;
            
            //Get the conversion Figure
            string strSelectedConversion = ((System.Data.DataRowView)this.comboBoxCurrency.SelectedItem)["CONVERSION"].ToString();
            // The service sends rates with a dot, so the dot is replaced with the current
            // culture's separator before parsing; for example, "1.45" becomes "1,45" under a comma
            // culture and parses to 1.45.
            strSelectedConversion=strSelectedConversion.Replace(".",System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
            double dComparativeAmount = double.Parse(strSelectedConversion);

            // The VAT-inclusive total and the VAT are each multiplied by the rate, then rounded to
            // two places through decimal, which rounds halves to even, so 0.125 becomes 0.12.
            double dTotalConverted = (double)(decimal)product.AmountInclVat * dComparativeAmount;
            dTotalConverted=(double)(decimal)Math.Round((decimal)dTotalConverted,2);

            double dVATConverted = (double)(decimal)product.VATAmount * dComparativeAmount;
            dVATConverted = (double)(decimal)Math.Round((decimal)dVATConverted,2);

            string strCurrencyString= ((System.Data.DataRowView)this.comboBoxCurrency.SelectedItem)["CURRENCY"].ToString();
            string strDecimalCurrencyString= ((System.Data.DataRowView)this.comboBoxCurrency.SelectedItem)["DECIMALCURRENCY"].ToString();

            this.lblConfirmPerUnitCost.Text=this.productAmountLabel.Text;
            // Base-currency figures are rounded to two places and labelled with the default
            // currency name.
            this.lblConfirmTotal.Text=Math.Round(product.AmountInclVat,2) +" "+defaultCurrency;
            this.lblConfirmVATCost.Text=Math.Round(product.VATAmount,2)+" "+defaultCurrency;
            
            // Shows the approximate local figures only when the selected currency is not the base
            // one; otherwise it blanks them and hides their column heading.
            if(strCurrencyString != defaultCurrency)
            {
                this.lblConfirmCurrency.Visible = true;
                System.Data.DataRowView vHelper =  (System.Data.DataRowView)this.comboBoxCurrency.SelectedItem;
                // Takes the heading text from the row's second column.
                this.lblConfirmCurrency.Text="Approximate price in "+vHelper[1].ToString();

                this.lblConfirmPerUnitCostLocal.Text=this.productAmountLabelConverted.Text;
                this.lblConfirmTotalLocal.Text=dTotalConverted +" "+strCurrencyString;
                this.lblConfirmVATCostLocal.Text=dVATConverted+" "+strCurrencyString;
            }
            else
            {
                this.lblConfirmCurrency.Visible = false;
                this.lblConfirmPerUnitCostLocal.Text="";
                this.lblConfirmTotalLocal.Text="";
                this.lblConfirmExVatLocal.Text="";
                this.lblConfirmVATCostLocal.Text="";
            }
        }

        /// <summary>
        /// Places the order for the stored card and product under a machine-spanning mutex, then
        /// fills the finish page. Any failure or cancellation is thrown back to the page
        /// validation.
        /// </summary>
        private void UserSmsMTCreditsBuy()
        {
            //Get the currency id
            int iCurrencyId = GetSelectedCurrencyId();

            //Call remote procedure
            CmdUserSmsMTCreditsBuy ee = new CmdUserSmsMTCreditsBuy(this, this.card, this.product,iCurrencyId, this.InternetConnection);
            // Wraps the buy command in the "BuyCredits" mutex; the message, which names this
            // machine, is the text used when another machine already holds that mutex.
            CmdGetMutex cmdGetMutex = new CmdGetMutex("BuyCredits", App.Instance.mutex_BuyCredits_Key, true, "Buy Credits : "+product.Quantity+" Credits are being purchased on another machine "+App.Instance.MachineName, ee,true,600);
            cmdGetMutex.Execute();

            // Only a successful run updates the labels; otherwise the exception keeps the wizard
            // from reporting the confirm page as valid.
            if(cmdGetMutex.result)
            {
                this.cardDebitedLabel.Text=String.Format("Your credit or debit card has been debited by {0}", this.lblConfirmTotal.Text);
                // The converted total is added in brackets only when the buy page showed one, that
                // is, when a non-base currency was chosen.
                if(this.productBillingLineAmountLabelConverted.Text.Trim()!="")
                {
                    this.cardDebitedLabel.Text+=" ("+this.lblConfirmTotalLocal.Text.Trim()+")";
                }

                // The buy page balance is refreshed too, from the balance the purchase command
                // returned.
                this.creditsRemainingLabel.Text = string.Format("You currently have {0} message credits left.", ee.smsMTCreditsRemaining);
                this.creditsAddedLabel.Text = string.Format("{0} message credits have been added to your account.", ee.smsMTCreditsBought);
                this.updatedCreditsRemainingLabel.Text = string.Format("You now have {0} message credits left.", ee.smsMTCreditsRemaining);
            }
            else
                throw new ApplicationException("The operation was cancelled by the user");
            
        }

        /// <summary>
        /// Items are appended without clearing the list, and the ComboBox shows each product
        /// through its ToString.
        /// </summary>
        private void PopulateProductComboBox(ArrayList productList)
        {
            foreach (SmsMTCreditsProduct product in productList)
            {
                this.productComboBox.Items.Add(product);
            }
            // With an empty list, setting index 0 throws ArgumentOutOfRangeException, which
            // reaches the page validation catch.
            this.productComboBox.SelectedIndex = 0;
        }

        private void PopulateMonthComboBox(ComboBox comboBox)
        {
            // The blank first entry is index 0, which the expiry checks reject.
            comboBox.Items.Add(new ComboBoxObject("", ""));
            for(int month = 1; month <= 12; month++)
            {
                // Pads to two digits, so month 3 gives "03".
                string dataText = month.ToString("d2");
                string displayText = dataText;
                string toolTipText = dataText;
                comboBox.Items.Add(new ComboBoxObject(displayText, dataText));
            }
        }

        /// <summary>
        /// Adds a blank entry, then one entry per year from yearMin to yearMax inclusive.
        /// </summary>
        private void PopulateYearComboBox(ComboBox comboBox, int yearMin, int yearMax)
        {
            comboBox.Items.Add(new ComboBoxObject("", ""));
            for(int year = yearMin; year <= yearMax; year++)
            {
                string dataText = year.ToString();
                // Keeps the last two digits, so 2007 gives "07" alongside the full "2007".
                string displayText = year.ToString().Substring(2);
                comboBox.Items.Add(new ComboBoxObject(dataText, displayText));
            }
        }

        /// <summary>
        /// Stores the chosen pack for the later pages and refreshes its quantity and prices.
        /// </summary>
        private void OnProductSelectionChanged()
        {
            this.product = this.GetSelectedProduct();
            if(this.product != null)
            {
                this.productQuantityLabel.Text = this.product.Quantity.ToString();
                this.ConvertValues(this.product);
            }
        }
        
        /// <summary>
        /// Returns null while nothing is selected, which makes callers skip price updates.
        /// </summary>
        private SmsMTCreditsProduct GetSelectedProduct()
        {
            SmsMTCreditsProduct product = null;
            if(this.productComboBox.SelectedIndex != -1)
            {
                product = (SmsMTCreditsProduct)this.productComboBox.SelectedItem;
            }
            return product;
        }

        /// <summary>
        /// Spaces are removed, so "1234 5678" is sent as "12345678".
        /// </summary>
        private string GetCardNumber()
        {
            return this.cardNumberTextBox.Text.Replace(" ", "");
        }
        
        private string GetCardStart()
        {
            return this.GetCardDate(this.cardStartMonthComboBox, this.cardStartYearComboBox);
        }
        
        private string GetCardExpiry()
        {
            return this.GetCardDate(this.cardExpiryMonthComboBox, this.cardExpiryYearComboBox);
        }

        /// <summary>
        /// Concatenates the selected month's DataText and year's DataText. It returns null when
        /// either box has no selection, and a blank entry contributes empty text.
        /// </summary>
        private string GetCardDate(ComboBox monthComboBox, ComboBox yearComboBox)
        {
            string start = null;
            ComboBoxObject month = (ComboBoxObject)monthComboBox.SelectedItem;
            ComboBoxObject year = (ComboBoxObject)yearComboBox.SelectedItem;
            if(month != null && year != null)
            {
                start = month.DataText + year.DataText; 
            }
            return start;
        }

		/// <summary>
		/// The connection flag is always true here, so the load always hands control to the wizard
		/// controller.
		/// </summary>
		private void BuyCreditsWizardDialog_Load(object sender, System.EventArgs e)
		{
			bool internetConnected = false;
			try
			{
				internetConnected = true;
			}
			catch(InternetConnectionNotAvailableException ex)
			{
				App.Instance.UserError(this, ex.Message);
			}
			if(!internetConnected)
			{
				this.Close();
			}
			else
			{
				this.wizardController.OnLoad();
			}
		}

        private void backButton_Click(object sender, System.EventArgs e)
        {
            this.wizardController.OnBack();
        }
        
		/// <summary>
		/// Checks the card fields before letting the controller advance, showing a warning instead
		/// of moving on when something is missing.
		/// </summary>
		private void nextButton_Click(object sender, System.EventArgs e)
		{
            #region Checking valid entries of CCV, Card holder


            // Visible reads false while a parent is hidden, so these checks run only while the
            // card fields are on screen.
            if(this.txtCCV.Visible && this.txtCCV.Enabled)
            {
                string strValidate = null;
                //Check that card number has been entered
                if(this.cardNumberTextBox.Text == string.Empty  || this.cardNumberTextBox.Text.Length==0)
                {
                    strValidate="Kindly enter Card Number.";
                }
                //Check that card number is in right format
                if(this.cardNumberTextBox.Text != string.Empty || this.cardNumberTextBox.Text.Length!=0)
                {
                    if(!Helper.ValidateCardNumber(this.cardNumberTextBox.Text))
                    {
                        strValidate ="\nEnter a valid Card Number.";
                    }
                }
                //Check that CCV has been entered
                if(this.txtCCV.Text == string.Empty || this.txtCCV.Text.Length<3)
                {
                    if(this.txtCCV.Text.Trim().Length==0)
                        strValidate+="\nKindly enter Card Verification Number.";
                    
                    if(this.txtCCV.Text.Trim() != string.Empty && this.txtCCV.Text.Trim().Length <3)
                        strValidate+="\nKindly enter a valid Card Verification Number.";
                }
                //Check that Expiry Month is Entered
                if(this.cardExpiryMonthComboBox.SelectedIndex==-1 || this.cardExpiryMonthComboBox.SelectedIndex==0)
                {
                    strValidate+="\nKindly select a valid card expiry month.";
                }
                //Check that Expiry Year is Entered
                if(this.cardExpiryYearComboBox.SelectedIndex==-1 || this.cardExpiryYearComboBox.SelectedIndex==0)
                {
                    strValidate+="\nKindly select a valid card expiry year.";
                }
                // Advances only when no message was collected; the same checks run again before
                // the purchase in IWizard_ValidateAndStoreActivePageData.
                if(strValidate!=null)
                    MessageBox.Show(strValidate,"eTxt",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                else
                    this.wizardController.OnNext();
            }
            else
                this.wizardController.OnNext();


            #endregion
		}
        
        private void finishButton_Click(object sender, System.EventArgs e)
        {
            // DialogResult is set before the controller is told, so a modal caller receives OK
            // when the form closes.
            this.DialogResult = DialogResult.OK;
            this.wizardController.OnFinish();
        }

        /// <summary>
        /// The controller may cancel the close, so the connection is closed only when the close
        /// goes ahead.
        /// </summary>
        private void BuyCreditsWizardDialog_Closing(object sender, CancelEventArgs e)
        {
            this.wizardController.OnClosing(e);
            // Tests the backing field rather than the property, so a connection that was never
            // used is not created just to be closed.
            if(!e.Cancel && this.internetConnection != null)
            {
                this.InternetConnection.Close();
            }
        }

        /// <summary>
        /// Recomputes the product and its prices whenever the selection changes, including the
        /// first selection made in code.
        /// </summary>
        private void productComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.OnProductSelectionChanged();
        }

        /// <summary>
        /// Selecting all the text on entry lets a new value replace the old one by typing.
        /// </summary>
        private void cardNumberTextBox_Enter(object sender, EventArgs e)
        {
            cardNumberTextBox.SelectAll();
        }

        private void cardCustomerNameTextBox_Enter(object sender, EventArgs e)
        {
            cardCustomerNameTextBox.SelectAll();
        }

        private void cardIssueTextBox_Enter(object sender, EventArgs e)
        {
            cardIssueTextBox.SelectAll();
        }
        
        #endregion

        /// <summary>
        /// Binding the currency list fires this before any product exists, and the null check skips
        /// conversion in that case.
        /// </summary>
        private void comboBoxCurrency_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(this.product != null)
            {
                this.ConvertValues(this.product);
            }
        }

        /// <summary>
        /// ConvertValues Method
        /// </summary>
        private void ConvertValues(SmsMTCreditsProduct product)
        {
            // Any failure, such as no currency row selected or text that cannot be parsed, is
            // rethrown as ApplicationException "In Convert" with the original as inner exception.
            try
            {
                //Get the selected currency object
                //Get the conversion Figure
                string strSelectedConversion = ((System.Data.DataRowView)this.comboBoxCurrency.SelectedItem)["CONVERSION"].ToString();
                
                // The same dot-to-culture-separator step as on the confirm page, so both pages
                // parse the rate alike.
                strSelectedConversion=strSelectedConversion.Replace(".",System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
                double dComparativeAmount = double.Parse(strSelectedConversion);

                //Get the decimal divisor
                int iDecimalDivisorFactor = Convert.ToInt32(((System.Data.DataRowView)this.comboBoxCurrency.SelectedItem)["DECIMALDIVIDOR"].ToString());

                string strCurrencyString= ((System.Data.DataRowView)this.comboBoxCurrency.SelectedItem)["CURRENCY"].ToString();
                string strDecimalCurrencyString= ((System.Data.DataRowView)this.comboBoxCurrency.SelectedItem)["DECIMALCURRENCY"].ToString();

                //Per Unit Cost
                double total = Convert.ToDouble(product.Amount * 100.00M);
                // Per-credit cost is scaled by 100, then multiplied by the rate and the row's
                // DECIMALDIVIDOR and divided by 100; for example, Amount 0.09 gives total 9.0, and
                // with a rate of 1.5 and a divisor of 100 the converted figure is 9 × 1.5 × 100 /
                // 100 = 13.5.
                double dPerUnitCostConverted = (total * dComparativeAmount * iDecimalDivisorFactor)/100;
                            
                //Get the total amount
                double totalCost = Convert.ToDouble(product.TotalAmountText);
                // The pack total is parsed from its text form and multiplied by the same rate; for
                // example, 450 at 1.5 gives 675.
                double dTotalConverted = totalCost * dComparativeAmount;
                
                // The base per-credit figure is shown with one decimal place and the base total
                // with two.
                this.productAmountLabel.Text = total.ToString("f1")+" "+defaultDecimalCurrency;
                this.productBillingLineAmountLabel.Text = totalCost.ToString("f2")+" "+defaultCurrency;

                // Shows the converted column only for a non-base currency; otherwise it empties
                // those labels, and the confirm and purchase code then treat the empty text as "no
                // conversion".
                if(strCurrencyString != defaultCurrency)
                {
                    this.lblLocaleCurrencyString.Visible = true;
                    System.Data.DataRowView vHelper =  (System.Data.DataRowView)this.comboBoxCurrency.SelectedItem;
                    this.lblLocaleCurrencyString.Text="Approximate price in "+vHelper[1].ToString();
                    this.productAmountLabelConverted.Text=dPerUnitCostConverted.ToString("f2")+" "+strDecimalCurrencyString;
                    this.productBillingLineAmountLabelConverted.Text = dTotalConverted.ToString("f2")+" "+strCurrencyString;
                }
                else
                {
                    this.productAmountLabelConverted.Text="";
                    this.lblLocaleCurrencyString.Visible = false;
                    this.productBillingLineAmountLabelConverted.Text="";
                }

            }
            catch (Exception ex)
            {
                // Because handlers run synchronously, this exception reaches whatever changed the
                // selection in code; during the intro page step that is the page validation catch,
                // which shows this wrapper's message.
                throw new ApplicationException("In Convert",ex);
            }
        }

        ///<summary>
        ///Function to find the index of the default currency row (conversion rate 1)
        ///</summary>
        private void FindDefaultCurrencyRowIndex(ComboBox comboBoxCurrency)
        {
            int iTargetIndex = -1;
            // Asks ComboBoxHelper for the index of the first item whose CONVERSION column equals
            // "1".
            iTargetIndex = ComboBoxHelper.FindIndexForDataRowViewItem(comboBoxCurrency, "CONVERSION", "1");
            // When no row matches, both default names keep their empty values.
            if(iTargetIndex>-1)
            {
                defaultCurrency=((System.Data.DataRowView)this.comboBoxCurrency.Items[iTargetIndex])["CURRENCY"].ToString();
                defaultDecimalCurrency=((System.Data.DataRowView)this.comboBoxCurrency.Items[iTargetIndex])["DECIMALCURRENCY"].ToString();
            }
        }

        /// <summary>
        /// Maps the selected currency to its ID column; it returns 0 when nothing is selected or no
        /// row matches.
        /// </summary>
        private int GetSelectedCurrencyId()
        {
            int iCurrencyId=0;
            
            //Get the Selected Currency Id
            if(this.comboBoxCurrency.SelectedIndex > -1)
            {
                System.Data.DataRowView vHelper =  (System.Data.DataRowView)this.comboBoxCurrency.SelectedItem;
                
                string strCurrency="";
                strCurrency = vHelper["CURRENCY"].ToString();

                System.Data.DataTable drCurrency =dsCurrency.Tables[0];
                // Single quotes are doubled for the DataTable.Select filter, so a name like O'X
                // becomes 'O''X' instead of breaking the expression.
                System.Data.DataRow[] dr  =drCurrency.Select("CURRENCY ='"+strCurrency.Replace("'","''")+"'");
                            
                if(dr.Length>0)
                {
                    // If several rows share a name, the first one found supplies the ID.
                    iCurrencyId = int.Parse(dr[0]["ID"].ToString());
                }
            }
            return iCurrencyId;
        }

        private void txtCCV_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The flag is reset on every key. Per the Keys enumeration, the ranges are the top-row
            // digits, the keypad digits and Backspace; any other key marks the keystroke as
            // non-numeric.
            nonNumberEntered = false;
            //Check for non-numeric inputs
			if((e.KeyValue<48 || e.KeyValue>57) && (e.KeyValue<96 || e.KeyValue>105) && (e.KeyValue != 8)) 
			{
				nonNumberEntered = true;
			}
        }

        private void txtCCV_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //Check for non-numeric inputs
			if(nonNumberEntered) 
			{
				// Marking the event handled stops the character from being inserted into the CCV
				// box.
				e.Handled = true;
			}

        }
        
        #region What's this ?

        /// <summary>
        /// Opens the CCV help page in a fixed-size modal browser window, but only when a connection
        /// is detected.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            bool bMode=Melbevik.SmsPress.InternetConnection.DetermineConnectedState();
            if(bMode)
            {
                frmBrowse fBrowse = new frmBrowse();
                // The help address is built from the baseURL app setting, not from the registry
                // value used for the service calls.
                fBrowse.url=System.Configuration.ConfigurationSettings.AppSettings["baseURL"].Trim()+"etxtweb/help/ccv.aspx";
                fBrowse.WindowState=FormWindowState.Normal;
                fBrowse.Height = 300;
                fBrowse.Width = 640;
                fBrowse.ShowDialog();
            }
            else
            {
                // Without a connection, the user gets the stored message instead of the page.
                App.Instance.UserInfo(this,strInterntNotAvailableMsg);
            }
        }
        #endregion
		
    }
}
