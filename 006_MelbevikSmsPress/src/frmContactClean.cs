/*
 * Tools > Auto Optout Contacts Criteria: the criteria of the daily contact clean-up
 * (t_optout_criteria). Each delivery status of t_notification_summary can be ticked with a count;
 * the clean-up opts out every contact that has at least that many messages with that status. OK
 * replaces the stored criteria with the ticked ones.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for frmContactClean.
	/// </summary>
	public class frmContactClean : System.Windows.Forms.Form
	{
		/// <summary>
		/// The count a status row starts with when no criterion is stored for it. It matches the
		/// designer's starting value of nudCount, 3.
		/// </summary>
		private const int DefaultCount = 3;

		private System.Windows.Forms.Label lblCriteria;
		private System.Windows.Forms.ListView lvCriteria;
		private System.Windows.Forms.ColumnHeader colStatus;
		private System.Windows.Forms.ColumnHeader colCount;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.NumericUpDown nudCount;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmContactClean()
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
			this.lblCriteria = new System.Windows.Forms.Label();
			this.lvCriteria = new System.Windows.Forms.ListView();
			this.colStatus = new System.Windows.Forms.ColumnHeader();
			this.colCount = new System.Windows.Forms.ColumnHeader();
			this.lblCount = new System.Windows.Forms.Label();
			this.nudCount = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
			this.SuspendLayout();
			// 
			// lblCriteria
			// 
			this.lblCriteria.Location = new System.Drawing.Point(8, 8);
			this.lblCriteria.Name = "lblCriteria";
			this.lblCriteria.Size = new System.Drawing.Size(368, 32);
			this.lblCriteria.TabIndex = 0;
			this.lblCriteria.Text = "Opt out a contact automatically when this many of the messages sent to the contact end with a ticked delivery status:";
			// 
			// lvCriteria
			// 
			this.lvCriteria.CheckBoxes = true;
			this.lvCriteria.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.colStatus,
																						 this.colCount});
			this.lvCriteria.FullRowSelect = true;
			this.lvCriteria.HideSelection = false;
			this.lvCriteria.Location = new System.Drawing.Point(8, 44);
			this.lvCriteria.MultiSelect = false;
			this.lvCriteria.Name = "lvCriteria";
			this.lvCriteria.Size = new System.Drawing.Size(368, 176);
			this.lvCriteria.TabIndex = 1;
			this.lvCriteria.View = System.Windows.Forms.View.Details;
			this.lvCriteria.SelectedIndexChanged += new System.EventHandler(this.lvCriteria_SelectedIndexChanged);
			// 
			// colStatus
			// 
			this.colStatus.Text = "Delivery status";
			this.colStatus.Width = 260;
			// 
			// colCount
			// 
			this.colCount.Text = "Messages";
			this.colCount.Width = 80;
			// 
			// lblCount
			// 
			this.lblCount.Location = new System.Drawing.Point(8, 231);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(224, 16);
			this.lblCount.TabIndex = 2;
			this.lblCount.Text = "&Messages with the selected status:";
			// 
			// nudCount
			// 
			this.nudCount.Enabled = false;
			this.nudCount.Location = new System.Drawing.Point(240, 228);
			this.nudCount.Minimum = new System.Decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this.nudCount.Name = "nudCount";
			this.nudCount.Size = new System.Drawing.Size(56, 20);
			this.nudCount.TabIndex = 3;
			this.nudCount.Value = new System.Decimal(new int[] {
																   3,
																   0,
																   0,
																   0});
			this.nudCount.ValueChanged += new System.EventHandler(this.nudCount_ValueChanged);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(220, 264);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(301, 264);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// frmContactClean
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 298);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.nudCount);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.lvCriteria);
			this.Controls.Add(this.lblCriteria);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmContactClean";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Auto Optout Contacts Criteria";
			this.Load += new System.EventHandler(this.frmContactClean_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// One row per delivery status; its Tag is the status id.
		/// </summary>
		private void frmContactClean_Load(object sender, System.EventArgs e)
		{
			// All stored criteria are read once and then matched to each status in memory with
			// DataTable.Select, so no query runs per row.
			DataTable criteria = DatabaseManager.Instance.ExecTable("select f_notification_summary_id, status_count from t_optout_criteria");
			foreach (DataRow row in DatabaseManager.Instance.ExecTable("select id, brief_description from t_notification_summary order by id").Rows)
			{
				ListViewItem item = new ListViewItem(row["brief_description"].ToString());
				// A stored row makes the status ticked with its stored count; no row leaves it
				// unticked with DefaultCount. For example, a status with a stored count of 5 shows
				// "5" ticked, and a status with no row shows "3" unticked.
				DataRow[] stored = criteria.Select("f_notification_summary_id = " + row["id"].ToString());
				item.SubItems.Add((stored.Length > 0 ? stored[0]["status_count"] : DefaultCount).ToString());
				item.Checked = stored.Length > 0;
				// The status id is kept as an int so that btnOK_Click can unbox it with
				// (int)item.Tag.
				item.Tag = Convert.ToInt32(row["id"]);
				lvCriteria.Items.Add(item);
			}
		}

		private void lvCriteria_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The spinner works only while a row is selected. Loading the row's count into it
			// raises nudCount_ValueChanged, which writes the same number back to the row.
			nudCount.Enabled = lvCriteria.SelectedItems.Count > 0;
			if (nudCount.Enabled)
				nudCount.Value = int.Parse(lvCriteria.SelectedItems[0].SubItems[1].Text);
		}

		private void nudCount_ValueChanged(object sender, System.EventArgs e)
		{
			// The Messages column is where btnOK_Click reads the count, so every change of the
			// spinner is copied there at once. Unticked rows keep their edited count but are not
			// saved.
			if (lvCriteria.SelectedItems.Count > 0)
				lvCriteria.SelectedItems[0].SubItems[1].Text = ((int)nudCount.Value).ToString();
		}

		/// <summary>
		/// The standalone table has no automatic id, so the rows are numbered there.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			// Every stored criterion is deleted first, so after OK the table holds exactly the
			// ticked rows.
			IDbCommand command = DatabaseManager.Instance.CreateCommand("delete from t_optout_criteria", connection);
			command.ExecuteNonQuery();
			// Ids are numbered only over ticked rows, starting at 1. Ticking the second and fifth
			// statuses stores ids 1 and 2.
			int id = 0;
			foreach (ListViewItem item in lvCriteria.Items)
			{
				if (!item.Checked)
					continue;
				id++;
				// When App.nw is set, the insert leaves out the id column and no @id parameter is
				// added. Otherwise the id comes from the counter.
				command = DatabaseManager.Instance.CreateCommand(App.nw
					? "insert into t_optout_criteria(f_notification_summary_id, status_count) values(@status, @count)"
					: "insert into t_optout_criteria(id, f_notification_summary_id, status_count) values(@id, @status, @count)", connection);
				if (!App.nw)
					command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", id));
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@status", (int)item.Tag));
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@count", int.Parse(item.SubItems[1].Text)));
				command.ExecuteNonQuery();
			}
			DatabaseManager.Instance.CloseDbConnection(connection);
			// Setting DialogResult closes the modal dialog with OK. Cancel closes it with nothing
			// written.
			this.DialogResult = DialogResult.OK;
		}
	}
}
