/*
 * The abbreviation pair editor of the Options dialog's Translator tab: a word or phrase to replace
 * (tbReplace) and the text to replace it with (tbWith). The caller fills the boxes to edit a pair,
 * and after OK reads them, checks for duplicates and saves through Abbreviation. OK needs both
 * boxes filled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for Translator.
	/// </summary>
	public class Translator : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblReplace;
		public System.Windows.Forms.TextBox tbReplace;
		private System.Windows.Forms.Label lblWith;
		public System.Windows.Forms.TextBox tbWith;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public Translator()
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
			this.lblReplace = new System.Windows.Forms.Label();
			this.tbReplace = new System.Windows.Forms.TextBox();
			this.lblWith = new System.Windows.Forms.Label();
			this.tbWith = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblReplace
			// 
			this.lblReplace.Location = new System.Drawing.Point(8, 12);
			this.lblReplace.Name = "lblReplace";
			this.lblReplace.Size = new System.Drawing.Size(56, 16);
			this.lblReplace.TabIndex = 0;
			this.lblReplace.Text = "&Replace:";
			// 
			// tbReplace
			// 
			this.tbReplace.Location = new System.Drawing.Point(64, 8);
			this.tbReplace.MaxLength = 255;
			this.tbReplace.Name = "tbReplace";
			this.tbReplace.Size = new System.Drawing.Size(224, 20);
			this.tbReplace.TabIndex = 1;
			this.tbReplace.Text = "";
			// 
			// lblWith
			// 
			this.lblWith.Location = new System.Drawing.Point(8, 44);
			this.lblWith.Name = "lblWith";
			this.lblWith.Size = new System.Drawing.Size(56, 16);
			this.lblWith.TabIndex = 2;
			this.lblWith.Text = "&With:";
			// 
			// tbWith
			// 
			this.tbWith.Location = new System.Drawing.Point(64, 40);
			this.tbWith.MaxLength = 50;
			this.tbWith.Name = "tbWith";
			this.tbWith.Size = new System.Drawing.Size(224, 20);
			this.tbWith.TabIndex = 3;
			this.tbWith.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(132, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(213, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// Translator
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(298, 110);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbWith);
			this.Controls.Add(this.lblWith);
			this.Controls.Add(this.tbReplace);
			this.Controls.Add(this.lblReplace);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Translator";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Abbreviation";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (tbReplace.Text.Trim().Length == 0)
			{
				App.Instance.UserWarning(this, "Please enter the text to replace.");
				tbReplace.Focus();
				return;
			}
			if (tbWith.Text.Trim().Length == 0)
			{
				App.Instance.UserWarning(this, "Please enter the text to replace it with.");
				tbWith.Focus();
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
