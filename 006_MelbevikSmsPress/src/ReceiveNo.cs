/*
 * Lists the numbers the account receives messages on (t_modetails: the type of line, the number
 * and its keyword), as ordered through Get Inbound Number. Reached from a test menu item.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for ReceiveNo.
	/// </summary>
	public class ReceiveNo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lvNumbers;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ColumnHeader colNumber;
		private System.Windows.Forms.ColumnHeader colKeyword;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		public ReceiveNo()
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
			this.lvNumbers = new System.Windows.Forms.ListView();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colNumber = new System.Windows.Forms.ColumnHeader();
			this.colKeyword = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvNumbers
			// 
			this.lvNumbers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.colType,
																						this.colNumber,
																						this.colKeyword});
			this.lvNumbers.FullRowSelect = true;
			this.lvNumbers.Location = new System.Drawing.Point(8, 8);
			this.lvNumbers.Name = "lvNumbers";
			this.lvNumbers.Size = new System.Drawing.Size(336, 144);
			this.lvNumbers.TabIndex = 0;
			this.lvNumbers.View = System.Windows.Forms.View.Details;
			// 
			// colType
			// 
			this.colType.Text = "Type";
			this.colType.Width = 80;
			// 
			// colNumber
			// 
			this.colNumber.Text = "Number";
			this.colNumber.Width = 130;
			// 
			// colKeyword
			// 
			this.colKeyword.Text = "Keyword";
			this.colKeyword.Width = 120;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(269, 160);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 24);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			// 
			// ReceiveNo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(352, 192);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lvNumbers);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReceiveNo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Inbound Numbers";
			this.Load += new System.EventHandler(this.ReceiveNo_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ReceiveNo_Load(object sender, System.EventArgs e)
		{
			foreach (DataRow row in Common.GetMODetails().Rows)
			{
				ListViewItem item = new ListViewItem(row["motype"].ToString());
				item.SubItems.Add(row["monumber"].ToString());
				item.SubItems.Add(row["mokeyword"].ToString());
				lvNumbers.Items.Add(item);
			}
		}
	}
}
