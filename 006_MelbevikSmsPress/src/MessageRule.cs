/*
 * Tools > Message Rules: the rules editor over RuleManager, which holds the rules, their
 * conditions and actions in its DataSet. The left list shows the rules (ticked = enabled). Ticking
 * a condition or an action adds it to the selected rule (the first one makes a new rule when none
 * is selected), and the description below shows the rule with its values underlined; clicking an
 * underlined value opens its editor. Save stores the rule under its name with every pending change;
 * leaving a rule, or the dialog, with unsaved changes asks whether to save them.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for MessageRule.
	/// </summary>
	public class MessageRule : System.Windows.Forms.Form
	{
		private RuleManager ruleManager = new RuleManager();
		/// <summary>
		/// The rule being edited; 0 until a new rule gets its first condition or action.
		/// </summary>
		private int selectedRule = 0;
		/// <summary>
		/// Set while the lists are filled or checked from the rules, so that their events do not
		/// edit the rules.
		/// </summary>
		private bool loading = false;

		private System.Windows.Forms.Label lblRules;
		private System.Windows.Forms.CheckedListBox clbRules;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Label lblRuleName;
		private System.Windows.Forms.TextBox tbRuleName;
		private System.Windows.Forms.Label lblConditions;
		private System.Windows.Forms.CheckedListBox clbConditions;
		private System.Windows.Forms.Label lblActions;
		private System.Windows.Forms.CheckedListBox clbActions;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.RichTextBox rtbRule;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		public MessageRule()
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
			this.lblRules = new System.Windows.Forms.Label();
			this.clbRules = new System.Windows.Forms.CheckedListBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnCopy = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.lblRuleName = new System.Windows.Forms.Label();
			this.tbRuleName = new System.Windows.Forms.TextBox();
			this.lblConditions = new System.Windows.Forms.Label();
			this.clbConditions = new System.Windows.Forms.CheckedListBox();
			this.lblActions = new System.Windows.Forms.Label();
			this.clbActions = new System.Windows.Forms.CheckedListBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.rtbRule = new System.Windows.Forms.RichTextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRules
			// 
			this.lblRules.Location = new System.Drawing.Point(8, 8);
			this.lblRules.Name = "lblRules";
			this.lblRules.Size = new System.Drawing.Size(200, 16);
			this.lblRules.TabIndex = 0;
			this.lblRules.Text = "&Rules (ticked rules are applied):";
			// 
			// clbRules
			// 
			this.clbRules.Location = new System.Drawing.Point(8, 28);
			this.clbRules.Name = "clbRules";
			this.clbRules.Size = new System.Drawing.Size(200, 364);
			this.clbRules.TabIndex = 1;
			this.clbRules.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbRules_ItemCheck);
			this.clbRules.SelectedIndexChanged += new System.EventHandler(this.clbRules_SelectedIndexChanged);
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(8, 400);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(62, 24);
			this.btnNew.TabIndex = 2;
			this.btnNew.Text = "&New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Location = new System.Drawing.Point(77, 400);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(62, 24);
			this.btnCopy.TabIndex = 3;
			this.btnCopy.Text = "C&opy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(146, 400);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(62, 24);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lblRuleName
			// 
			this.lblRuleName.Location = new System.Drawing.Point(224, 11);
			this.lblRuleName.Name = "lblRuleName";
			this.lblRuleName.Size = new System.Drawing.Size(72, 16);
			this.lblRuleName.TabIndex = 5;
			this.lblRuleName.Text = "Rule na&me:";
			// 
			// tbRuleName
			// 
			this.tbRuleName.Location = new System.Drawing.Point(304, 8);
			this.tbRuleName.MaxLength = 50;
			this.tbRuleName.Name = "tbRuleName";
			this.tbRuleName.Size = new System.Drawing.Size(328, 20);
			this.tbRuleName.TabIndex = 6;
			this.tbRuleName.Text = "";
			// 
			// lblConditions
			// 
			this.lblConditions.Location = new System.Drawing.Point(224, 36);
			this.lblConditions.Name = "lblConditions";
			this.lblConditions.Size = new System.Drawing.Size(408, 16);
			this.lblConditions.TabIndex = 7;
			this.lblConditions.Text = "1. Select the c&onditions for your rule:";
			// 
			// clbConditions
			// 
			this.clbConditions.Location = new System.Drawing.Point(224, 56);
			this.clbConditions.Name = "clbConditions";
			this.clbConditions.Size = new System.Drawing.Size(408, 94);
			this.clbConditions.TabIndex = 8;
			this.clbConditions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbConditions_ItemCheck);
			// 
			// lblActions
			// 
			this.lblActions.Location = new System.Drawing.Point(224, 156);
			this.lblActions.Name = "lblActions";
			this.lblActions.Size = new System.Drawing.Size(408, 16);
			this.lblActions.TabIndex = 9;
			this.lblActions.Text = "2. Select the &actions for your rule:";
			// 
			// clbActions
			// 
			this.clbActions.Location = new System.Drawing.Point(224, 176);
			this.clbActions.Name = "clbActions";
			this.clbActions.Size = new System.Drawing.Size(408, 94);
			this.clbActions.TabIndex = 10;
			this.clbActions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbActions_ItemCheck);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(224, 276);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(408, 16);
			this.lblDescription.TabIndex = 11;
			this.lblDescription.Text = "3. Rule description (click an underlined value to edit it):";
			// 
			// rtbRule
			// 
			this.rtbRule.Location = new System.Drawing.Point(224, 296);
			this.rtbRule.Name = "rtbRule";
			this.rtbRule.ReadOnly = true;
			this.rtbRule.Size = new System.Drawing.Size(408, 96);
			this.rtbRule.TabIndex = 12;
			this.rtbRule.Text = "";
			this.rtbRule.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rtbRule_MouseUp);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(476, 400);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 24);
			this.btnSave.TabIndex = 13;
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(557, 400);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 24);
			this.btnClose.TabIndex = 14;
			this.btnClose.Text = "Close";
			// 
			// MessageRule
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(640, 432);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.rtbRule);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.clbActions);
			this.Controls.Add(this.lblActions);
			this.Controls.Add(this.clbConditions);
			this.Controls.Add(this.lblConditions);
			this.Controls.Add(this.tbRuleName);
			this.Controls.Add(this.lblRuleName);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.clbRules);
			this.Controls.Add(this.lblRules);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageRule";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Message Rules";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MessageRule_Closing);
			this.Closed += new System.EventHandler(this.MessageRule_Closed);
			this.Load += new System.EventHandler(this.MessageRule_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Passing 0 lets LoadRules pick the first rule in the list, or show a blank new rule when
		/// there are none.
		/// </summary>
		private void MessageRule_Load(object sender, System.EventArgs e)
		{
			LoadRules(0);
		}

		/// <summary>
		/// Reads the rules afresh from the database and shows the given one (the first when 0).
		/// </summary>
		private void LoadRules(int ruleId)
		{
			// The flag goes up before the lists are refilled because ticking items raises
			// ItemCheck; without it, ticks made while filling would reach EnableRule or add
			// conditions and actions to the rule.
			loading = true;
			ruleManager.LoadRules(clbRules);
			ruleManager.SelectEnabledRules(clbRules);
			// The condition and action lists are filled only here; afterwards ShowRule changes
			// only which of their items are ticked.
			ruleManager.LoadConditions(clbConditions, 0);
			ruleManager.LoadActions(clbActions, 0);
			loading = false;
			// Example: with rules of ids 7 and 9 listed in that order, LoadRules(0) shows rule 7;
			// with an empty list the id stays 0 and a blank new rule is shown.
			if (ruleId == 0 && clbRules.Items.Count > 0)
				ruleId = (int)((DataRowView)clbRules.Items[0])["id"];
			SelectRule(ruleId);
		}

		/// <summary>
		/// Rebinds the rule list from the DataSet (after a save or a delete) and shows the given
		/// rule.
		/// </summary>
		private void RebindRules(int ruleId)
		{
			// The condition and action lists are left as they are, because ShowRule, reached
			// through SelectRule, resets their ticks.
			loading = true;
			ruleManager.BindCombo(clbRules);
			ruleManager.SelectEnabledRules(clbRules);
			loading = false;
			SelectRule(ruleId);
		}

		private void SelectRule(int ruleId)
		{
			loading = true;
			// The selection is cleared first so that an id not in the list, such as 0 or a deleted
			// rule, leaves nothing selected; loading keeps SelectedIndexChanged from treating this
			// as the user moving to another rule.
			clbRules.SelectedIndex = -1;
			for (int i = 0; i < clbRules.Items.Count; i++)
			{
				if ((int)((DataRowView)clbRules.Items[i])["id"] == ruleId)
					clbRules.SelectedIndex = i;
			}
			loading = false;
			// Falls back to 0, a blank rule, when the id was not found in the list.
			ShowRule(clbRules.SelectedIndex < 0 ? 0 : ruleId);
		}

		private void ShowRule(int ruleId)
		{
			loading = true;
			// Later adds, removes, saves, copies and deletes all act on this id.
			selectedRule = ruleId;
			tbRuleName.Text = ruleId == 0 ? "" : ruleManager.getRuleName(ruleId);
			// All ticks are cleared before the rule's own are set, so nothing from the previous
			// rule stays ticked; for 0 the lists stay blank.
			for (int i = 0; i < clbConditions.Items.Count; i++)
				clbConditions.SetItemChecked(i, false);
			for (int i = 0; i < clbActions.Items.Count; i++)
				clbActions.SetItemChecked(i, false);
			if (ruleId != 0)
			{
				ruleManager.SelectConditions(clbConditions, ruleId);
				ruleManager.SelectActions(clbActions, ruleId);
			}
			ruleManager.LoadRuleDetails(ruleId, rtbRule);
			loading = false;
		}

		/// <summary>
		/// Before another rule is shown: saves the pending changes if the user wants them,
		/// otherwise drops them. Returns false only when the user cancels.
		/// </summary>
		private bool KeepOrDiscardChanges(bool canCancel)
		{
			// With no pending change in the DataSet there is nothing to ask, and the caller goes
			// on.
			if (!ruleManager.RulesDS.HasChanges())
				return true;
			// Leaving a rule by clicking the list offers no Cancel, since the selection has
			// already moved; New, Copy and closing can still be called off.
			DialogResult answer = canCancel
				? App.Instance.UserYesNoCancel(this, "Do you want to save the changes to this rule?")
				: App.Instance.UserYesNo(this, "Do you want to save the changes to this rule?");
			if (answer == DialogResult.Cancel)
				return false;
			// Outcomes: Cancel stops the caller; Yes with a successful save goes on with the
			// changes kept; Yes with a failed save stops the caller only when it may cancel; in
			// every other case the changes are discarded, so the next rule starts from a DataSet
			// without them.
			if (answer == DialogResult.Yes && ruleManager.SaveRule(tbRuleName.Text.Trim(), selectedRule))
				return true;
			if (answer == DialogResult.Yes && canCancel)
				return false;
			ruleManager.DiscardChanges();
			return true;
		}

		private void clbRules_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (loading || clbRules.SelectedIndex < 0)
				return;
			// Clicking the rule already shown neither prompts nor rebinds.
			int ruleId = (int)((DataRowView)clbRules.SelectedItem)["id"];
			if (ruleId == selectedRule)
				return;
			// The result is not used, since this path offers no Cancel; the list is rebound
			// afterwards because a save or a discard changes the DataSet rows.
			KeepOrDiscardChanges(false);
			RebindRules(ruleId);
		}

		private void clbRules_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (loading)
				return;
			// Enabling takes effect at once through RuleManager, apart from Save; e.Index is the
			// ticked row, which need not be the selected rule.
			ruleManager.EnableRule((int)((DataRowView)clbRules.Items[e.Index])["id"], e.NewValue == CheckState.Checked);
		}

		/// <summary>
		/// RuleManager takes the condition or action from the list's selected item, so the ticked
		/// item is selected first.
		/// </summary>
		private void clbConditions_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (loading)
				return;
			clbConditions.SelectedIndex = e.Index;
			// The id returned by AddNewRuleCondition replaces selectedRule, so when it was 0 the
			// first tick yields the new rule's id, which later ticks and Save then use.
			if (e.NewValue == CheckState.Checked)
				selectedRule = ruleManager.AddNewRuleCondition(clbConditions, e.Index, selectedRule);
			else
				ruleManager.RemoveRuleCondition(clbConditions, selectedRule);
			// The description is redrawn after each change so the new condition's underlined
			// values can be clicked.
			ruleManager.LoadRuleDetails(selectedRule, rtbRule);
		}

		private void clbActions_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (loading)
				return;
			// Same flow as for conditions: select the ticked item, add or remove it against
			// selectedRule, then redraw the description.
			clbActions.SelectedIndex = e.Index;
			if (e.NewValue == CheckState.Checked)
				selectedRule = ruleManager.AddNewRuleAction(clbActions, e.Index, selectedRule);
			else
				ruleManager.RemoveRuleAction(clbActions, selectedRule);
			ruleManager.LoadRuleDetails(selectedRule, rtbRule);
		}

		private void rtbRule_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// With no rule there are no values to edit; the redraw afterwards shows any value just
			// changed by ProcessMouseDown.
			if (selectedRule == 0)
				return;
			ruleManager.ProcessMouseDown(rtbRule, selectedRule);
			ruleManager.LoadRuleDetails(selectedRule, rtbRule);
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// Pending changes are settled first; rebinding with 0 leaves the list unselected and
			// the editor blank, so the next tick starts a new rule.
			if (!KeepOrDiscardChanges(true))
				return;
			RebindRules(0);
			tbRuleName.Focus();
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			// There is nothing to copy while no rule is shown, and a cancelled prompt also stops
			// the copy; on success the rules are read again from the database and the copy is
			// shown.
			if (selectedRule == 0 || !KeepOrDiscardChanges(true))
				return;
			int newRuleId;
			if (ruleManager.CopySelectedRule(selectedRule, out newRuleId))
				LoadRules(newRuleId);
			else
				App.Instance.UserError(this, "The rule could not be copied.");
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (selectedRule == 0)
				return;
			// Deleting asks for confirmation but does not pass through KeepOrDiscardChanges.
			if (App.Instance.UserYesNo(this, "Are you sure you want to delete the rule \"" + tbRuleName.Text + "\"?") != DialogResult.Yes)
				return;
			ruleManager.DeleteRule(selectedRule);
			// RebindRules(0) clears the selection, then the first remaining rule is shown; with no
			// rules left the editor stays blank.
			RebindRules(0);
			if (clbRules.Items.Count > 0)
				SelectRule((int)((DataRowView)clbRules.Items[0])["id"]);
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The list is rebound only after a successful save, and selectedRule keeps the same
			// rule shown, including a new one whose id came from its first condition or action.
			if (ruleManager.SaveRule(tbRuleName.Text.Trim(), selectedRule))
				RebindRules(selectedRule);
		}

		private void MessageRule_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Answering Cancel, or Yes when the save fails, keeps the dialog open.
			if (!KeepOrDiscardChanges(true))
				e.Cancel = true;
		}

		private void MessageRule_Closed(object sender, System.EventArgs e)
		{
			// The RuleManager is disposed only once the Closing check has let the dialog close.
			ruleManager.Dispose();
		}
	}
}
