/*
 * Chooses how a message rule's conditions combine: "and" (all of them must hold) or "or" (any
 * one of them). Built with the rule's present logic; after OK the caller reads Logic.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmAndOr.
	/// </summary>
	public class frmAndOr : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton rbAnd;
		private System.Windows.Forms.RadioButton rbOr;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmAndOr(string logic)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			rbAnd.Checked = logic == "and";
			rbOr.Checked = logic != "and";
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
			this.rbAnd = new System.Windows.Forms.RadioButton();
			this.rbOr = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rbAnd
			// 
			this.rbAnd.Location = new System.Drawing.Point(12, 12);
			this.rbAnd.Name = "rbAnd";
			this.rbAnd.Size = new System.Drawing.Size(256, 20);
			this.rbAnd.TabIndex = 0;
			this.rbAnd.Text = "&and: all of the conditions must be met";
			// 
			// rbOr
			// 
			this.rbOr.Location = new System.Drawing.Point(12, 36);
			this.rbOr.Name = "rbOr";
			this.rbOr.Size = new System.Drawing.Size(256, 20);
			this.rbOr.TabIndex = 1;
			this.rbOr.Text = "&or: any one of the conditions is enough";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(112, 68);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(193, 68);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// frmAndOr
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(278, 102);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.rbOr);
			this.Controls.Add(this.rbAnd);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAndOr";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Combine Conditions";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// "and" or "or".
		/// </summary>
		public string Logic
		{
			get
			{
				return rbAnd.Checked ? "and" : "or";
			}
		}
	}
}
