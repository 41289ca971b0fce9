/*
 * Tools > Rename Custom Merge Fields: one box per custom field of t_contact_merge_field (the five
 * custom fields of a contact). OK renames through MergeFieldManager each field whose name changed,
 * after checking that no name is empty or taken by another merge field, and returns OK so that
 * the main window refreshes its preview.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for RenameCustomMergeFieldsDialog.
	/// </summary>
	public class RenameCustomMergeFieldsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblField1;
		private System.Windows.Forms.TextBox tbField1;
		private System.Windows.Forms.Label lblField2;
		private System.Windows.Forms.TextBox tbField2;
		private System.Windows.Forms.Label lblField3;
		private System.Windows.Forms.TextBox tbField3;
		private System.Windows.Forms.Label lblField4;
		private System.Windows.Forms.TextBox tbField4;
		private System.Windows.Forms.Label lblField5;
		private System.Windows.Forms.TextBox tbField5;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Parallel arrays of the five label and box pairs, indexed by custom field number from
		/// zero; they are filled after InitializeComponent has created the controls.
		/// </summary>
		private Label[] labels;
		private TextBox[] textBoxes;

		public RenameCustomMergeFieldsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			labels = new Label[] { lblField1, lblField2, lblField3, lblField4, lblField5 };
			textBoxes = new TextBox[] { tbField1, tbField2, tbField3, tbField4, tbField5 };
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
			this.lblField1 = new System.Windows.Forms.Label();
			this.tbField1 = new System.Windows.Forms.TextBox();
			this.lblField2 = new System.Windows.Forms.Label();
			this.tbField2 = new System.Windows.Forms.TextBox();
			this.lblField3 = new System.Windows.Forms.Label();
			this.tbField3 = new System.Windows.Forms.TextBox();
			this.lblField4 = new System.Windows.Forms.Label();
			this.tbField4 = new System.Windows.Forms.TextBox();
			this.lblField5 = new System.Windows.Forms.Label();
			this.tbField5 = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblField1
			// 
			this.lblField1.Location = new System.Drawing.Point(16, 19);
			this.lblField1.Name = "lblField1";
			this.lblField1.Size = new System.Drawing.Size(96, 16);
			this.lblField1.TabIndex = 0;
			this.lblField1.Text = "Custom field 1:";
			// 
			// tbField1
			// 
			this.tbField1.Location = new System.Drawing.Point(120, 16);
			this.tbField1.MaxLength = 15;
			this.tbField1.Name = "tbField1";
			this.tbField1.Size = new System.Drawing.Size(160, 20);
			this.tbField1.TabIndex = 1;
			this.tbField1.Text = "";
			// 
			// lblField2
			// 
			this.lblField2.Location = new System.Drawing.Point(16, 51);
			this.lblField2.Name = "lblField2";
			this.lblField2.Size = new System.Drawing.Size(96, 16);
			this.lblField2.TabIndex = 2;
			this.lblField2.Text = "Custom field 2:";
			// 
			// tbField2
			// 
			this.tbField2.Location = new System.Drawing.Point(120, 48);
			this.tbField2.MaxLength = 15;
			this.tbField2.Name = "tbField2";
			this.tbField2.Size = new System.Drawing.Size(160, 20);
			this.tbField2.TabIndex = 3;
			this.tbField2.Text = "";
			// 
			// lblField3
			// 
			this.lblField3.Location = new System.Drawing.Point(16, 83);
			this.lblField3.Name = "lblField3";
			this.lblField3.Size = new System.Drawing.Size(96, 16);
			this.lblField3.TabIndex = 4;
			this.lblField3.Text = "Custom field 3:";
			// 
			// tbField3
			// 
			this.tbField3.Location = new System.Drawing.Point(120, 80);
			this.tbField3.MaxLength = 15;
			this.tbField3.Name = "tbField3";
			this.tbField3.Size = new System.Drawing.Size(160, 20);
			this.tbField3.TabIndex = 5;
			this.tbField3.Text = "";
			// 
			// lblField4
			// 
			this.lblField4.Location = new System.Drawing.Point(16, 115);
			this.lblField4.Name = "lblField4";
			this.lblField4.Size = new System.Drawing.Size(96, 16);
			this.lblField4.TabIndex = 6;
			this.lblField4.Text = "Custom field 4:";
			// 
			// tbField4
			// 
			this.tbField4.Location = new System.Drawing.Point(120, 112);
			this.tbField4.MaxLength = 15;
			this.tbField4.Name = "tbField4";
			this.tbField4.Size = new System.Drawing.Size(160, 20);
			this.tbField4.TabIndex = 7;
			this.tbField4.Text = "";
			// 
			// lblField5
			// 
			this.lblField5.Location = new System.Drawing.Point(16, 147);
			this.lblField5.Name = "lblField5";
			this.lblField5.Size = new System.Drawing.Size(96, 16);
			this.lblField5.TabIndex = 8;
			this.lblField5.Text = "Custom field 5:";
			// 
			// tbField5
			// 
			this.tbField5.Location = new System.Drawing.Point(120, 144);
			this.tbField5.MaxLength = 15;
			this.tbField5.Name = "tbField5";
			this.tbField5.Size = new System.Drawing.Size(160, 20);
			this.tbField5.TabIndex = 9;
			this.tbField5.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(124, 176);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(205, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			// 
			// RenameCustomMergeFieldsDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 210);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbField5);
			this.Controls.Add(this.lblField5);
			this.Controls.Add(this.tbField4);
			this.Controls.Add(this.lblField4);
			this.Controls.Add(this.tbField3);
			this.Controls.Add(this.lblField3);
			this.Controls.Add(this.tbField2);
			this.Controls.Add(this.lblField2);
			this.Controls.Add(this.tbField1);
			this.Controls.Add(this.lblField1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameCustomMergeFieldsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename Custom Merge Fields";
			this.Load += new System.EventHandler(this.RenameCustomMergeFieldsDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void RenameCustomMergeFieldsDialog_Load(object sender, System.EventArgs e)
		{
			for (int i = 0; i < textBoxes.Length; i++)
			{
				MergeField field = MergeFieldManager.Instance.GetCustomField(i);
				// A null field leaves its label and box hidden and the box empty.
				labels[i].Visible = textBoxes[i].Visible = field != null;
				if (field != null)
					textBoxes[i].Text = field.Name;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			MergeFieldManager manager = MergeFieldManager.Instance;
			// The box index follows the custom field index, so CustomFieldCount must not exceed
			// the five boxes.
			for (int i = 0; i < manager.CustomFieldCount; i++)
			{
				// Names are trimmed and compared ignoring case (the true argument), so "Region"
				// and " region " count as the same name.
				string name = textBoxes[i].Text.Trim();
				if (name == "")
				{
					App.Instance.UserError(this, "Please enter a name for custom field " + (i + 1) + ".");
					textBoxes[i].Focus();
					return;
				}
				// A custom name may not match the name of any fixed merge field.
				for (int j = 0; j < manager.FixedFieldCount; j++)
				{
					if (string.Compare(manager.GetFixedField(j).Name, name, true) == 0)
					{
						App.Instance.UserError(this, "\"" + name + "\" is already the name of a merge field.");
						textBoxes[i].Focus();
						return;
					}
				}
				// Only earlier boxes are checked, so a duplicate is reported at its later box: if
				// boxes 2 and 4 both hold "Region", the check stops at box 4 and puts the focus
				// there.
				for (int j = 0; j < i; j++)
				{
					if (string.Compare(textBoxes[j].Text.Trim(), name, true) == 0)
					{
						App.Instance.UserError(this, "\"" + name + "\" is given to more than one custom field.");
						textBoxes[i].Focus();
						return;
					}
				}
			}
			// Names are written only after every box passes, so a failed check renames nothing.
			for (int i = 0; i < manager.CustomFieldCount; i++)
				manager.SetCustomFieldName(i, textBoxes[i].Text.Trim());
			// Setting DialogResult on a modal form closes it and returns OK to the caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}
