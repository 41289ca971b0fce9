/*
 * Shows sent text messages filtered by delivery status and by age in days, in a sortable list, and
 * can opt out every phone number listed. A caller passes a status id and label to
 * PopulateStatusView, which keeps them for later refreshes. It builds an SQL string through
 * PrepareSelectQuery from that id and the days box, runs it, and turns each row into a list item
 * whose Tag holds the contact number. The Show button checks the days value and reruns the same
 * view, while header clicks and each fill go through DoSort, which pairs the list's Sorting state
 * with a new ItemSorter. The freshsort flag, shared by these methods, makes the first sort after a
 * fill order by sent date, newest first.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	
	public class DeliveryStatusControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Status text and id from the last PopulateStatusView call; btnView_Click passes them back
		/// in to rerun the same view with a new day count.
		/// </summary>
		string m_statustext = "";
		int m_statusid;
		/// <summary>
		/// When true, the next DoSort sorts descending whatever the current direction, then clears
		/// the flag; btnView_Click sets it before each refresh.
		/// </summary>
		public bool freshsort = true;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbDays;
		private System.Windows.Forms.ColumnHeader colOriginator;
		private System.Windows.Forms.ColumnHeader colContent;
		private System.Windows.Forms.ColumnHeader colSent;
		private System.Windows.Forms.ColumnHeader colRecipname;
		private System.Windows.Forms.ListView lstMsgStatus;
		private System.Windows.Forms.Button btnOptOut;
		private System.Windows.Forms.ColumnHeader colStatus;
		private System.Windows.Forms.Label lblStatus;

		/// <summary>
		/// Replaced by a new instance on every DoSort call and installed as the list's comparer.
		/// </summary>
		private ItemSorter itemsorter;
        private System.Windows.Forms.ColumnHeader colMobileNumber;

		private System.ComponentModel.Container components = null;

		public DeliveryStatusControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Design Time Code
		/// <summary>
		/// Columns are added as originator, content, sent, recipients, problem recipient, status;
		/// PopulateStatusView fills subitems in this order and refers to columns 2 and 4 by index,
		/// so reordering them changes what gets sorted and hidden.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOptOut = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDays = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lstMsgStatus = new System.Windows.Forms.ListView();
            this.colOriginator = new System.Windows.Forms.ColumnHeader();
            this.colContent = new System.Windows.Forms.ColumnHeader();
            this.colSent = new System.Windows.Forms.ColumnHeader();
            this.colRecipname = new System.Windows.Forms.ColumnHeader();
            this.colMobileNumber = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOptOut);
            this.panel1.Controls.Add(this.btnView);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.tbDays);
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(560, 40);
            this.panel1.TabIndex = 0;
            // 
            // btnOptOut
            // 
            this.btnOptOut.Location = new System.Drawing.Point(523, 6);
            this.btnOptOut.Name = "btnOptOut";
            this.btnOptOut.Size = new System.Drawing.Size(186, 23);
            this.btnOptOut.TabIndex = 9;
            this.btnOptOut.Text = "Opt out all recipients shown below";
            this.btnOptOut.Click += new System.EventHandler(this.btnOptOut_Click);
            // 
            // btnView
            // 
            this.btnView.Location = new System.Drawing.Point(472, 6);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(41, 24);
            this.btnView.TabIndex = 7;
            this.btnView.Text = "&Show";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(439, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "days";
            // 
            // tbDays
            // 
            this.tbDays.AcceptsTab = true;
            this.tbDays.Location = new System.Drawing.Point(400, 8);
            this.tbDays.Name = "tbDays";
            this.tbDays.Size = new System.Drawing.Size(31, 20);
            this.tbDays.TabIndex = 5;
            this.tbDays.Text = "7";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(8, 11);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(388, 15);
            this.lblStatus.TabIndex = 4;
            this.lblStatus.Text = "Show Delivery Status for last ";
            // 
            // lstMsgStatus
            // 
            this.lstMsgStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colOriginator,
            this.colContent,
            this.colSent,
            this.colRecipname,
            this.colMobileNumber,
            this.colStatus});
            this.lstMsgStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMsgStatus.FullRowSelect = true;
            this.lstMsgStatus.Location = new System.Drawing.Point(0, 40);
            this.lstMsgStatus.Name = "lstMsgStatus";
            this.lstMsgStatus.Size = new System.Drawing.Size(560, 448);
            this.lstMsgStatus.TabIndex = 1;
            this.lstMsgStatus.View = System.Windows.Forms.View.Details;
            this.lstMsgStatus.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstMsgStatus_ColumnClick);
            this.lstMsgStatus.SelectedIndexChanged += new System.EventHandler(this.lstMsgStatus_SelectedIndexChanged);
            // 
            // colOriginator
            // 
            this.colOriginator.Text = "Originator";
            this.colOriginator.Width = 100;
            // 
            // colContent
            // 
            this.colContent.Text = "Content";
            this.colContent.Width = 150;
            // 
            // colSent
            // 
            this.colSent.Text = "Sent Date";
            this.colSent.Width = 129;
            // 
            // colRecipname
            // 
            this.colRecipname.Text = "Message Recepients";
            this.colRecipname.Width = 200;
            // 
            // colMobileNumber
            // 
            this.colMobileNumber.Text = "Recepient with Problem";
            this.colMobileNumber.Width = 150;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 150;
            // 
            // DeliveryStatusControl
            // 
            this.Controls.Add(this.lstMsgStatus);
            this.Controls.Add(this.panel1);
            this.Name = "DeliveryStatusControl";
            this.Size = new System.Drawing.Size(560, 488);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Fills the list for one status id: 0 for all messages, 1 for delivered, 10 for messages
		/// waiting on a status update, and any other value for rows whose delivery status id equals
		/// it.
		/// </summary>
		public void PopulateStatusView(int statusid, string statustext)
		{
			m_statusid = statusid;
			m_statustext = statustext;
			// Cuts off a trailing parenthesised part before the text goes into the label, e.g.
			// "Failed (3)" becomes "Failed"; m_statustext keeps the full text.
			if(statustext.EndsWith(")")) 
			{
				statustext = statustext.Substring(0,statustext.IndexOf("(")).Trim();
			}

			string strquery = "";

			// Shown by default; PrepareSelectQuery runs next and hides it for ids 0 and 1, and for
			// 10 outside the App.nw branch, and for id 0 it replaces the label set here.
			btnOptOut.Visible=true;
			this.lblStatus.Text = "Messages with delivery status '" + statustext + "' in last ";
			strquery = this.PrepareSelectQuery(statusid);
			DataTable dt = DatabaseManager.Instance.ExecTable(strquery);
			// the standalone query of the delivered messages names no contact: their rows show the
			// message's recipients alone
			foreach (string column in new string[] { "msisdn", "first_name", "last_name" })
				if (!dt.Columns.Contains(column))
					dt.Columns.Add(column);
			// Stops the list repainting for each added item; paired with EndUpdate and
			// ResumeLayout after the loop.
			lstMsgStatus.SuspendLayout();
			lstMsgStatus.BeginUpdate();
			lstMsgStatus.Items.Clear();
			// Column 4 gets zero width for status 10 because those rows carry an empty number and
			// no names; every other id restores its width of 150.
			if(statusid == 10)
			{
				lstMsgStatus.Columns[4].Width=0;
			}
			else
			{
				lstMsgStatus.Columns[4].Width=150;
			}
			for(int x=0; x<dt.Rows.Count; x++)
			{
				ListViewItem li = new ListViewItem(dt.Rows[x]["originator"].ToString());

				// The Tag holds the bare number for btnOptOut_Click; rows without one get an empty
				// string, which opt-out skips.
				if(dt.Rows[x]["msisdn"]!=null && dt.Rows[x]["msisdn"].ToString().Trim().Length>0) 
				{
					li.Tag = dt.Rows[x]["msisdn"].ToString();
				}
				else
				{
					li.Tag="";
				}
				string recipientname = dt.Rows[x]["recepients_name"].ToString();
				string recip_info = "";
				// Builds the problem-recipient cell, e.g. first "Ann", last "Lee", msisdn "4712"
				// gives "Ann Lee( 4712)"; without a last name it is "Ann 4712", with neither just
				// "4712".
				if(dt.Rows[x]["first_name"]!=null&& !Convert.IsDBNull(dt.Rows[x]["first_name"]) && dt.Rows[x]["first_name"].ToString().Trim().Length>0)
				{
					recip_info += dt.Rows[x]["first_name"].ToString() +" ";
				}
				if(dt.Rows[x]["last_name"]!=null && !Convert.IsDBNull(dt.Rows[x]["last_name"]) && dt.Rows[x]["last_name"].ToString().Trim().Length>0)
				{
					recip_info += dt.Rows[x]["last_name"].ToString() + "( ";
				}
				// A DBNull number converts to an empty string, so rows without a contact end up
				// with empty or name-only text.
				recip_info += dt.Rows[x]["msisdn"].ToString();
				// Only a last name adds "(", so this closes that parenthesis and nothing else.
				if(recip_info.IndexOf("(") > 0 )
				{
					recip_info += ")";
				}

				// The content passes through a temporary RichTextBox because MergeFieldManager
				// converts merge fields held in one; the converted Text becomes the Content cell
				// and the box is disposed after use.
				string html = dt.Rows[x]["content"].ToString();
				RichTextBox rtb = new RichTextBox();
				rtb.Text=html;
				MergeFieldManager.Instance.ConvertRichTextBoxMergeFieldsToDisplayRepresentation(rtb);
				li.SubItems.AddRange(new string[]{rtb.Text,dt.Rows[x]["sent"].ToString(),recipientname,recip_info,dt.Rows[x]["brief_description"].ToString()});
				rtb.Dispose();
				lstMsgStatus.Items.Add(li);   
			}
			lstMsgStatus.EndUpdate();
			lstMsgStatus.ResumeLayout();

            // Orders by the Sent Date column; freshsort is true after btnView_Click, so that gives
            // newest first, but a call made with freshsort false flips the previous direction
            // instead.
            DoSort(2);
		}

		/// <summary>
		/// Returns the SQL text for one status id in one of two dialects chosen by App.nw, and as a
		/// side effect may change lblStatus and hide btnOptOut.
		/// </summary>
		private string PrepareSelectQuery(int statusid)
		{
			string strquery = "";
			// A box value of 7 gives 6, and a day difference of at most 6 keeps today plus the six
			// previous calendar days. int.Parse throws on text that is not an integer;
			// btnView_Click checks the text first, but PopulateStatusView does not.
			int days = int.Parse(this.tbDays.Text.Trim()) -1;
			// This branch uses DateDiff(d, ...) with an ISO "s" timestamp and appends
			// CommonMultiUserUtil.GetUserClause() after each day filter; the other branch uses
			// DateDiff("d", ...), IIf and single-argument IsNull, with no user clause.
			if(App.nw)
			{
				switch(statusid)
				{
					// UNION ALL of per-contact status rows and messages still waiting; both
					// selects list the same nine columns in the same order, as UNION ALL needs,
					// with blank contact fields in the waiting half.
					case 0: this.lblStatus.Text = "All Messages in last ";
						btnOptOut.Visible=false;
						strquery = "SELECT t_message_mt.id, t_contact.msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, t_notification_summary.brief_description,t_contact.first_name, t_contact.last_name ";
                        strquery += "FROM ((t_message_mt INNER JOIN t_message_mt_delivery_status ON t_message_mt.id = t_message_mt_delivery_status.f_message_mt_id) INNER JOIN t_contact ON t_message_mt_delivery_status.f_contact_id = t_contact.id) INNER JOIN t_notification_summary ON t_message_mt_delivery_status.f_status_id = t_notification_summary.id ";
						strquery += "WHERE DateDiff(d,t_message_mt.sent,'"+DateTime.Now.ToString("s")+"') <= "+days+ " "+CommonMultiUserUtil.GetUserClause();
						strquery += " UNION ALL ";
						strquery += "SELECT t_message_mt.id, '' as msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, 'Waiting for status update' as brief_description,'' as first_name, '' as last_name ";
						strquery += "FROM t_message_mt ";
						// A message counts as waiting when server_msg_id is 0, transaction_id is
						// nonzero, direction is 1, message status is 4 and no update came from the
						// server; case 10 uses the same filter.
						strquery += "WHERE t_message_mt.server_msg_id = 0 and t_message_mt.transaction_id <> 0 and t_message_mt.f_sms_direction_id=1 and t_message_mt.f_message_mt_status_id=4 and t_message_mt.status_updated_from_server = 0 and DateDiff(d,t_message_mt.sent,'"+DateTime.Now.ToString("s")+"') <= "+days+ " "+CommonMultiUserUtil.GetUserClause();
						break;
					case 1:
						btnOptOut.Visible=false;
						// This query returns all such records that do not have contantctid against the message
						strquery = "SELECT t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, t_contact.first_name, t_contact.last_name, t_contact.msisdn, 'Delivered to handset' as brief_description ";
                        strquery += " FROM (t_message_mt_recipient INNER JOIN t_message_mt ON t_message_mt_recipient.f_message_mt_id = t_message_mt.id) INNER JOIN t_contact ON t_message_mt_recipient.f_recipient_id = t_contact.id";
						// A type-1 recipient of an updated message with no delivery status row for
						// that message counts as delivered.
						strquery += " where t_message_mt.status_updated_from_server = 1 and t_contact.id not in (select f_contact_id from t_message_mt_delivery_status where t_message_mt_delivery_status.f_message_mt_id=t_message_mt.id) and t_message_mt_recipient.f_recipient_type_id=1 and DateDiff(d,t_message_mt.sent,'"+DateTime.Now.ToString("s")+"') <= "+days+ " "+CommonMultiUserUtil.GetUserClause();
						strquery += " order by t_message_mt.sent desc";
						break;
					case 10:
						// Rows here all have an empty msisdn, so btnOptOut_Click finds no numbers
						// to opt out.
						strquery = "SELECT t_message_mt.id, '' as msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, 'Waiting for status update' as brief_description,'' as first_name, '' as last_name ";
						strquery += "FROM t_message_mt ";
						strquery += "WHERE t_message_mt.server_msg_id = 0 and t_message_mt.transaction_id <> 0 and t_message_mt.f_sms_direction_id=1 and t_message_mt.f_message_mt_status_id=4 and t_message_mt.status_updated_from_server = 0 and DateDiff(d,t_message_mt.sent,'"+DateTime.Now.ToString("s")+"') <= "+days+ " "+CommonMultiUserUtil.GetUserClause();
						break;
					default:
						// statusid is an int, so it goes into the WHERE clause as a bare number.
						strquery = "SELECT t_message_mt.id, t_contact.msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, t_notification_summary.brief_description,t_contact.first_name, t_contact.last_name ";
                        strquery += "FROM ((t_message_mt INNER JOIN t_message_mt_delivery_status ON t_message_mt.id = t_message_mt_delivery_status.f_message_mt_id) INNER JOIN t_contact ON t_message_mt_delivery_status.f_contact_id = t_contact.id) INNER JOIN t_notification_summary ON t_message_mt_delivery_status.f_status_id = t_notification_summary.id ";
						strquery += "WHERE t_message_mt_delivery_status.f_status_id = "+statusid+" and DateDiff(d,t_message_mt.sent,'"+DateTime.Now.ToString("s")+"') <= "+days+ " "+CommonMultiUserUtil.GetUserClause();
						break;
				}
			}
			else
			{
				switch(statusid)
				{
					case 0: this.lblStatus.Text = "All Messages in last ";
						btnOptOut.Visible=false;
						strquery = "SELECT t_message_mt.id, t_contact.msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, t_notification_summary.brief_description,t_contact.first_name, t_contact.last_name ";
                        strquery += "FROM ((t_message_mt INNER JOIN t_message_mt_delivery_status ON t_message_mt.id = t_message_mt_delivery_status.f_message_mt_id) INNER JOIN t_contact ON t_message_mt_delivery_status.f_contact_id = t_contact.id) INNER JOIN t_notification_summary ON t_message_mt_delivery_status.f_status_id = t_notification_summary.id ";
						// The invariant-culture format keeps the date literal the same whatever
						// the user's locale.
						strquery += "WHERE DateDiff(\"d\",t_message_mt.sent,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",System.Globalization.CultureInfo.InvariantCulture)+"') <= "+days;
						strquery += " UNION ALL ";
						strquery += "SELECT t_message_mt.id, '' as msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, 'Waiting for status update' as brief_description,'' as first_name, '' as last_name ";
						strquery += "FROM t_message_mt ";
						strquery += "WHERE t_message_mt.server_msg_id = 0 and t_message_mt.transaction_id <> 0 and t_message_mt.f_sms_direction_id=1 and t_message_mt.f_message_mt_status_id=4 and t_message_mt.status_updated_from_server = 0 and DateDiff(\"d\",t_message_mt.sent,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",System.Globalization.CultureInfo.InvariantCulture)+"') <= "+days;
						break;
					case 1:
						btnOptOut.Visible=false;
						// LEFT JOINs keep messages with no delivery status row, and the WHERE
						// keeps only those, from folders other than 9 and direction 1; contact
						// columns then come back null, and the IIf yields 'Delivered to Handset'.
						strquery = "SELECT t_contact.id, t_message_mt.status_updated_from_server, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, iif(isnull(t_contact.id),t_message_mt.recepients_name,t_contact.first_name + t_contact.last_name) as recepients_name, IIf(t_message_mt.status_updated_from_server=0,'Waiting for delivery from Melbevik',IIf(IsNull(t_message_mt_delivery_status.f_status_id) And t_message_mt.status_updated_from_server=1,'Delivered to Handset',t_notification_summary.brief_description)) AS brief_description, t_contact.deleted, t_contact.msisdn, t_contact.first_name, t_contact.last_name";
                        strquery += " FROM ((t_message_mt LEFT JOIN t_message_mt_delivery_status ON t_message_mt.id = t_message_mt_delivery_status.f_message_mt_id) LEFT JOIN t_contact ON t_message_mt_delivery_status.f_contact_id = t_contact.id) LEFT JOIN t_notification_summary ON t_message_mt_delivery_status.f_status_id = t_notification_summary.id ";
						strquery += " WHERE t_message_mt.status_updated_from_server = 1 and isnull(t_message_mt_delivery_status.f_status_id) and (((t_message_mt.f_folder_id)<>9) AND ((t_message_mt.f_sms_direction_id)=1)) and DateDiff(\"d\",t_message_mt.sent,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",System.Globalization.CultureInfo.InvariantCulture)+"') <= "+days;
						break;
					case 10:
						btnOptOut.Visible=false;
						strquery = "SELECT t_message_mt.id, '' as msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, 'Waiting for status update' as brief_description,'' as first_name, '' as last_name ";
						strquery += "FROM t_message_mt ";
						strquery += "WHERE t_message_mt.server_msg_id = 0 and t_message_mt.transaction_id <> 0 and t_message_mt.f_sms_direction_id=1 and t_message_mt.f_message_mt_status_id=4 and t_message_mt.status_updated_from_server = 0 and DateDiff(\"d\",t_message_mt.sent,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",System.Globalization.CultureInfo.InvariantCulture)+"') <= "+days;
						break;
					default:
						strquery = "SELECT t_message_mt.id, t_contact.msisdn, t_message_mt.originator, t_message_mt.content, t_message_mt.sent, t_message_mt.recepients_name, t_notification_summary.brief_description,t_contact.first_name, t_contact.last_name ";
                        strquery += "FROM ((t_message_mt INNER JOIN t_message_mt_delivery_status ON t_message_mt.id = t_message_mt_delivery_status.f_message_mt_id) INNER JOIN t_contact ON t_message_mt_delivery_status.f_contact_id = t_contact.id) INNER JOIN t_notification_summary ON t_message_mt_delivery_status.f_status_id = t_notification_summary.id ";
						strquery += "WHERE t_message_mt_delivery_status.f_status_id = "+statusid+" and DateDiff(\"d\",t_message_mt.sent,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",System.Globalization.CultureInfo.InvariantCulture)+"') <= "+days;
						break;
				}
			}
			return strquery;
	
		}

		/// <summary>
		/// Measures the text wrapped to the label's width, bounded to 5000 pixels high, and sets
		/// the height to the measured value truncated to an int; the Graphics is disposed right
		/// after measuring.
		/// </summary>
		private void ResizeLabel(Label lbl){
			//BEGIN - Resize the label to fit the new text precisely.
			string in1 = lbl.Text;
			Font f = lbl.Font;
			SizeF sz = new SizeF(lbl.Width, 5000);
			Graphics g = Graphics.FromHwnd(lbl.Handle);
			SizeF out1 = g.MeasureString(in1, f, sz);
			g.Dispose();
			lbl.Height = (int)out1.Height;	
			//END - Resize the label to fit the new text precisely.

		}
		
        #region Event Handlers
		/// <summary>
		/// TryParse with NumberStyles.Integer accepts a sign and surrounding whitespace but rejects
		/// decimals and exponents. The range check turns away 0, negatives and values above
		/// int.MaxValue, so int.Parse in PrepareSelectQuery cannot overflow; "3" refreshes with a
		/// day limit of 2.
		/// </summary>
		private void btnView_Click(object sender, System.EventArgs e)
		{
			double val;
			if(double.TryParse(tbDays.Text,System.Globalization.NumberStyles.Integer,null,out val))
			{
				if(val <= 0 || val > int.MaxValue)
				{
					App.Instance.UserInfo(this,"Please enter an integer greater than 1.");
					return;
				}					
			}
			else
			{
				App.Instance.UserInfo(this,"Please enter an integer greater than 1.");
				return;
			}

			// Reset so the refreshed list sorts newest first again.
			this.freshsort = true;
			this.PopulateStatusView(m_statusid,m_statustext);
		}

		/// <summary>
		/// After confirmation, joins the listed numbers as "'4712','4799'" with inner quotes
		/// doubled, trims the last comma and passes the list to Common.OptOutUser. The success
		/// message appears only for a positive result, and a number on several rows appears several
		/// times.
		/// </summary>
		private void btnOptOut_Click(object sender, System.EventArgs e)
		{
			if(lstMsgStatus.Items.Count == 0)
			{
				return;
			}

			if(
				lstMsgStatus.Items.Count  > 0 && 
				App.Instance.UserYesNo(this,"Are you sure you wish to optout the displayed users?") != DialogResult.Yes
				)
			{
				return;
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(ListViewItem item in lstMsgStatus.Items)
			{
				// Rows without a number are skipped; if every row is skipped, OptOutUser is never
				// called.
				if(item.Tag.ToString() != "")
				{
                    sb.Append("'" + item.Tag.ToString().Replace("'", "''") + "',");
				}
			}
					
			if(sb.ToString().Length > 0)
			{
				if ( Common.OptOutUser(sb.ToString().TrimEnd(new char[]{','})) >0)
				{
					App.Instance.UserInfo(this,"Contacts opted-out successfully.");
				}
			}
		}

		private void lstMsgStatus_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			DoSort(e.Column);
		}

		/// <summary>
		/// Unless freshsort is set, the direction flips: a list currently Ascending becomes
		/// Descending, anything else becomes Ascending. It flips even when a different column is
		/// clicked, because the list's Sorting is the only direction state kept.
		/// </summary>
		private void DoSort(int colindex)
		{
			this.itemsorter = new ItemSorter();
			itemsorter.CurrentColumn= colindex;
			if (!this.freshsort)
			{
				if(!(this.itemsorter.bAscending = this.lstMsgStatus.Sorting != SortOrder.Ascending))
				{
					this.lstMsgStatus.Sorting = SortOrder.Descending;
				}
				else
				{
					this.lstMsgStatus.Sorting = SortOrder.Ascending;
				}
			}
			else
			{
				this.lstMsgStatus.Sorting = SortOrder.Descending;
				itemsorter.bAscending = false;
				this.freshsort = false;
			}
			// Assigning the comparer makes the list sort its items with it; bAscending decides the
			// order, and Sorting keeps the direction for the next call.
			this.lstMsgStatus.ListViewItemSorter = this.itemsorter;
			App.SetSortArrow(lstMsgStatus,colindex);
		}
		#endregion

		private void lstMsgStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}

	/// <summary>
	/// Compares two ListViewItems by the text of subitem CurrentColumn, negating the result when
	/// bAscending is false.
	/// </summary>
	public class ItemSorter : IComparer
	{
		public int CurrentColumn=0;
		public bool bAscending=false;
		public ItemSorter()
		{
			
		}

		public int Compare(object x, object y)
		{
			ListViewItem lv1, lv2;
			lv1 = (ListViewItem)x;
			lv2 = (ListViewItem)y;

			// Sent Date text is parsed so the order is chronological, where a string order would
			// put "10/..." before "9/...".
			if(this.CurrentColumn==2) //0-Originator, 1-Content, 2-Date, 3-Recipient
			{
				if(this.bAscending) 
				{
					return DateTime.Compare(DateTime.Parse(lv1.SubItems[this.CurrentColumn].Text),DateTime.Parse(lv2.SubItems[this.CurrentColumn].Text));
				}
				else
				{
					return -DateTime.Compare(DateTime.Parse(lv1.SubItems[this.CurrentColumn].Text),DateTime.Parse(lv2.SubItems[this.CurrentColumn].Text));
				}
			}
			else
			{
				// All other columns, status and problem recipient included, use culture-sensitive
				// string comparison.
				if(this.bAscending) 
				{
					return String.Compare(lv1.SubItems[this.CurrentColumn].Text, lv2.SubItems[this.CurrentColumn].Text);
				}
				else
				{
					return -String.Compare(lv1.SubItems[this.CurrentColumn].Text, lv2.SubItems[this.CurrentColumn].Text);
				}
			}
		}
	}
}
