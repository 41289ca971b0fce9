/*
 * Lets the user pick one of the merge fields (the contact's fixed fields and the custom fields,
 * as MergeFieldManager lists them) to insert into a message. After OK the caller reads
 * SelectedMergeField and inserts it at the caret.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for SelectMergeFieldDialog.
	/// </summary>
	public class SelectMergeFieldDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMergeField;
		private System.Windows.Forms.ComboBox cbMergeField;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public SelectMergeFieldDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			MergeFieldManager.Instance.AddMergeFieldsToComboBox(cbMergeField);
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
			this.lblMergeField = new System.Windows.Forms.Label();
			this.cbMergeField = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMergeField
			// 
			this.lblMergeField.Location = new System.Drawing.Point(8, 12);
			this.lblMergeField.Name = "lblMergeField";
			this.lblMergeField.Size = new System.Drawing.Size(72, 16);
			this.lblMergeField.TabIndex = 0;
			this.lblMergeField.Text = "&Merge field:";
			// 
			// cbMergeField
			// 
			this.cbMergeField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMergeField.Location = new System.Drawing.Point(84, 8);
			this.cbMergeField.MaxDropDownItems = 16;
			this.cbMergeField.Name = "cbMergeField";
			this.cbMergeField.Size = new System.Drawing.Size(184, 21);
			this.cbMergeField.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 44);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(193, 44);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// SelectMergeFieldDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(278, 78);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cbMergeField);
			this.Controls.Add(this.lblMergeField);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectMergeFieldDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert Merge Field";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The field chosen in the list, or null when the list is empty.
		/// </summary>
		public MergeField SelectedMergeField
		{
			get
			{
				MergeFieldComboBoxItem item = cbMergeField.SelectedItem as MergeFieldComboBoxItem;
				return item == null ? null : item.MergeField;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (SelectedMergeField == null)
			{
				App.Instance.UserWarning(this, "Please select a merge field.");
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
