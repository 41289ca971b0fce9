/*
 * The distribution-group editor. It is the find dialog in its "group" mode (members are picked
 * from the address book into lstSelected, with New Contact, Property and Remove beside them),
 * topped with the group's name and closed with OK or Cancel. Built with a group id it edits that
 * group: the name and the current members, contacts and nested groups, are loaded first. Built
 * without one it creates a group under the address book's root group, prefilled from
 * RecipientsList when the caller sets it. OK saves the name and the member list through
 * DistributionRecipient and closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmGroupDetails.
	/// </summary>
	public class frmGroupDetails : frmFindControl
	{
		/// <summary>
		/// The id of the root group of the address book, the parent of every group.
		/// </summary>
		private const int RootGroupId = 1;
		private int groupId = 0;

		private System.Windows.Forms.Label lblGroupName;
		private System.Windows.Forms.TextBox tbGroupName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancelGroup;

		public frmGroupDetails() : base("group", 0)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.RecipientsList = new ArrayList();
		}

		public frmGroupDetails(int groupId) : base("group", groupId)
		{
			InitializeComponent();
			this.groupId = groupId;
			DistributionRecipient group = new DistributionRecipient(groupId);
			this.tbGroupName.Text = group.Name;
			this.RecipientsList = group.recipientList;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblGroupName = new System.Windows.Forms.Label();
			this.tbGroupName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancelGroup = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblGroupName
			// 
			this.lblGroupName.Location = new System.Drawing.Point(30, 40);
			this.lblGroupName.Name = "lblGroupName";
			this.lblGroupName.Size = new System.Drawing.Size(80, 16);
			this.lblGroupName.TabIndex = 40;
			this.lblGroupName.Text = "Group &Name:";
			// 
			// tbGroupName
			// 
			this.tbGroupName.Location = new System.Drawing.Point(116, 36);
			this.tbGroupName.MaxLength = 15;
			this.tbGroupName.Name = "tbGroupName";
			this.tbGroupName.Size = new System.Drawing.Size(200, 20);
			this.tbGroupName.TabIndex = 41;
			this.tbGroupName.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(640, 510);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(82, 23);
			this.btnOK.TabIndex = 42;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancelGroup
			// 
			this.btnCancelGroup.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelGroup.Location = new System.Drawing.Point(728, 510);
			this.btnCancelGroup.Name = "btnCancelGroup";
			this.btnCancelGroup.Size = new System.Drawing.Size(82, 23);
			this.btnCancelGroup.TabIndex = 43;
			this.btnCancelGroup.Text = "Cancel";
			// 
			// frmGroupDetails
			// 
			this.AcceptButton = null;
			this.CancelButton = this.btnCancelGroup;
			this.ClientSize = new System.Drawing.Size(830, 545);
			this.Controls.Add(this.btnCancelGroup);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbGroupName);
			this.Controls.Add(this.lblGroupName);
			this.Name = "frmGroupDetails";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Saves the group with the members in lstSelected. A blank or badly formed name, or a
		/// name another group has, keeps the dialog open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string name = tbGroupName.Text.Trim();
			DistributionRecipient group = new DistributionRecipient();
			if (name.Length == 0)
			{
				App.Instance.UserWarning(this, "Please enter a group name.");
				tbGroupName.Focus();
				return;
			}
			if (!group.IsValidGroupName(name))
			{
				App.Instance.UserWarning(this, "A group name may only hold letters, digits, spaces and underscores.");
				tbGroupName.Focus();
				return;
			}
			group.ID = groupId;
			group.Name = name;
			group.ParentGroupId = RootGroupId;
			if (!group.Save(lstSelected))
			{
				App.Instance.UserError(this, "Could not save the group. A group named " + name + " may already exist.");
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
