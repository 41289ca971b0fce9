/*
 * Static helpers shared by the two message editors: they turn "h:m" text into minutes, map a
 * checkbox to and from a byte flag, set up a validity-period box, build a reply-option table from
 * MO rows, and insert a protected WAP URL. No state is shared between calls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// listing of functions used by both eTxt and quikTxt messages
	/// </summary>
	public class CommonMessageFunc
	{
		public CommonMessageFunc()
		{
		}

		public static int GetTimeInMinutes(string datetime)
		{

			int retValue = 0;

			// The hour part is multiplied by 60 and a blank part is skipped, so "1:30" gives 90
			// and " :15" gives 15.
			string[] timeStr = datetime.Split(':');

			if (timeStr[0].Trim() != "")
				retValue += int.Parse(timeStr[0]) * 60;
			if (timeStr[1].Trim() != "")
				retValue += int.Parse(timeStr[1]);

			return retValue;
		}

		public static void SetValidityPeriod(TimeTextbox tbox, int period)
		{
			tbox.MaxHoursAllowed = 72;
			tbox.ValidityPeriod = period;
		}

		public static byte GetSendEmailOption(CheckBox cb)
		{
			return cb.Checked ? (byte) 0x01 : (byte) 0x00;
		}

		public static void SetSendEmailOption(CheckBox cb, 
			byte val)
		{
			// Any nonzero byte ticks the box, not just 0x01.
			cb.Checked = (val == 0x00) ? false : true;
		}


		/// <summary>
		/// The result always starts with the two fixed options, and ValueMember carries the code
		/// that is stored.
		/// </summary>
		public static DataTable GetSenderOptions(DataTable MOTable, string ShowRBCriteria)
		{
			DataTable dtTable = new DataTable();
			dtTable.Columns.Add("DisplayMember",System.Type.GetType("System.String"));
			dtTable.Columns.Add("ValueMember",System.Type.GetType("System.String"));
			dtTable.Rows.Add("Recipient Can’t Reply", "");
			dtTable.Rows.Add("Recipient May Respond To A Mobile Number", "MOBILE");

			string resType = "";
			bool etxtPooledAdded = false;
			if (MOTable != null && MOTable.Rows.Count > 0) {
				//the message has MO
				foreach (DataRow dr in MOTable.Rows) {
					resType = dr["motype"].ToString();
					switch (resType) {
						case "SHA":
							dtTable.Rows.Add("Message recipient can  respond with keyword "
								+ dr["mokeyword"].ToString(),
								"SHA");
							dtTable.Rows.Add("Response to PC required with keyword.", "POOLED");
							break;
						case "DED":
							object val = dr["etxtdescription"];
							if (val == null || Convert.IsDBNull(val) || val.ToString().Length == 0) {
								dtTable.Rows.Add("Response To e-txt", "DED");
							}
							else {
								RBDetails rbMessage = new RBDetails(val.ToString());
								string[,] spc = rbMessage.GetSenderOptions();
								for (int idx = 0; idx < spc.GetLength(0); idx++) {
									// Options whose value contains "REB" are kept only when
									// ShowRBCriteria is "ALL" or equals that value exactly.
									if(spc[idx,1].IndexOf("REB") !=-1) {
										if(ShowRBCriteria=="ALL" ||ShowRBCriteria==spc[idx,1] )
											dtTable.Rows.Add(spc[idx,0],spc[idx,1]);

									}
									else
										dtTable.Rows.Add(spc[idx,0],spc[idx,1]);
								}
								dtTable.Rows.Add("Response To e-txt", "POOLED");
								etxtPooledAdded = true;
							}
							break;
					}
				}
				// resType holds only the last row's type, so this fallback depends on which MO row
				// came last.
				if (resType != "DED" && !etxtPooledAdded){
					dtTable.Rows.Add("Response To e-txt", "POOLED");
				}
			}
			else {
				// A null or empty MO table adds only the pooled e-txt option.
				dtTable.Rows.Add("Response To e-txt", "POOLED");
			}
			return dtTable;
		}

		public static void InsertWAPURL(RichTextBox contentTextBox)
		{
			contentTextBox.SuspendLayout();

			contentTextBox.Select();

			int idxSelectionStart = contentTextBox.SelectionStart;

			string wapurl = "www.mobilewap.example/";
			wapurl += App.Instance.User.UserName;

			int wapLength = wapurl.Length;

			int selStart = idxSelectionStart;
			// The URL replaces any selected text at the caret. It is then reselected so it can be
			// protected, and the caret moves after it: caret 5 and length 30 protect 5–34 and
			// leave the caret at 35.
			contentTextBox.SelectedText = wapurl;
			contentTextBox.SelectionStart = selStart;
			contentTextBox.SelectionLength = wapLength;
			contentTextBox.SelectionProtected = true;
			contentTextBox.SelectionStart = idxSelectionStart + wapLength;
			contentTextBox.SelectionLength = 0;

			contentTextBox.ResumeLayout();
		}

	}
}
