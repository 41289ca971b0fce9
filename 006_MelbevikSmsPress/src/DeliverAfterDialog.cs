/*
 * Asks when a message is to be delivered (the compose window's Deliver After). The caller sets
 * DeliverAfter to the message's current value and reads it back after OK: a new value holding
 * the chosen date and time when "Deliver after" is ticked, or one with DateTimeSet false when it
 * is not. The value the caller set is never changed, so Cancel leaves the message as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DeliverAfterDialog.
	/// </summary>
	public class DeliverAfterDialog : System.Windows.Forms.Form
	{
		private DeliverAfterSmsDateTime deliverAfter;

		private System.Windows.Forms.CheckBox cbDeliverAfter;
		private System.Windows.Forms.DateTimePicker dtpDeliverAfter;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public DeliverAfterDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.DeliverAfter = null;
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
			this.cbDeliverAfter = new System.Windows.Forms.CheckBox();
			this.dtpDeliverAfter = new System.Windows.Forms.DateTimePicker();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cbDeliverAfter
			// 
			this.cbDeliverAfter.Location = new System.Drawing.Point(8, 12);
			this.cbDeliverAfter.Name = "cbDeliverAfter";
			this.cbDeliverAfter.Size = new System.Drawing.Size(96, 20);
			this.cbDeliverAfter.TabIndex = 0;
			this.cbDeliverAfter.Text = "&Deliver after:";
			this.cbDeliverAfter.CheckedChanged += new System.EventHandler(this.cbDeliverAfter_CheckedChanged);
			// 
			// dtpDeliverAfter
			// 
			this.dtpDeliverAfter.CustomFormat = "dd MMM yyyy   HH:mm";
			this.dtpDeliverAfter.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDeliverAfter.Location = new System.Drawing.Point(108, 12);
			this.dtpDeliverAfter.Name = "dtpDeliverAfter";
			this.dtpDeliverAfter.Size = new System.Drawing.Size(160, 20);
			this.dtpDeliverAfter.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 48);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(193, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// DeliverAfterDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(278, 82);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.dtpDeliverAfter);
			this.Controls.Add(this.cbDeliverAfter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeliverAfterDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Delivery Time";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The delivery time shown, and after OK the one chosen. Unset (null or DateTimeSet false)
		/// shows the box unticked at the next full hour.
		/// </summary>
		public DeliverAfterSmsDateTime DeliverAfter
		{
			get
			{
				return deliverAfter;
			}
			set
			{
				deliverAfter = value;
				bool set = value != null && value.DateTimeSet;
				DateTime nextHour = DateTime.Now.Date.AddHours(DateTime.Now.Hour + 1);
				dtpDeliverAfter.Value = set ? value.DateTime : nextHour;
				cbDeliverAfter.Checked = set;
				dtpDeliverAfter.Enabled = set;
			}
		}

		private void cbDeliverAfter_CheckedChanged(object sender, System.EventArgs e)
		{
			dtpDeliverAfter.Enabled = cbDeliverAfter.Checked;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (cbDeliverAfter.Checked)
			{
				DateTime chosen = dtpDeliverAfter.Value;
				deliverAfter = new DeliverAfterSmsDateTime(chosen.Date.AddHours(chosen.Hour).AddMinutes(chosen.Minute));
			}
			else
			{
				deliverAfter = new DeliverAfterSmsDateTime();
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
