/*
 * Tools > Signature: edits the signature (t_signature) and whether it is added to every new
 * message. OK saves it and gives the same values to App.Pref, whose Options dialog shows them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmSignature.
	/// </summary>
	public class frmSignature : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created in frmSignature_Load and read again in btnOK_Click, so OK relies on Load having
		/// run first.
		/// </summary>
		private Signature signature;

		private System.Windows.Forms.Label lblSignature;
		private System.Windows.Forms.TextBox tbSignature;
		private System.Windows.Forms.CheckBox cbAppend;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmSignature()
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
			this.lblSignature = new System.Windows.Forms.Label();
			this.tbSignature = new System.Windows.Forms.TextBox();
			this.cbAppend = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSignature
			// 
			this.lblSignature.Location = new System.Drawing.Point(16, 12);
			this.lblSignature.Name = "lblSignature";
			this.lblSignature.Size = new System.Drawing.Size(280, 16);
			this.lblSignature.TabIndex = 0;
			this.lblSignature.Text = "&Signature (up to 50 characters):";
			// 
			// tbSignature
			// 
			this.tbSignature.Location = new System.Drawing.Point(16, 32);
			this.tbSignature.MaxLength = 50;
			this.tbSignature.Multiline = true;
			this.tbSignature.Name = "tbSignature";
			this.tbSignature.Size = new System.Drawing.Size(280, 64);
			this.tbSignature.TabIndex = 1;
			this.tbSignature.Text = "";
			// 
			// cbAppend
			// 
			this.cbAppend.Location = new System.Drawing.Point(16, 104);
			this.cbAppend.Name = "cbAppend";
			this.cbAppend.Size = new System.Drawing.Size(280, 16);
			this.cbAppend.TabIndex = 2;
			this.cbAppend.Text = "&Add this signature to all new messages";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(140, 132);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(221, 132);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// frmSignature
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 166);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cbAppend);
			this.Controls.Add(this.tbSignature);
			this.Controls.Add(this.lblSignature);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSignature";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Signature";
			this.Load += new System.EventHandler(this.frmSignature_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSignature_Load(object sender, System.EventArgs e)
		{
			// Each load takes the stored values through a new Signature, and OK later writes back
			// through this same instance.
			signature = new Signature();
			tbSignature.Text = signature.SignatureText;
			cbAppend.Checked = signature.Append;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Trimmed before saving, so a signature made only of spaces or line breaks is saved as
			// an empty string.
			signature.SignatureText = tbSignature.Text.Trim();
			signature.Append = cbAppend.Checked;
			signature.Save();
			// App.Pref is only given the new values when it exists; Save above has stored them
			// either way.
			if (App.Pref != null)
			{
				App.Pref.SignatureText = signature.SignatureText;
				App.Pref.Add_Signature = signature.Append;
			}
			// Setting DialogResult closes the modal dialog with OK only after the save; Cancel
			// closes it without touching the Signature.
			this.DialogResult = DialogResult.OK;
		}
	}
}
