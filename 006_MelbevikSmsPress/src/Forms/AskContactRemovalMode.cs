/*
 * Asks whether a contact should be deleted or only unassigned from its current group, and reports
 * the answer through the public iContactRemoveMode field instead of a DialogResult. Each button
 * stores its code and then closes the form, so the caller reads the field after the form has
 * closed. Closing from the window frame runs no handler and leaves the field at 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress.Forms
{
	/// <summary>
	/// Summary description for AskContactRemovalMode.
	/// </summary>
	public class AskContactRemovalMode : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnRemoveContact;
		private System.Windows.Forms.Button btnUnassign;
		private System.Windows.Forms.Button btnCancel;

		public frmAddressBook  frmAddressBookForm;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Answer code read by the caller: 0 if no button was pressed, 1 to delete the contact, 2
		/// to unassign it from the current group, and 3 to cancel.
		/// </summary>
		public int iContactRemoveMode=0;
		
		public AskContactRemovalMode()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set after InitializeComponent so that it overrides whatever start position the
			// designer code would apply.
			StartPosition = FormStartPosition.CenterScreen ;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AskContactRemovalMode));
			this.label1 = new System.Windows.Forms.Label();
			this.btnRemoveContact = new System.Windows.Forms.Button();
			this.btnUnassign = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(196, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "What would you like to do?";
			// 
			// btnRemoveContact
			// 
			this.btnRemoveContact.Location = new System.Drawing.Point(24, 48);
			this.btnRemoveContact.Name = "btnRemoveContact";
			this.btnRemoveContact.Size = new System.Drawing.Size(168, 24);
			this.btnRemoveContact.TabIndex = 1;
			this.btnRemoveContact.Text = "&Delete Contact";
			this.btnRemoveContact.Click += new System.EventHandler(this.btnRemoveContact_Click);
			// 
			// btnUnassign
			// 
			this.btnUnassign.Location = new System.Drawing.Point(204, 48);
			this.btnUnassign.Name = "btnUnassign";
			this.btnUnassign.Size = new System.Drawing.Size(168, 24);
			this.btnUnassign.TabIndex = 2;
			this.btnUnassign.Text = "&Unassign from Current Group";
			this.btnUnassign.Click += new System.EventHandler(this.btnUnassign_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(384, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(168, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AskContactRemovalMode
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(576, 93);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUnassign);
			this.Controls.Add(this.btnRemoveContact);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AskContactRemovalMode";
			this.Text = "e-txt";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnRemoveContact_Click(object sender, System.EventArgs e)
		{
			// The code is stored before Close, so the caller sees it once the form has closed.
			iContactRemoveMode = 1;
			this.Close();
		}

		private void btnUnassign_Click(object sender, System.EventArgs e)
		{
			iContactRemoveMode = 2;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			iContactRemoveMode = 3;
			this.Close();
		}
	}
}
