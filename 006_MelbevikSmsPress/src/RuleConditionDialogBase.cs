/*
 * The common part of the message rule criterion editors (AddCondition, AddWords, AddOfficeHours):
 * the criterion's name, "does not" (NegateCondition), whether several entries all have to match
 * or any one of them (Logic, "and" or "or"), and OK/Cancel. Each editor lays out its own entry
 * controls between these and turns them into ConditionText, the text RuleManager stores in
 * t_rule_criteria.text_to_match and matches messages against. A derived editor returns null from
 * BuildConditionText to keep the dialog open.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for RuleConditionDialogBase.
	/// </summary>
	public class RuleConditionDialogBase : System.Windows.Forms.Form
	{
		private string conditionText = "";
		private string logic = "or";
		private bool negateCondition = false;

		private System.Windows.Forms.Label lblTerm;
		private System.Windows.Forms.CheckBox cbNegate;
		protected System.Windows.Forms.GroupBox grpLogic;
		private System.Windows.Forms.RadioButton rbOr;
		private System.Windows.Forms.RadioButton rbAnd;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public RuleConditionDialogBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public RuleConditionDialogBase(string termName, string critText, string logic, bool negated) : this()
		{
			lblTerm.Text = termName;
			this.conditionText = critText;
			this.logic = logic;
			this.negateCondition = negated;
			rbAnd.Checked = logic == "and";
			rbOr.Checked = logic != "and";
			cbNegate.Checked = negated;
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
			this.lblTerm = new System.Windows.Forms.Label();
			this.cbNegate = new System.Windows.Forms.CheckBox();
			this.grpLogic = new System.Windows.Forms.GroupBox();
			this.rbOr = new System.Windows.Forms.RadioButton();
			this.rbAnd = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpLogic.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTerm
			// 
			this.lblTerm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTerm.Location = new System.Drawing.Point(8, 8);
			this.lblTerm.Name = "lblTerm";
			this.lblTerm.Size = new System.Drawing.Size(320, 16);
			this.lblTerm.TabIndex = 0;
			// 
			// cbNegate
			// 
			this.cbNegate.Location = new System.Drawing.Point(8, 28);
			this.cbNegate.Name = "cbNegate";
			this.cbNegate.Size = new System.Drawing.Size(320, 20);
			this.cbNegate.TabIndex = 1;
			this.cbNegate.Text = "does &not";
			// 
			// grpLogic
			// 
			this.grpLogic.Controls.Add(this.rbAnd);
			this.grpLogic.Controls.Add(this.rbOr);
			this.grpLogic.Location = new System.Drawing.Point(8, 216);
			this.grpLogic.Name = "grpLogic";
			this.grpLogic.Size = new System.Drawing.Size(320, 44);
			this.grpLogic.TabIndex = 20;
			this.grpLogic.TabStop = false;
			this.grpLogic.Text = "Match";
			// 
			// rbOr
			// 
			this.rbOr.Checked = true;
			this.rbOr.Location = new System.Drawing.Point(8, 16);
			this.rbOr.Name = "rbOr";
			this.rbOr.Size = new System.Drawing.Size(144, 20);
			this.rbOr.TabIndex = 0;
			this.rbOr.TabStop = true;
			this.rbOr.Text = "any of them (&or)";
			// 
			// rbAnd
			// 
			this.rbAnd.Location = new System.Drawing.Point(160, 16);
			this.rbAnd.Name = "rbAnd";
			this.rbAnd.Size = new System.Drawing.Size(144, 20);
			this.rbAnd.TabIndex = 1;
			this.rbAnd.Text = "all of them (&and)";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(172, 272);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 21;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(253, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 22;
			this.btnCancel.Text = "Cancel";
			// 
			// RuleConditionDialogBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 306);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpLogic);
			this.Controls.Add(this.cbNegate);
			this.Controls.Add(this.lblTerm);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RuleConditionDialogBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rule Condition";
			this.grpLogic.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The criterion text to store; after OK the one built from the entries.
		/// </summary>
		public string ConditionText
		{
			get { return conditionText; }
		}

		/// <summary>
		/// "and" or "or".
		/// </summary>
		public string Logic
		{
			get { return logic; }
		}

		public bool NegateCondition
		{
			get { return negateCondition; }
		}

		/// <summary>
		/// The logic ticked at present, which joins the entries of a list.
		/// </summary>
		protected string SelectedLogic
		{
			get { return rbAnd.Checked ? "and" : "or"; }
		}

		/// <summary>
		/// Builds the criterion text from the entries, or warns and returns null when they are not
		/// complete.
		/// </summary>
		protected virtual string BuildConditionText()
		{
			return conditionText;
		}

		/// <summary>
		/// Joins quoted entries as RuleManager splits them: prefix 'a' or 'b'.
		/// </summary>
		protected static string JoinEntries(string prefix, ListBox.ObjectCollection entries, string logic)
		{
			string[] quoted = new string[entries.Count];
			for (int i = 0; i < entries.Count; i++)
				quoted[i] = "'" + entries[i].ToString() + "'";
			return prefix + String.Join(" " + logic + " ", quoted);
		}

		/// <summary>
		/// Splits a criterion text made by JoinEntries back into its entries.
		/// </summary>
		protected static void SplitEntries(string text, string prefix, string logic, ListBox.ObjectCollection entries)
		{
			if (text == null || !text.StartsWith(prefix))
				return;
			text = text.Substring(prefix.Length);
			foreach (string part in new Regex("' " + logic + " '").Split(text))
			{
				string entry = part;
				if (entry.StartsWith("'"))
					entry = entry.Substring(1);
				if (entry.EndsWith("'"))
					entry = entry.Substring(0, entry.Length - 1);
				if (entry.Length > 0)
					entries.Add(entry);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string text = BuildConditionText();
			if (text == null)
				return;
			conditionText = text;
			logic = SelectedLogic;
			negateCondition = cbNegate.Checked;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
