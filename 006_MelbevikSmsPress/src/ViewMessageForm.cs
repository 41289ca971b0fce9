/*
 * Shows one message document in a fixed-size window, and the caller must set MessageDoc before the
 * form is shown. On Load the header labels, body text and delivery status panel are filled in one
 * of two ways. A MessageMTDocument gets its recipients, sent and deliver-after times, and a status
 * view. Any other document is treated as a MessageMODocument, and the header is squeezed to show
 * only the sender and the received date. Menu items and toolbar buttons both call the same small
 * On* helpers. Reply and forward build a new MessageMTDocument and open SendMessageForm modally,
 * while saving as a template first validates the sender and body.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.IO;
using System.Text;

using TD.SandBar;
using Melbevik.Core.Model;


namespace Melbevik.SmsPress
{
	public class ViewMessageForm : Form
    {
        /// <summary>
        /// The message being shown. Load reads it with no null check, so it must be set before the
        /// form is shown; only the print handler checks it for null.
        /// </summary>
        private Document messageDoc;

        public Document MessageDoc
        {
            get { return messageDoc; }
            set { messageDoc = value; }
        }

        private System.Windows.Forms.ImageList toolBarImageList;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label fromLabel;
		private System.Windows.Forms.Label toLabel;
		private System.Windows.Forms.Label sentLabel;
		private System.Windows.Forms.RichTextBox contentTextBox;
		private System.Windows.Forms.ImageList toolBarImageListNew;
		private System.Windows.Forms.Label deliveryLabel;
		private System.Windows.Forms.Label label5;
		private TD.SandBar.SandBarManager sandBarManager1;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		private TD.SandBar.MenuBar menuBar1;
		private TD.SandBar.MenuBarItem menuItem1;
		private TD.SandBar.MenuButtonItem printPreviewMenuItem;
		private TD.SandBar.MenuButtonItem printMenuItem;
		private TD.SandBar.MenuButtonItem saveAsMessageTemplateMenuItem;
		private TD.SandBar.MenuButtonItem closeMenuItem;
		private TD.SandBar.MenuBarItem menuItem2;
		private TD.SandBar.MenuButtonItem copyMenuItem;
		private TD.SandBar.MenuButtonItem selectAllMenuItem;
		private TD.SandBar.MenuBarItem menuItem3;
		private TD.SandBar.MenuButtonItem toolBarMenuItem;
		private TD.SandBar.MenuBarItem actionsMenuItem;
		private TD.SandBar.MenuButtonItem forwardMenuItem;
		private TD.SandBar.MenuBarItem helpMenuItem;
		private TD.SandBar.MenuButtonItem contentsMenuItem;
		private TD.SandBar.MenuButtonItem searchForHelpOnMenuItem;
		private TD.SandBar.MenuButtonItem aboutMenuItem;
		private TD.SandBar.ToolBar toolBar;
		private TD.SandBar.ButtonItem copyToolBarButton;
		private TD.SandBar.ButtonItem helpToolBarButton;
		private TD.SandBar.MenuButtonItem mnuReply;
		private TD.SandBar.ButtonItem replyToolBarButton;
		private TD.SandBar.ButtonItem forwardToolBarButton;
		private System.Windows.Forms.PrintDialog printSMSDialog;
        private SmsPrintDocument printSMSDocument; 
        private CtrlDeliveryStatus ctrlDeliveryStatus1;
        private System.Windows.Forms.Panel panelStatus;
		private System.ComponentModel.IContainer components;


		public ViewMessageForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewMessageForm));
            this.toolBarImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolBarImageListNew = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.deliveryLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.sentLabel = new System.Windows.Forms.Label();
            this.toLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.fromLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.contentTextBox = new System.Windows.Forms.RichTextBox();
            this.sandBarManager1 = new TD.SandBar.SandBarManager();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.menuItem1 = new TD.SandBar.MenuBarItem();
            this.printPreviewMenuItem = new TD.SandBar.MenuButtonItem();
            this.printMenuItem = new TD.SandBar.MenuButtonItem();
            this.saveAsMessageTemplateMenuItem = new TD.SandBar.MenuButtonItem();
            this.closeMenuItem = new TD.SandBar.MenuButtonItem();
            this.menuItem2 = new TD.SandBar.MenuBarItem();
            this.copyMenuItem = new TD.SandBar.MenuButtonItem();
            this.selectAllMenuItem = new TD.SandBar.MenuButtonItem();
            this.menuItem3 = new TD.SandBar.MenuBarItem();
            this.toolBarMenuItem = new TD.SandBar.MenuButtonItem();
            this.actionsMenuItem = new TD.SandBar.MenuBarItem();
            this.mnuReply = new TD.SandBar.MenuButtonItem();
            this.forwardMenuItem = new TD.SandBar.MenuButtonItem();
            this.helpMenuItem = new TD.SandBar.MenuBarItem();
            this.contentsMenuItem = new TD.SandBar.MenuButtonItem();
            this.searchForHelpOnMenuItem = new TD.SandBar.MenuButtonItem();
            this.aboutMenuItem = new TD.SandBar.MenuButtonItem();
            this.toolBar = new TD.SandBar.ToolBar();
            this.replyToolBarButton = new TD.SandBar.ButtonItem();
            this.forwardToolBarButton = new TD.SandBar.ButtonItem();
            this.copyToolBarButton = new TD.SandBar.ButtonItem();
            this.helpToolBarButton = new TD.SandBar.ButtonItem();
            this.printSMSDialog = new System.Windows.Forms.PrintDialog();
            this.printSMSDocument = new Melbevik.SmsPress.SmsPrintDocument(this.components);
            this.panelStatus = new System.Windows.Forms.Panel();
            this.ctrlDeliveryStatus1 = new Melbevik.SmsPress.CtrlDeliveryStatus();
            this.panel1.SuspendLayout();
            this.topSandBarDock.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBarImageList
            // 
            this.toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageList.ImageStream")));
            this.toolBarImageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // toolBarImageListNew
            // 
            this.toolBarImageListNew.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.toolBarImageListNew.ImageSize = new System.Drawing.Size(32, 32);
            this.toolBarImageListNew.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageListNew.ImageStream")));
            this.toolBarImageListNew.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.deliveryLabel);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.sentLabel);
            this.panel1.Controls.Add(this.toLabel);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.fromLabel);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(554, 79);
            this.panel1.TabIndex = 1;
            // 
            // deliveryLabel
            // 
            this.deliveryLabel.Location = new System.Drawing.Point(368, 16);
            this.deliveryLabel.Name = "deliveryLabel";
            this.deliveryLabel.Size = new System.Drawing.Size(160, 23);
            this.deliveryLabel.TabIndex = 7;
            this.deliveryLabel.Text = "Wed 88/88/8888 88:88";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(312, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 23);
            this.label5.TabIndex = 6;
            this.label5.Text = "Delivery:";
            // 
            // sentLabel
            // 
            this.sentLabel.Location = new System.Drawing.Point(79, 64);
            this.sentLabel.Name = "sentLabel";
            this.sentLabel.Size = new System.Drawing.Size(120, 23);
            this.sentLabel.TabIndex = 5;
            this.sentLabel.Text = "Wed 88/88/8888 88:88";
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(79, 40);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(447, 23);
            this.toLabel.TabIndex = 0;
            this.toLabel.Text = "label5";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 23);
            this.label4.TabIndex = 3;
            this.label4.Text = "Date:";
            // 
            // fromLabel
            // 
            this.fromLabel.Location = new System.Drawing.Point(79, 16);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(224, 16);
            this.fromLabel.TabIndex = 0;
            this.fromLabel.Text = "label3";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "To:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "From:";
            // 
            // contentTextBox
            // 
            this.contentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentTextBox.Location = new System.Drawing.Point(0, 159);
            this.contentTextBox.MaxLength = 2500;
            this.contentTextBox.Name = "contentTextBox";
            this.contentTextBox.ReadOnly = true;
            this.contentTextBox.Size = new System.Drawing.Size(554, 221);
            this.contentTextBox.TabIndex = 1;
            this.contentTextBox.Text = "richTextBox1";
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
            this.bottomSandBarDock.Location = new System.Drawing.Point(0, 475);
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            this.bottomSandBarDock.Size = new System.Drawing.Size(554, 0);
            this.bottomSandBarDock.TabIndex = 4;
            // 
            // leftSandBarDock
            // 
            this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandBarDock.Location = new System.Drawing.Point(0, 80);
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            this.leftSandBarDock.Size = new System.Drawing.Size(0, 395);
            this.leftSandBarDock.TabIndex = 2;
            // 
            // rightSandBarDock
            // 
            this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandBarDock.Location = new System.Drawing.Point(554, 80);
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            this.rightSandBarDock.Size = new System.Drawing.Size(0, 395);
            this.rightSandBarDock.TabIndex = 3;
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.menuBar1);
            this.topSandBarDock.Controls.Add(this.toolBar);
            this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            this.topSandBarDock.Size = new System.Drawing.Size(554, 80);
            this.topSandBarDock.TabIndex = 5;
            // 
            // menuBar1
            // 
            this.menuBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3,
            this.actionsMenuItem,
            this.helpMenuItem});
            this.menuBar1.Guid = new System.Guid("32040a4a-3ff8-45bb-aebc-350007501fb0");
            this.menuBar1.Location = new System.Drawing.Point(2, 0);
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.Size = new System.Drawing.Size(552, 24);
            this.menuBar1.TabIndex = 0;
            this.menuBar1.Tearable = false;
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.printPreviewMenuItem,
            this.printMenuItem,
            this.saveAsMessageTemplateMenuItem,
            this.closeMenuItem});
            this.menuItem1.Text = "&File";
            // 
            // printPreviewMenuItem
            // 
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
            // saveAsMessageTemplateMenuItem
            // 
            this.saveAsMessageTemplateMenuItem.BeginGroup = true;
            this.saveAsMessageTemplateMenuItem.Text = "Save As Message &Template...";
            this.saveAsMessageTemplateMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.saveAsMessageTemplateMenuItem_Click);
            // 
            // closeMenuItem
            // 
            this.closeMenuItem.BeginGroup = true;
            this.closeMenuItem.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            this.closeMenuItem.Text = "&Close";
            this.closeMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.closeMenuItem_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.copyMenuItem,
            this.selectAllMenuItem});
            this.menuItem2.Text = "&Edit";
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.copyMenuItem.Text = "&Copy";
            this.copyMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.copyMenuItem_Click);
            // 
            // selectAllMenuItem
            // 
            this.selectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.selectAllMenuItem.Text = "Select A&ll";
            this.selectAllMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.selectAllMenuItem_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.toolBarMenuItem});
            this.menuItem3.Text = "&View";
            // 
            // toolBarMenuItem
            // 
            this.toolBarMenuItem.Checked = true;
            this.toolBarMenuItem.Text = "&Toolbar";
            this.toolBarMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.toolBarMenuItem_Click);
            // 
            // actionsMenuItem
            // 
            this.actionsMenuItem.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.mnuReply,
            this.forwardMenuItem});
            this.actionsMenuItem.Text = "&Actions";
            // 
            // mnuReply
            // 
            this.mnuReply.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.mnuReply.Text = "Reply";
            this.mnuReply.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.mnuReply_Activate);
            // 
            // forwardMenuItem
            // 
            this.forwardMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.forwardMenuItem.Text = "&Forward...";
            this.forwardMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.forwardMenuItem_Click);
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
            this.aboutMenuItem.Text = "&About SMS Press...";
            this.aboutMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.aboutMenuItem_Click);
            // 
            // toolBar
            // 
            this.toolBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.replyToolBarButton,
            this.forwardToolBarButton,
            this.copyToolBarButton,
            this.helpToolBarButton});
            this.toolBar.DockLine = 1;
            this.toolBar.Guid = new System.Guid("052361f8-abf6-49bb-b35b-6e0935563d1f");
            this.toolBar.ImageList = this.toolBarImageListNew;
            this.toolBar.Location = new System.Drawing.Point(2, 24);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(552, 56);
            this.toolBar.Stretch = true;
            this.toolBar.TabIndex = 1;
            this.toolBar.Tearable = false;
            this.toolBar.TextAlign = TD.SandBar.ToolBarTextAlign.Right;
            this.toolBar.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // replyToolBarButton
            // 
            this.replyToolBarButton.ImageIndex = 0;
            this.replyToolBarButton.Text = "Reply";
            this.replyToolBarButton.ToolTipText = "Reply";
            // 
            // forwardToolBarButton
            // 
            this.forwardToolBarButton.BeginGroup = true;
            this.forwardToolBarButton.ImageIndex = 1;
            this.forwardToolBarButton.Text = "Forward";
            this.forwardToolBarButton.ToolTipText = "Forward";
            // 
            // copyToolBarButton
            // 
            this.copyToolBarButton.ImageIndex = 2;
            this.copyToolBarButton.Text = "Copy";
            this.copyToolBarButton.ToolTipText = "Copy";
            // 
            // helpToolBarButton
            // 
            this.helpToolBarButton.BeginGroup = true;
            this.helpToolBarButton.ImageIndex = 3;
            this.helpToolBarButton.Text = "Help";
            this.helpToolBarButton.ToolTipText = "e-txt Help";
            // 
            // printSMSDocument
            // 
            this.printSMSDocument.Font = null;
            this.printSMSDocument.SmsDocument = null;
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.ctrlDeliveryStatus1);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStatus.Location = new System.Drawing.Point(0, 380);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(554, 95);
            this.panelStatus.TabIndex = 6;
            // 
            // ctrlDeliveryStatus1
            // 
            this.ctrlDeliveryStatus1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDeliveryStatus1.Location = new System.Drawing.Point(0, 0);
            this.ctrlDeliveryStatus1.Name = "ctrlDeliveryStatus1";
            this.ctrlDeliveryStatus1.Size = new System.Drawing.Size(554, 95);
            this.ctrlDeliveryStatus1.TabIndex = 0;
            // 
            // ViewMessageForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(554, 475);
            this.Controls.Add(this.contentTextBox);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewMessageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SMS Message";
            this.Load += new System.EventHandler(this.ViewMessageForm_Load);
            this.panel1.ResumeLayout(false);
            this.topSandBarDock.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Copies only the originator and content text into a new outgoing document, so recipients
        /// and status start empty. ShowDialog blocks until the edit form closes.
        /// </summary>
        private void OnForward()
        {
            MessageMTDocument doc = new MessageMTDocument();
            doc.Originator = new Originator(messageDoc.Originator.Text);
            doc.Content = new Content(messageDoc.Content.Text);
            SendMessageForm dlg = new SendMessageForm();
            dlg.MessageDoc = doc;
            dlg.ShowDialog(this);
        }


        /// <summary>
        /// The sender of the shown message becomes the Msisdn of the reply's only recipient, and
        /// the original body is carried over as the starting content.
        /// </summary>
        private void OnReply()
        {
            MessageMTDocument doc = new MessageMTDocument();
            System.Collections.ArrayList recipients = new System.Collections.ArrayList();
            ContactRecipient recipient = new ContactRecipient();
            recipient.Msisdn = new Msisdn { Text = messageDoc.Originator.Text };

            // Marks the recipient with "Manual" in CustomField5, because it comes from a typed
            // number and not from a stored contact entry.
            recipient.CustomField5 = "Manual";
            recipients.Add(recipient);

            doc.Recipients = recipients;
            doc.Content = new Content(messageDoc.Content.Text);
            doc.Originator = new Originator("lmnop");

            SendMessageForm dlg = new SendMessageForm();
            dlg.MessageDoc = doc;
            dlg.ShowDialog(this);
        }


        /// <summary>
        /// Select All only acts while the text box has focus, so Ctrl+A does nothing when focus is
        /// elsewhere.
        /// </summary>
        void OnSelectAll()
		{
			if (contentTextBox.Focused)
			{
				contentTextBox.SelectAll();
			}
		}

		void OnShowToolBar(bool visible)
		{
			if (visible)
			{
				toolBar.Show ();
			}
			else
			{
				toolBar.Hide ();
			}
			// Keeps the View > Toolbar check mark in step with whether the toolbar is actually
			// shown.
			toolBarMenuItem.Checked = visible;
		}

		public void OnHelp()
		{
			Help.ShowHelp(this, App.Instance.HelpFilePath, HelpNavigator.TableOfContents);
		}

		public void OnSearchForHelpOn()
		{
			// An empty keyword opens the help Find tab without starting a search.
			Help.ShowHelp(this, App.Instance.HelpFilePath, HelpNavigator.Find, "");
		}

		public void OnAbout()
		{
			Form dlg = new AboutDialog();

			dlg.ShowDialog(this);
		}

		
		void OnCopy()
		{
			// Copies only when something is selected, so an empty selection leaves the clipboard
			// as it was.
			if (contentTextBox.SelectionLength > 0)
			{
				contentTextBox.Copy();
			}
		}

		/// <summary>
		/// Any exception from validation or from the dialog is caught below and shown as a user
		/// error, so a bad sender or body stops the template dialog from opening.
		/// </summary>
		void OnSaveAsMessageTemplate()
		{
			bool truncate = false;
			try
			{
				Originator.Validate(fromLabel.Text);
				if (!App.Pref.Allow_Message_Greater_160_Charecter)
				{
                    // Reaching the limit exactly also asks for confirmation. For example, 400
                    // characters with a limit of 160 gives 400 / 160 = 2.5, rounded up to 3,
                    // so both numbers in the prompt read 3.
                    if (contentTextBox.Text.Length >= App.Instance.SmsMaxLength)
                    {
                        StringBuilder message = new StringBuilder();
                        message.Append("This message will be sent as a multi-part message as " + (int)Math.Ceiling((double)contentTextBox.Text.Length / App.Instance.SmsMaxLength) + ". Your account will be charged with " + (int)Math.Ceiling((double)contentTextBox.Text.Length / App.Instance.SmsMaxLength) + " message credits. Are you sure you want to send multipart message?");
                        if (App.Instance.UserYesNo(this, message.ToString()) == DialogResult.No)
                        {
                            return;
                        }
                        // truncate becomes true only after the user answers Yes, and
                        // Content.Validate receives it as its second argument.
                        truncate = true;

                    }
				}

                Content.Validate(contentTextBox, truncate);
	
				EditMessageMTTemplateDialog dlg = new EditMessageMTTemplateDialog();
            
				dlg.EditMode = EditMessageMTTemplateDialog.EditModeType.New;
				dlg.FromText = fromLabel.Text;
				dlg.ContentText = contentTextBox.Text;
				dlg.ShowDialog(this);
			}
			catch (Exception ex)
			{
				App.Instance.UserError(this, ex.Message);
			}
		}


		void DoToolbarRender()
		{
			// The renderer is made active first and its colours are set afterwards on the same
			// instance.
			TD.SandBar.Office2003Renderer rend = new Office2003Renderer();
			sandBarManager1.SetActiveRenderer(rend);
			rend.BackgroundGradientColor1 = System.Drawing.Color.FromArgb(181,174,198);
			rend.BackgroundGradientColor2 = System.Drawing.Color.FromArgb(222,219,231);
			rend.ToolBarGradientColor1 = System.Drawing.Color.FromArgb(181,174,198);
			rend.ToolBarGradientColor2 =System.Drawing.Color.FromArgb(222,219,231);
			rend.ActionsButtonColor = System.Drawing.Color.FromArgb(129,5,11);
		} 

		private void ViewMessageForm_Load(object sender, System.EventArgs e)
		{
			 // For these three statuses the reply toolbar button and the Reply menu item are both
			 // disabled. Buttons[0] is replyToolBarButton because it was added first to
			 // toolBar.Buttons.
			 if (messageDoc.Status == MessageMTStatus.StatusType.Done || messageDoc.Status == MessageMTStatus.StatusType.SendFailed || messageDoc.Status == MessageMTStatus.StatusType.SendPending)
            {
                toolBar.Buttons[0].Enabled = false;
                mnuReply.Enabled = false;
            }

			DoToolbarRender();

			fromLabel.Text = messageDoc.Originator.Text;

			// Compares the exact runtime type name. A subclass of MessageMTDocument would
			// therefore take the else branch, where the cast succeeds only for a
			// MessageMODocument.
			if (messageDoc.GetType().Name == "MessageMTDocument")
			{
				MessageMTDocument doc = (MessageMTDocument)messageDoc;

				toLabel.Text = doc.RecipientsDisplayText;
				sentLabel.Text = doc.Sent.ToString();
				deliveryLabel.Text = doc.DeliverAfter.ToString();

                // Fills the delivery status panel using the message ID; that panel is hidden for
                // the other document type.
                ctrlDeliveryStatus1.PopulateStatusView(messageDoc.ID);
                
			}
			else
			{
				MessageMODocument doc = (MessageMODocument)messageDoc;

				// The To row is hidden and the Date row is moved into its place. The panel is then
				// reduced to 58 pixels high so that no empty gap is left.
				toLabel.Visible = false;
				label2.Visible = false;
				label4.Left = label2.Left;
				label4.Top = label2.Top;
				sentLabel.Left = toLabel.Left;
				sentLabel.Top = toLabel.Top;

				sentLabel.Text = doc.Received.ToString();
				deliveryLabel.Visible = false;
				label4.Text = "Date:";
				label5.Visible = false;
                panel1.Height = 58;
                panelStatus.Visible = false;
			}

			contentTextBox.Text = messageDoc.Content.Text;

            // Runs after the raw text is assigned because it works on the text box contents,
            // turning merge fields into their display form.
            MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(contentTextBox);

			// Leaves the caret at the start with nothing selected, so Copy does nothing until the
			// user makes a selection.
			contentTextBox.SelectionStart = 0;
			contentTextBox.SelectionLength = 0;
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
		}

		private void printMenuItem_Activate(object sender, System.EventArgs e)
		{
			if(messageDoc != null)
			{
				Document doc = messageDoc;
				// The current document is assigned on every print, but the dialog is linked to the
				// same print document object only once. Printing happens only when the user
				// confirms with OK.
				printSMSDocument.SmsDocument = doc;
				if (printSMSDialog.Document == null)
				{
					printSMSDialog.Document =printSMSDocument ;
				}

				if (printSMSDialog.ShowDialog() == DialogResult.OK)
				{
					printSMSDocument.Print();
				}

			}
		}

        

		private void mnuReply_Activate(object sender, System.EventArgs e)
		{
			OnReply();
		}

		private void forwardMenuItem_Click(object sender, System.EventArgs e)
		{
			OnForward();
		}

		private void selectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSelectAll();
		}

		private void closeMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void toolBarMenuItem_Click(object sender, System.EventArgs e)
		{
			// Toggles from the toolbar's current visibility rather than from the menu's check
			// state.
			OnShowToolBar(!toolBar.Visible);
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

		private void copyMenuItem_Click(object sender, System.EventArgs e)
		{
			OnCopy();
		}

		private void saveAsMessageTemplateMenuItem_Click(object sender, System.EventArgs e)
		{
			OnSaveAsMessageTemplate();
		}

		#region sandbar
		// sandbar
		private void toolBar_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{
			// Matches the clicked item by reference against the four toolbar buttons; any other
			// item is ignored.
			if (e.Item == replyToolBarButton)
			{
				this.OnReply();
			}
			else if (e.Item == forwardToolBarButton)
			{
				this.OnForward();
			}
			else if (e.Item == copyToolBarButton)
			{
				this.OnCopy();
			}
			else if (e.Item == helpToolBarButton)
			{
				this.OnHelp();
			}
		}

		#endregion
        
	}

}
