/*
 * Picks the inbound line of the "message comes on the specified inbound line" rule criterion. The
 * lines come from t_modetails: a dedicated number without reply options is the line DED~number,
 * and a number with reply options in its description has one line per option, named by the
 * option's code. selectedlineraw is the criterion text RuleManager stores and matches: the line,
 * a comma and the name shown in the rule, ending in " line" (for example
 * "DED~447700900123,447700900123 line"). The caller sets it to preselect a line and reads it
 * after OK.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmPhoneLine.
	/// </summary>
	public class frmPhoneLine : System.Windows.Forms.Form
	{
		public string selectedlineraw = "";
		private ArrayList lines = new ArrayList();

		private System.Windows.Forms.Label lblLine;
		private System.Windows.Forms.ListBox lstLines;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmPhoneLine()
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
			this.lblLine = new System.Windows.Forms.Label();
			this.lstLines = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblLine
			// 
			this.lblLine.Location = new System.Drawing.Point(8, 8);
			this.lblLine.Name = "lblLine";
			this.lblLine.Size = new System.Drawing.Size(264, 16);
			this.lblLine.TabIndex = 0;
			this.lblLine.Text = "&Inbound line the message comes on:";
			// 
			// lstLines
			// 
			this.lstLines.Location = new System.Drawing.Point(8, 28);
			this.lstLines.Name = "lstLines";
			this.lstLines.Size = new System.Drawing.Size(264, 121);
			this.lstLines.TabIndex = 1;
			this.lstLines.DoubleClick += new System.EventHandler(this.btnOK_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(116, 160);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(197, 160);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// frmPhoneLine
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 194);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstLines);
			this.Controls.Add(this.lblLine);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPhoneLine";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Inbound Line";
			this.Load += new System.EventHandler(this.frmPhoneLine_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lists the lines, keeping each one's criterion text in lines at the same index.
		/// </summary>
		private void frmPhoneLine_Load(object sender, System.EventArgs e)
		{
			foreach (DataRow row in Common.GetMODetails().Rows)
			{
				if (row["motype"].ToString() != "DED")
					continue;
				string number = row["monumber"].ToString().Trim();
				string description = row["etxtdescription"] == DBNull.Value ? "" : row["etxtdescription"].ToString();
				if (description.Length == 0)
				{
					AddLine("DED~" + number, number);
					continue;
				}
				string[,] options = new RBDetails(description).GetSenderOptions();
				for (int i = 0; options != null && i < options.GetLength(0); i++)
					AddLine(options[i, 1], options[i, 0]);
			}
			string current = selectedlineraw == null ? "" : selectedlineraw.Split(',')[0];
			for (int i = 0; i < lines.Count; i++)
			{
				if (((string)lines[i]).Split(',')[0] == current)
					lstLines.SelectedIndex = i;
			}
			if (lines.Count == 0)
			{
				lstLines.Items.Add("(no inbound lines for this account)");
				lstLines.Enabled = false;
				btnOK.Enabled = false;
			}
		}

		private void AddLine(string line, string name)
		{
			name = name.Replace(",", " ").Trim();
			lines.Add(line + "," + name + " line");
			lstLines.Items.Add(name);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (lstLines.SelectedIndex < 0 || lines.Count == 0)
			{
				App.Instance.UserWarning(this, "Please select an inbound line.");
				return;
			}
			selectedlineraw = (string)lines[lstLines.SelectedIndex];
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
