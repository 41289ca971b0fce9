/*
 * The editor of the "From line contains people" rule criterion: the sender numbers a message's
 * From line is compared with, stored as contain 'number' or 'number', joined by the chosen logic.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for AddCondition.
	/// </summary>
	public class AddCondition : RuleConditionDialogBase
	{
		/// <summary>
		/// The same prefix is used to split the stored text in the constructor and to join it again
		/// in BuildConditionText, so a saved criterion loads back as the same entries.
		/// </summary>
		private const string Prefix = "contain ";

		private System.Windows.Forms.Label lblEntry;
		private System.Windows.Forms.TextBox tbEntry;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListBox lstEntries;
		private System.Windows.Forms.Button btnRemove;

		public AddCondition(string termName, string critText, string logic, bool negated)
			: base(termName, critText, logic, negated)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent so that lstEntries exists. The stored text and logic
			// are split into the list's items.
			SplitEntries(critText, Prefix, logic, lstEntries.Items);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblEntry = new System.Windows.Forms.Label();
			this.tbEntry = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lstEntries = new System.Windows.Forms.ListBox();
			this.btnRemove = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblEntry
			// 
			this.lblEntry.Location = new System.Drawing.Point(8, 60);
			this.lblEntry.Name = "lblEntry";
			this.lblEntry.Size = new System.Drawing.Size(72, 16);
			this.lblEntry.TabIndex = 2;
			this.lblEntry.Text = "&Number:";
			// 
			// tbEntry
			// 
			this.tbEntry.Location = new System.Drawing.Point(80, 56);
			this.tbEntry.Name = "tbEntry";
			this.tbEntry.Size = new System.Drawing.Size(168, 20);
			this.tbEntry.TabIndex = 3;
			this.tbEntry.Text = "";
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(256, 55);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(72, 22);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = "A&dd";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lstEntries
			// 
			this.lstEntries.Location = new System.Drawing.Point(8, 84);
			this.lstEntries.Name = "lstEntries";
			this.lstEntries.Size = new System.Drawing.Size(240, 121);
			this.lstEntries.TabIndex = 5;
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(256, 84);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(72, 22);
			this.btnRemove.TabIndex = 6;
			this.btnRemove.Text = "&Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// AddCondition
			// 
			this.AcceptButton = this.btnAdd;
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.lstEntries);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.tbEntry);
			this.Controls.Add(this.lblEntry);
			this.Name = "AddCondition";
			this.Text = "Where the From Line";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// The text is trimmed before the duplicate check, so " 555 " counts as a duplicate of
			// an existing "555". Contains compares strings exactly, so it is case-sensitive.
			string entry = tbEntry.Text.Trim();
			if (entry.Length > 0 && !lstEntries.Items.Contains(entry))
				lstEntries.Items.Add(entry);
			// The box is cleared and gets focus back even when the entry was empty or a duplicate
			// and nothing was added.
			tbEntry.Text = "";
			tbEntry.Focus();
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so pressing Remove with no selection
			// does nothing.
			if (lstEntries.SelectedIndex >= 0)
				lstEntries.Items.RemoveAt(lstEntries.SelectedIndex);
		}

		protected override string BuildConditionText()
		{
			// Null means there is no valid criterion; the user is warned and focus goes back to
			// the entry box.
			if (lstEntries.Items.Count == 0)
			{
				App.Instance.UserWarning(this, "Please add at least one number.");
				tbEntry.Focus();
				return null;
			}
			return JoinEntries(Prefix, lstEntries.Items, SelectedLogic);
		}
	}
}
