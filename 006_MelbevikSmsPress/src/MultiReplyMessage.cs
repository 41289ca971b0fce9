/*
 * The editor of the "reply with message xxx to the first n senders and message yyy to others"
 * rule action. Each of the two replies is written in the compose window in its auto-response
 * mode, with the sender options the rule's inbound-line criterion allows, as a single reply is;
 * the count is chosen here. The result goes to the caller as a new MultipleReplyMessage (mrm)
 * holding the action text:
 *   Message <messagemt ...>first</messagemt> to first n senders and Message <messagemt ...>other</messagemt> to others
 * Both replies are in RuleManager's messagemt form; an existing action text is read back the same
 * way (its two messagemt parts in order, and the count).
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for MultiReplyMessage.
	/// </summary>
	public class MultiReplyMessage : System.Windows.Forms.Form
	{
		/// <summary>
		/// After OK, the edited action.
		/// </summary>
		public MultipleReplyMessage mrm;
		private RuleManager ruleManager;
		private int selectedRuleId;
		private MessageMTDocument firstReply;
		private MessageMTDocument otherReply;

		private System.Windows.Forms.Label lblFirst;
		private System.Windows.Forms.TextBox tbFirst;
		private System.Windows.Forms.Button btnFirst;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.NumericUpDown nudCount;
		private System.Windows.Forms.Label lblSenders;
		private System.Windows.Forms.Label lblOther;
		private System.Windows.Forms.TextBox tbOther;
		private System.Windows.Forms.Button btnOther;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public MultiReplyMessage(MultipleReplyMessage message, int selectedRuleId, RuleManager ruleManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.mrm = message;
			this.selectedRuleId = selectedRuleId;
			this.ruleManager = ruleManager;

			string raw = message == null ? "" : message.GetRawMessage();
			if (raw == null)
				raw = "";
			MatchCollection replies = ruleManager.GetMessageXml(raw);
			if (replies.Count == 2)
			{
				firstReply = ruleManager.PopulateMessageDoc(replies[0].Value);
				otherReply = ruleManager.PopulateMessageDoc(replies[1].Value);
			}
			Match count = Regex.Match(raw, @"to first (\d+) senders");
			if (count.Success)
				nudCount.Value = Math.Min(nudCount.Maximum, Math.Max(nudCount.Minimum, decimal.Parse(count.Groups[1].Value)));
			ShowReplies();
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
			this.lblFirst = new System.Windows.Forms.Label();
			this.tbFirst = new System.Windows.Forms.TextBox();
			this.btnFirst = new System.Windows.Forms.Button();
			this.lblCount = new System.Windows.Forms.Label();
			this.nudCount = new System.Windows.Forms.NumericUpDown();
			this.lblSenders = new System.Windows.Forms.Label();
			this.lblOther = new System.Windows.Forms.Label();
			this.tbOther = new System.Windows.Forms.TextBox();
			this.btnOther = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
			this.SuspendLayout();
			// 
			// lblFirst
			// 
			this.lblFirst.Location = new System.Drawing.Point(8, 8);
			this.lblFirst.Name = "lblFirst";
			this.lblFirst.Size = new System.Drawing.Size(320, 16);
			this.lblFirst.TabIndex = 0;
			this.lblFirst.Text = "Reply with this message:";
			// 
			// tbFirst
			// 
			this.tbFirst.Location = new System.Drawing.Point(8, 28);
			this.tbFirst.Multiline = true;
			this.tbFirst.Name = "tbFirst";
			this.tbFirst.ReadOnly = true;
			this.tbFirst.Size = new System.Drawing.Size(240, 48);
			this.tbFirst.TabIndex = 1;
			this.tbFirst.Text = "";
			// 
			// btnFirst
			// 
			this.btnFirst.Location = new System.Drawing.Point(256, 28);
			this.btnFirst.Name = "btnFirst";
			this.btnFirst.Size = new System.Drawing.Size(72, 24);
			this.btnFirst.TabIndex = 2;
			this.btnFirst.Text = "&Message...";
			this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
			// 
			// lblCount
			// 
			this.lblCount.Location = new System.Drawing.Point(8, 90);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(64, 16);
			this.lblCount.TabIndex = 3;
			this.lblCount.Text = "to the &first";
			// 
			// nudCount
			// 
			this.nudCount.Location = new System.Drawing.Point(76, 88);
			this.nudCount.Maximum = new System.Decimal(new int[] {
																	 100000,
																	 0,
																	 0,
																	 0});
			this.nudCount.Minimum = new System.Decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this.nudCount.Name = "nudCount";
			this.nudCount.Size = new System.Drawing.Size(72, 20);
			this.nudCount.TabIndex = 4;
			this.nudCount.Value = new System.Decimal(new int[] {
																   10,
																   0,
																   0,
																   0});
			// 
			// lblSenders
			// 
			this.lblSenders.Location = new System.Drawing.Point(156, 90);
			this.lblSenders.Name = "lblSenders";
			this.lblSenders.Size = new System.Drawing.Size(120, 16);
			this.lblSenders.TabIndex = 5;
			this.lblSenders.Text = "senders,";
			// 
			// lblOther
			// 
			this.lblOther.Location = new System.Drawing.Point(8, 120);
			this.lblOther.Name = "lblOther";
			this.lblOther.Size = new System.Drawing.Size(320, 16);
			this.lblOther.TabIndex = 6;
			this.lblOther.Text = "and with this message to the others:";
			// 
			// tbOther
			// 
			this.tbOther.Location = new System.Drawing.Point(8, 140);
			this.tbOther.Multiline = true;
			this.tbOther.Name = "tbOther";
			this.tbOther.ReadOnly = true;
			this.tbOther.Size = new System.Drawing.Size(240, 48);
			this.tbOther.TabIndex = 7;
			this.tbOther.Text = "";
			// 
			// btnOther
			// 
			this.btnOther.Location = new System.Drawing.Point(256, 140);
			this.btnOther.Name = "btnOther";
			this.btnOther.Size = new System.Drawing.Size(72, 24);
			this.btnOther.TabIndex = 8;
			this.btnOther.Text = "M&essage...";
			this.btnOther.Click += new System.EventHandler(this.btnOther_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(172, 204);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(253, 204);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			// 
			// MultiReplyMessage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 238);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnOther);
			this.Controls.Add(this.tbOther);
			this.Controls.Add(this.lblOther);
			this.Controls.Add(this.lblSenders);
			this.Controls.Add(this.nudCount);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.btnFirst);
			this.Controls.Add(this.tbFirst);
			this.Controls.Add(this.lblFirst);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiReplyMessage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reply Messages";
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowReplies()
		{
			tbFirst.Text = firstReply == null ? "" : firstReply.Content.Text;
			tbOther.Text = otherReply == null ? "" : otherReply.Content.Text;
		}

		/// <summary>
		/// Opens the compose window in its auto-response mode on a reply, as RuleManager does for
		/// a single reply; returns the edited reply, or the old one on Cancel.
		/// </summary>
		private MessageMTDocument EditReply(MessageMTDocument reply)
		{
			string showrbsenderoption = ruleManager.CheckForRBCriteria(selectedRuleId);
			SendMessageForm smf = new SendMessageForm(SendMessagePurpose.EditAutoResponse, showrbsenderoption);
			smf.showRBSenderOptions = showrbsenderoption;
			smf.MessageDoc = reply;
			if (smf.ShowDialog(this) == DialogResult.OK)
				reply = (MessageMTDocument)smf.MessageDoc;
			return reply;
		}

		private void btnFirst_Click(object sender, System.EventArgs e)
		{
			firstReply = EditReply(firstReply);
			ShowReplies();
		}

		private void btnOther_Click(object sender, System.EventArgs e)
		{
			otherReply = EditReply(otherReply);
			ShowReplies();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (firstReply == null || otherReply == null)
			{
				App.Instance.UserWarning(this, "Please write both reply messages.");
				return;
			}
			mrm = new MultipleReplyMessage();
			mrm.PopulateMessage("Message " + ruleManager.ConvertMTDocToString(firstReply)
				+ " to first " + (int)nudCount.Value + " senders and Message "
				+ ruleManager.ConvertMTDocToString(otherReply) + " to others");
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
