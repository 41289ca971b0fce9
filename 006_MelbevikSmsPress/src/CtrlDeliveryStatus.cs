/*
 * Shows the delivery status of one sent message, found by its id, and hides the parent container
 * when the id is 0. PopulateStatusView first reads a server-update flag for the message, then
 * queries the delivery-status rows for both direct recipients and group members. It then counts
 * the total recipients and writes a summary into the label. PopulateStatuses fills the list from
 * that table, moving the call onto the control's UI thread when needed. All database access goes
 * through the DatabaseManager.Instance singleton.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.ComponentModel;


	public class CtrlDeliveryStatus : UserControl
	{
		private ListView lstMsgStatus;
		private ColumnHeader colStatus;
		private ColumnHeader colRecipient;
		private ColumnHeader colMsisdn;
		private Label lblStatSummary;
		private System.ComponentModel.Container components = null;


		
		public CtrlDeliveryStatus()
		{
			InitializeComponent();
			

		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstMsgStatus = new System.Windows.Forms.ListView();
			this.colStatus = new System.Windows.Forms.ColumnHeader();
			this.colRecipient = new System.Windows.Forms.ColumnHeader();
			this.colMsisdn = new System.Windows.Forms.ColumnHeader();
			this.lblStatSummary = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lstMsgStatus
			// 
			this.lstMsgStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.colStatus,
																							this.colRecipient,
																							this.colMsisdn});
			this.lstMsgStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstMsgStatus.Location = new System.Drawing.Point(0, 16);
			this.lstMsgStatus.Name = "lstMsgStatus";
			this.lstMsgStatus.Size = new System.Drawing.Size(150, 134);
			this.lstMsgStatus.TabIndex = 4;
			this.lstMsgStatus.View = System.Windows.Forms.View.Details;
			// 
			// colStatus
			// 
			this.colStatus.Text = "Status";
			this.colStatus.Width = 250;
			// 
			// colRecipient
			// 
			this.colRecipient.Text = "Recipient Name";
			this.colRecipient.Width = 100;
			// 
			// colMsisdn
			// 
			this.colMsisdn.Text = "Mobile Number";
			this.colMsisdn.Width = 100;
			// 
			// lblStatSummary
			// 
			this.lblStatSummary.BackColor = System.Drawing.SystemColors.Info;
			this.lblStatSummary.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblStatSummary.Location = new System.Drawing.Point(0, 0);
			this.lblStatSummary.Name = "lblStatSummary";
			this.lblStatSummary.Size = new System.Drawing.Size(150, 16);
			this.lblStatSummary.TabIndex = 3;
			this.lblStatSummary.Text = "Status Summary:";
			// 
			// CtrlDeliveryStatus
			// 
			this.Controls.Add(this.lstMsgStatus);
			this.Controls.Add(this.lblStatSummary);
			this.Name = "CtrlDeliveryStatus";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Refreshes the label and list for message docid; each exit path leaves its own text in
		/// lblStatSummary and clears any old list items.
		/// </summary>
		public void PopulateStatusView(int docid)
		{
			if (docid == 0)
			{
				this.Parent.Visible =false;
				return;
			}

			int total_recipients=0;
			this.Parent.Visible =true;
			
			lstMsgStatus.Items.Clear();
			// Resets the label to one line on every call, since the detailed summary below grows
			// it to two.
			this.lblStatSummary.Height = 16;
			// Only a message whose status id is 4 or 6 returns a row; any other status gives null
			// and the waiting text.
			string strSql = "Select status_updated_from_server from t_message_mt where id =" + docid.ToString() + " and f_message_mt_status_id in (4,6)";
			object o = DatabaseManager.Instance.ExecuteScalar(strSql);
			
			// check whether the message was delivered from the server
			if (o == null || int.Parse(o.ToString()) == 0)
			{
				// A null result or a zero flag means the server has not yet reported on this
				// message.
				this.lblStatSummary.Text = "Waiting for status update.";
				return;
			}
			
			// the message was delivered from server
			// check if there are any delivery statuses received after the delivery was confirmed by the server
			// These will be the undelivered recipient after sending process has been completed at the server end
			strSql = "SELECT DISTINCT t_notification_summary.brief_description, t_contact.first_name, t_contact.last_name, t_contact.msisdn ";
			// The first SELECT covers direct recipients (type 1), matching the contact to the
			// recipient id itself.
			strSql = strSql + " FROM (((t_message_mt_delivery_status INNER JOIN t_message_mt ON t_message_mt_delivery_status.f_message_mt_id = t_message_mt.id) INNER JOIN t_contact ON t_message_mt_delivery_status.f_contact_id = t_contact.id) INNER JOIN t_notification_summary ON t_message_mt_delivery_status.f_status_id = t_notification_summary.id) INNER JOIN t_message_mt_recipient ON (t_contact.id = t_message_mt_recipient.f_recipient_id) AND (t_message_mt.id = t_message_mt_recipient.f_message_mt_id) ";
			strSql = strSql + " where t_message_mt.status_updated_from_server = 1 and t_message_mt_recipient.f_recipient_type_id = 1 and t_message_mt.id=" + docid.ToString();
			strSql = strSql + " union ";
			strSql = strSql + " SELECT DISTINCT t_notification_summary.brief_description, t_contact.first_name, t_contact.last_name, t_contact.msisdn ";
			// The second SELECT covers group recipients (type 2), expanding each group into its
			// member contacts; the union merges both halves and drops duplicate rows.
			strSql = strSql + " FROM ((((t_message_mt_delivery_status INNER JOIN t_message_mt ON t_message_mt_delivery_status.f_message_mt_id = t_message_mt.id) INNER JOIN t_contact ON t_message_mt_delivery_status.f_contact_id = t_contact.id) INNER JOIN t_notification_summary ON t_message_mt_delivery_status.f_status_id = t_notification_summary.id) INNER JOIN t_message_mt_recipient ON t_message_mt.id = t_message_mt_recipient.f_message_mt_id) INNER JOIN (t_groupcontacts INNER JOIN t_group ON t_groupcontacts.group_id = t_group.group_id) ON (t_groupcontacts.contact_id = t_contact.id) AND (t_message_mt_recipient.f_recipient_id = t_group.group_id) ";
			strSql = strSql + " where t_message_mt.status_updated_from_server = 1 and t_message_mt_recipient.f_recipient_type_id = 2 and t_message_mt.id=" + docid.ToString();

			DataTable dt = DatabaseManager.Instance.ExecTable(strSql);
			// Every row is a recipient that still has a delivery-status entry once the server has
			// reported, so an empty table means all were confirmed.
			if (dt.Rows.Count == 0)		// no delivery status was sent after the status was received from the server
			{
				this.lblStatSummary.Text = "Message sent successfully to all recipients.";
				return;
			}
			
			// Direct recipients count one each.
			strSql = "SELECT count(*) from t_message_mt_recipient where f_message_mt_id = " + docid.ToString() + " and f_recipient_type_id = 1";
			o = DatabaseManager.Instance.ExecuteScalar(strSql);
			if (o != null && (int) o > 0)
				total_recipients += (int) o;
			
			// Group recipients count one per member contact of each group.
			strSql = "SELECT count(*) from t_message_mt_recipient inner join t_groupcontacts on t_message_mt_recipient.f_recipient_id = t_groupcontacts.group_id where f_message_mt_id = " + docid.ToString() + " and f_recipient_type_id = 2";
			o = DatabaseManager.Instance.ExecuteScalar(strSql);
			if (o != null && (int) o > 0)
				total_recipients += (int) o;
			

			this.lblStatSummary.Text = "Total Recipients : " + total_recipients.ToString();
			// Confirmed is the total minus the listed rows: 3 direct plus 2 group members with 2
			// rows listed gives 5 total, 3 confirmed and 2 not confirmed.
			this.lblStatSummary.Text += "  Delivery Confirmations: " + (total_recipients-dt.Rows.Count).ToString();
			this.lblStatSummary.Text += "  Delivery not confirmed: " + dt.Rows.Count.ToString();
			this.lblStatSummary.Text += "\nFollowing are recipients yet to be confirm delivered:";
			// Doubled height fits the second line added by the newline above.
			this.lblStatSummary.Height = 32;
			this.PopulateStatuses(dt);

		}


		

		delegate void PopulateListViewDelegate(DataTable dt);
		private void PopulateStatuses(DataTable dt)
		{
			if (this.lstMsgStatus.InvokeRequired)
			{
				// Invoke re-enters this method on the thread that owns the list, with the same
				// table.
				lstMsgStatus.Invoke(new PopulateListViewDelegate(this.PopulateStatuses), new object[]{dt});
				return;
			}

			// Suspending layout and updates keeps the list from redrawing for each added item.
			this.lstMsgStatus.SuspendLayout();
			lstMsgStatus.BeginUpdate();
			lstMsgStatus.Items.Clear();

			for (int i=0; i < dt.Rows.Count; i++)
			{
				ListViewItem lvi = new ListViewItem(dt.Rows[i]["brief_description"].ToString());
				
				string name = "";
				// A null or DBNull name part is skipped; each part gets a trailing space, so a
				// contact with neither part shows an empty name.
				if (dt.Rows[i]["first_name"] != null && !Convert.IsDBNull(dt.Rows[i]["first_name"]))
					name += dt.Rows[i]["first_name"].ToString() + " " ;
				if (dt.Rows[i]["last_name"] != null && !Convert.IsDBNull(dt.Rows[i]["last_name"]))
					name += dt.Rows[i]["last_name"].ToString() + " ";
				
				// Sub-items follow the column order: status, then name, then mobile number.
				lvi.SubItems.AddRange(new string[]{name, dt.Rows[i]["msisdn"].ToString()});

				lstMsgStatus.Items.Add(lvi);
			}

			lstMsgStatus.EndUpdate();
			this.lstMsgStatus.ResumeLayout();
		}



		
	}
}
