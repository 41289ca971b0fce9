/*
 * Tools > Message Shot Wizard: sends one message in three steps, recipients, message, send. The
 * message page starts with the sender option, sender and text of the last message sent this way
 * (LastMessageSenderOption, LastMessageOriginator and LastMessageContent, read into App at start).
 * Finish files the message in the Outbox as the compose window does, remembers its choices for
 * the next time and starts Send & Receive.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Melbevik.Core.Model;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for MessageShotWizardDialog.
	/// </summary>
	public class MessageShotWizardDialog : System.Windows.Forms.Form, IWizard
	{
		/// <summary>
		/// These values are the ids passed to AddPageInfo and read back from WizardPageInfo.ID.
		/// </summary>
		private enum WizardPageID
		{
			Recipients = 0,
			Message = 1,
			Send = 2
		}

		/// <summary>
		/// The sender of the pooled (shared) reply options.
		/// </summary>
		private const string SharedUserName = "etxt";

		/// <summary>
		/// Drives the page heading, the instructions and the Back, Next and Send buttons; this form
		/// answers it through the IWizard methods.
		/// </summary>
		private WizardController wizardController;
		/// <summary>
		/// Holds the recipients chosen on the first page, each one only once; it is replaced, not
		/// extended, each time To... returns OK.
		/// </summary>
		private ArrayList recipientsList = new ArrayList();
		/// <summary>
		/// The account's reply-number details, loaded on Load and used both to build the reply
		/// options and in GetOriginator.
		/// </summary>
		private DataTable moTable;
		private From objFrom = new From();
		/// <summary>
		/// Null until the Message page passes its check; the summary and OnFinish read it.
		/// </summary>
		private Originator originator;

		private System.Windows.Forms.Label panelNameLabel;
		private System.Windows.Forms.Label panelInstructionsLabel;
		private System.Windows.Forms.Panel pnlRecipients;
		private System.Windows.Forms.Button btnTo;
		private System.Windows.Forms.ListBox lbRecipients;
		private System.Windows.Forms.Panel pnlMessage;
		private System.Windows.Forms.Label lblSenderOption;
		private System.Windows.Forms.ComboBox cmbSenderOption;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.ComboBox cmbFrom;
		private System.Windows.Forms.Label lblContent;
		private System.Windows.Forms.RichTextBox rtbContent;
		private System.Windows.Forms.Panel pnlSend;
		private System.Windows.Forms.Label lblSummary;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.Container components = null;

		public MessageShotWizardDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The controller needs the labels and buttons, so it is built only after
			// InitializeComponent has created them.
			this.wizardController = new WizardController(this, panelNameLabel, panelInstructionsLabel,
				backButton, nextButton, finishButton);
			this.wizardController.InitializePageInfo();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.panelNameLabel = new System.Windows.Forms.Label();
			this.panelInstructionsLabel = new System.Windows.Forms.Label();
			this.pnlRecipients = new System.Windows.Forms.Panel();
			this.btnTo = new System.Windows.Forms.Button();
			this.lbRecipients = new System.Windows.Forms.ListBox();
			this.pnlMessage = new System.Windows.Forms.Panel();
			this.lblSenderOption = new System.Windows.Forms.Label();
			this.cmbSenderOption = new System.Windows.Forms.ComboBox();
			this.lblFrom = new System.Windows.Forms.Label();
			this.cmbFrom = new System.Windows.Forms.ComboBox();
			this.lblContent = new System.Windows.Forms.Label();
			this.rtbContent = new System.Windows.Forms.RichTextBox();
			this.pnlSend = new System.Windows.Forms.Panel();
			this.lblSummary = new System.Windows.Forms.Label();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.pnlRecipients.SuspendLayout();
			this.pnlMessage.SuspendLayout();
			this.pnlSend.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelNameLabel
			// 
			this.panelNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.panelNameLabel.Location = new System.Drawing.Point(16, 8);
			this.panelNameLabel.Name = "panelNameLabel";
			this.panelNameLabel.Size = new System.Drawing.Size(424, 16);
			this.panelNameLabel.TabIndex = 0;
			// 
			// panelInstructionsLabel
			// 
			this.panelInstructionsLabel.Location = new System.Drawing.Point(16, 28);
			this.panelInstructionsLabel.Name = "panelInstructionsLabel";
			this.panelInstructionsLabel.Size = new System.Drawing.Size(424, 32);
			this.panelInstructionsLabel.TabIndex = 1;
			// 
			// pnlRecipients
			// 
			this.pnlRecipients.Controls.Add(this.lbRecipients);
			this.pnlRecipients.Controls.Add(this.btnTo);
			this.pnlRecipients.Location = new System.Drawing.Point(8, 64);
			this.pnlRecipients.Name = "pnlRecipients";
			this.pnlRecipients.Size = new System.Drawing.Size(440, 264);
			this.pnlRecipients.TabIndex = 2;
			// 
			// btnTo
			// 
			this.btnTo.Location = new System.Drawing.Point(8, 8);
			this.btnTo.Name = "btnTo";
			this.btnTo.Size = new System.Drawing.Size(75, 24);
			this.btnTo.TabIndex = 0;
			this.btnTo.Text = "&To...";
			this.btnTo.Click += new System.EventHandler(this.btnTo_Click);
			// 
			// lbRecipients
			// 
			this.lbRecipients.Location = new System.Drawing.Point(8, 40);
			this.lbRecipients.Name = "lbRecipients";
			this.lbRecipients.Size = new System.Drawing.Size(424, 212);
			this.lbRecipients.TabIndex = 1;
			// 
			// pnlMessage
			// 
			this.pnlMessage.Controls.Add(this.rtbContent);
			this.pnlMessage.Controls.Add(this.lblContent);
			this.pnlMessage.Controls.Add(this.cmbFrom);
			this.pnlMessage.Controls.Add(this.lblFrom);
			this.pnlMessage.Controls.Add(this.cmbSenderOption);
			this.pnlMessage.Controls.Add(this.lblSenderOption);
			this.pnlMessage.Location = new System.Drawing.Point(8, 64);
			this.pnlMessage.Name = "pnlMessage";
			this.pnlMessage.Size = new System.Drawing.Size(440, 264);
			this.pnlMessage.TabIndex = 3;
			// 
			// lblSenderOption
			// 
			this.lblSenderOption.Location = new System.Drawing.Point(8, 11);
			this.lblSenderOption.Name = "lblSenderOption";
			this.lblSenderOption.Size = new System.Drawing.Size(96, 16);
			this.lblSenderOption.TabIndex = 0;
			this.lblSenderOption.Text = "&Replies:";
			// 
			// cmbSenderOption
			// 
			this.cmbSenderOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSenderOption.Location = new System.Drawing.Point(112, 8);
			this.cmbSenderOption.Name = "cmbSenderOption";
			this.cmbSenderOption.Size = new System.Drawing.Size(320, 21);
			this.cmbSenderOption.TabIndex = 1;
			this.cmbSenderOption.SelectedIndexChanged += new System.EventHandler(this.cmbSenderOption_SelectedIndexChanged);
			// 
			// lblFrom
			// 
			this.lblFrom.Location = new System.Drawing.Point(8, 43);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(96, 16);
			this.lblFrom.TabIndex = 2;
			this.lblFrom.Text = "&From:";
			// 
			// cmbFrom
			// 
			this.cmbFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFrom.Location = new System.Drawing.Point(112, 40);
			this.cmbFrom.Name = "cmbFrom";
			this.cmbFrom.Size = new System.Drawing.Size(160, 21);
			this.cmbFrom.TabIndex = 3;
			// 
			// lblContent
			// 
			this.lblContent.Location = new System.Drawing.Point(8, 72);
			this.lblContent.Name = "lblContent";
			this.lblContent.Size = new System.Drawing.Size(96, 16);
			this.lblContent.TabIndex = 4;
			this.lblContent.Text = "&Message:";
			// 
			// rtbContent
			// 
			this.rtbContent.Location = new System.Drawing.Point(8, 92);
			this.rtbContent.Name = "rtbContent";
			this.rtbContent.Size = new System.Drawing.Size(424, 164);
			this.rtbContent.TabIndex = 5;
			this.rtbContent.Text = "";
			// 
			// pnlSend
			// 
			this.pnlSend.Controls.Add(this.lblSummary);
			this.pnlSend.Location = new System.Drawing.Point(8, 64);
			this.pnlSend.Name = "pnlSend";
			this.pnlSend.Size = new System.Drawing.Size(440, 264);
			this.pnlSend.TabIndex = 4;
			// 
			// lblSummary
			// 
			this.lblSummary.Location = new System.Drawing.Point(8, 8);
			this.lblSummary.Name = "lblSummary";
			this.lblSummary.Size = new System.Drawing.Size(424, 248);
			this.lblSummary.TabIndex = 0;
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(205, 340);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 24);
			this.backButton.TabIndex = 5;
			this.backButton.Text = "< &Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(286, 340);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(75, 24);
			this.nextButton.TabIndex = 6;
			this.nextButton.Text = "&Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Location = new System.Drawing.Point(286, 340);
			this.finishButton.Name = "finishButton";
			this.finishButton.Size = new System.Drawing.Size(75, 24);
			this.finishButton.TabIndex = 7;
			this.finishButton.Text = "&Send";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(367, 340);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 24);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = "Cancel";
			// 
			// MessageShotWizardDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(456, 374);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.pnlSend);
			this.Controls.Add(this.pnlMessage);
			this.Controls.Add(this.pnlRecipients);
			this.Controls.Add(this.panelInstructionsLabel);
			this.Controls.Add(this.panelNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageShotWizardDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Message Shot Wizard";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MessageShotWizardDialog_Closing);
			this.Load += new System.EventHandler(this.MessageShotWizardDialog_Load);
			this.pnlRecipients.ResumeLayout(false);
			this.pnlMessage.ResumeLayout(false);
			this.pnlSend.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IWizard Members

		/// <summary>
		/// Each page is tied to its panel, heading and instructions under its WizardPageID value.
		/// </summary>
		public void IWizard_InitializePageInfo()
		{
			wizardController.AddPageInfo((int)WizardPageID.Recipients, pnlRecipients, "Choose the recipients",
				"Click To... to choose the contacts and groups to send the message to.");
			wizardController.AddPageInfo((int)WizardPageID.Message, pnlMessage, "Write the message",
				"Choose how recipients may reply, the sender and the text of the message.");
			wizardController.AddPageInfo((int)WizardPageID.Send, pnlSend, "Send the message",
				"Click Send to send the message now.");
		}

		public void IWizard_OnPageActivated(WizardPageInfo pageInfo)
		{
			// The summary is rebuilt each time the Send page is shown, so edits made after going
			// Back appear; the recipient text is shortened for display and the sender comes from
			// originator.
			if ((WizardPageID)pageInfo.ID == WizardPageID.Send)
			{
				lblSummary.Text = "To: " + App.Instance.TruncateRecipientsForDisplay(MessageMTDocument.BuildRecipientsDisplayText(recipientsList))
					+ "\n\nFrom: " + originator.Text + "\n\n" + rtbContent.Text;
			}
		}

		public bool IWizard_ValidateAndStoreActivePageData(WizardPageInfo pageInfo)
		{
			switch ((WizardPageID)pageInfo.ID)
			{
				case WizardPageID.Recipients:
					// An empty list keeps the user on the page; otherwise the page passes only
					// when BulkRecipientsSelected returns false for the count against
					// App.BULK_RECIPIENT_LIMIT.
					if (recipientsList.Count == 0)
					{
						App.Instance.UserError(this, "You must specify atleast 1 contact recipients for the message.");
						return false;
					}
					return !Common.BulkRecipientsSelected(App.BULK_RECIPIENT_LIMIT, recipientsList.Count, 0);
				case WizardPageID.Message:
					try
					{
						// GetOriginator throws for a sender it rejects; the catch turns that, and
						// any failure in Content.Validate, into a message and keeps the user on
						// this page.
						originator = GetOriginator();
						bool multipart = false;
						// The part check runs only when the preference is off. Example: if
						// CalcNumSegments returns 3, the user is asked to accept 3 message
						// credits; No keeps the page, and otherwise multipart true is passed to
						// Content.Validate.
						if (!App.Pref.Allow_Message_Greater_160_Charecter)
						{
							int parts = App.Instance.CalcNumSegments(rtbContent.Text, 152, (Int16)App.Instance.SmsMaxLength);
							if (parts > 1)
							{
								if (App.Instance.UserYesNo(this, "This message will be sent as " + parts + " multi-part messages. Your account will be charged with " + parts + " message credits. Are you sure you want to send multipart message?") == DialogResult.No)
									return false;
								multipart = true;
							}
						}
						Content.Validate(rtbContent, multipart);
					}
					catch (Exception ex)
					{
						App.Instance.UserError(this, ex.Message);
						return false;
					}
					return true;
			}
			// Pages without a check, here Send, always pass.
			return true;
		}

		public void IWizard_OnFinish()
		{
			// The reply option is read once and used both for the message and for the remembered
			// choice.
			string senderOption = SenderOption;
			MessageMTDocument doc = new MessageMTDocument();
			doc.Originator = originator;
			doc.SmsType = new SmsType("Text.GSM0338");
			doc.SmsClass = new SmsClass((byte)SmsClass.ClassType.Mobile);
			// The message stores its merge fields in storage form, while the text remembered below
			// is the box's plain Text.
			doc.Content = new Content(MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToStorageRepresentation(rtbContent));
			doc.Recipients = recipientsList;
			doc.Status = MessageMTStatus.StatusType.SendPending;
			doc.Sent = new SmsDateTime(DateTime.Now);
			doc.SenderOption = senderOption;
			doc.SaveRecipients = true;
			string recipientsText = MessageMTDocument.BuildRecipientsDisplayText(recipientsList);
			// The display text is capped at 200 characters; for example, a 250-character list
			// keeps only its first 200.
			doc.New_RecipientsDisplayText = recipientsText.Length > 200 ? recipientsText.Substring(0, 200) : recipientsText;
			FolderManager.Instance.AddDocumentToFolder(FolderManager.Instance.GetFixedFolder(Folder.FolderType.Outbox), doc);

			// The choices are kept both in App, for the next opening in this session, and in the
			// settings.
			App.Instance.SenderOptionForMessageShotWizard = senderOption;
			App.Instance.FromForMessageShotWizard = cmbFrom.Text;
			App.Instance.TextForMessageShotWizard = rtbContent.Text;
			ManageSettings.Instance.SetValue("LastMessageSenderOption", senderOption);
			ManageSettings.Instance.SetValue("LastMessageOriginator", cmbFrom.Text);
			ManageSettings.Instance.SetValue("LastMessageContent", rtbContent.Text);

			App.Instance.SmsPressForm.OnSend(false);
		}

		#endregion

		private string SenderOption
		{
			get
			{
				// Returns an empty string when nothing is selected; otherwise the ValueMember
				// column of the bound row, which GetOriginator and the sender list test against
				// values such as "MOBILE", "SHA" or a "POOLED" or "REB" prefix.
				return cmbSenderOption.SelectedIndex < 0 ? "" : ((DataRowView)cmbSenderOption.SelectedItem)["ValueMember"].ToString();
			}
		}

		private void MessageShotWizardDialog_Load(object sender, System.EventArgs e)
		{
			// Setting DataSource selects a row and raises SelectedIndexChanged, which fills
			// cmbFrom before the remembered choices are applied below.
			moTable = Common.GetMODetails();
			cmbSenderOption.DataSource = Common.GetSenderOptions(moTable);
			cmbSenderOption.DisplayMember = "DisplayMember";
			cmbSenderOption.ValueMember = "ValueMember";
			// The loop does not stop at a match, so if several rows carry the remembered value the
			// last one wins; with no match the selection is left as binding set it.
			for (int i = 0; i < cmbSenderOption.Items.Count; i++)
			{
				if (((DataRowView)cmbSenderOption.Items[i])["ValueMember"].ToString() == App.Instance.SenderOptionForMessageShotWizard)
					cmbSenderOption.SelectedIndex = i;
			}
			// This runs after the option is restored, because choosing an option refills cmbFrom.
			cmbFrom.SelectedItem = App.Instance.FromForMessageShotWizard;
			rtbContent.Text = App.Instance.TextForMessageShotWizard == null ? "" : App.Instance.TextForMessageShotWizard;
			// OnLoad runs last, after the page fields hold their restored values.
			wizardController.OnLoad();
		}

		/// <summary>
		/// The sender is chosen only for the options without a number of the account's own
		/// (replies impossible, or to a mobile number): the first option lists the registered
		/// senders that are not mobile numbers, the second those that are.
		/// </summary>
		private void cmbSenderOption_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is emptied on every change so that senders of the previous option never
			// stay in it.
			cmbFrom.Items.Clear();
			string option = SenderOption;
			cmbFrom.Enabled = option == "" || option == "MOBILE";
			if (!cmbFrom.Enabled)
				return;
			objFrom.PopulateFrom();
			if (objFrom.FromTable == null)
				return;
			// Example: the option "MOBILE" keeps rows with ismobile=1 and the empty option keeps
			// rows with ismobile=0; the first of them is then preselected.
			foreach (DataRow row in objFrom.FromTable.Select(option == "MOBILE" ? "ismobile=1" : "ismobile=0"))
				cmbFrom.Items.Add(row["smsfrom"].ToString());
			if (cmbFrom.Items.Count > 0)
				cmbFrom.SelectedIndex = 0;
		}

		/// <summary>
		/// The sender as the compose window chooses it: the chosen sender, the shared sender for
		/// pooled replies, or the account's own number of the option.
		/// </summary>
		private Originator GetOriginator()
		{
			string option = SenderOption;
			string text = cmbFrom.Text;
			// Example cases: a "POOLED" option sends as SharedUserName; "SHA" or "DED" uses the
			// first row's monumber; a "REB" option uses the monumber of the first row whose
			// etxtdescription contains the option text, or "" when none does; any other option
			// keeps cmbFrom.Text.
			if (option.StartsWith("POOLED"))
			{
				text = SharedUserName;
			}
			else if (option == "SHA" || option == "DED")
			{
				text = moTable.Rows[0]["monumber"].ToString();
			}
			else if (option.StartsWith("REB"))
			{
				// Single quotes are doubled so the option text stays a literal inside the
				// DataTable.Select filter.
				DataRow[] rows = moTable.Select("etxtdescription like '%" + option.Replace("'", "''") + "%'");
				text = rows.Length > 0 ? rows[0]["monumber"].ToString() : "";
			}
			// An exception raised here reaches the catch in the Message page check, so no
			// Originator is built from a rejected text.
			Originator.Validate(text);
			return new Originator(text);
		}

		private void btnTo_Click(object sender, System.EventArgs e)
		{
			// The current list is passed in so the find dialog starts from it; any result but OK
			// leaves both the list and the box unchanged.
			frmFindControl ctrlFind = new frmFindControl("addto");
			ctrlFind.RecipientsList = recipientsList;
			if (ctrlFind.ShowDialog(this) != DialogResult.OK)
				return;
			// The list is rebuilt from the dialog's rows; distribution entries are made again as
			// DistributionRecipient with false, and Contains, which uses Equals, skips an entry
			// already added.
			recipientsList = new ArrayList();
			lbRecipients.Items.Clear();
			foreach (RecipientListViewItem item in ctrlFind.MessageRecipientsListView.Items)
			{
				Recipient recipient = item.Recipient;
				if (recipient.GetRecipientType() == Recipient.RecipientType.Distribution)
					recipient = new DistributionRecipient(recipient.ID, false);
				if (recipientsList.Contains(recipient))
					continue;
				recipientsList.Add(recipient);
				lbRecipients.Items.Add(recipient.GetDisplayText());
			}
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnBack();
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnNext();
		}

		private void finishButton_Click(object sender, System.EventArgs e)
		{
			wizardController.OnFinish();
		}

		private void MessageShotWizardDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The controller receives the CancelEventArgs, so it may set Cancel and keep the
			// dialog open.
			wizardController.OnClosing(e);
		}
	}
}
