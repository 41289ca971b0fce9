/*
 * The editor of the "message comes outside these hours" rule criterion: the office hours (a start
 * and an end time) and the office days. It is stored as HHmm,HHmm;Day,Day... (for example
 * 0900,1700;Monday,Tuesday), the form RuleManager matches the received time against. The
 * criterion has one entry, so the and/or choice is hidden and Logic keeps its value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for AddOfficeHours.
	/// </summary>
	public class AddOfficeHours : RuleConditionDialogBase
	{
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.DateTimePicker dtpFrom;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.DateTimePicker dtpTo;
		private System.Windows.Forms.GroupBox grpDays;
		private System.Windows.Forms.CheckBox cbMonday;
		private System.Windows.Forms.CheckBox cbTuesday;
		private System.Windows.Forms.CheckBox cbWednesday;
		private System.Windows.Forms.CheckBox cbThursday;
		private System.Windows.Forms.CheckBox cbFriday;
		private System.Windows.Forms.CheckBox cbSaturday;
		private System.Windows.Forms.CheckBox cbSunday;

		public AddOfficeHours(string termName, string critText, string logic, bool negated)
			: base(termName, critText, logic, negated)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// grpLogic belongs to the base dialog; this criterion has a single entry, so the
			// choice is hidden.
			this.grpLogic.Visible = false;
			LoadCondition(critText);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFrom = new System.Windows.Forms.Label();
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.lblTo = new System.Windows.Forms.Label();
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.grpDays = new System.Windows.Forms.GroupBox();
			this.cbMonday = new System.Windows.Forms.CheckBox();
			this.cbTuesday = new System.Windows.Forms.CheckBox();
			this.cbWednesday = new System.Windows.Forms.CheckBox();
			this.cbThursday = new System.Windows.Forms.CheckBox();
			this.cbFriday = new System.Windows.Forms.CheckBox();
			this.cbSaturday = new System.Windows.Forms.CheckBox();
			this.cbSunday = new System.Windows.Forms.CheckBox();
			this.grpDays.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblFrom
			// 
			this.lblFrom.Location = new System.Drawing.Point(8, 60);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(72, 16);
			this.lblFrom.TabIndex = 2;
			this.lblFrom.Text = "Office &from:";
			// 
			// dtpFrom
			// 
			this.dtpFrom.CustomFormat = "HH:mm";
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpFrom.Location = new System.Drawing.Point(80, 56);
			this.dtpFrom.Name = "dtpFrom";
			this.dtpFrom.ShowUpDown = true;
			this.dtpFrom.Size = new System.Drawing.Size(72, 20);
			this.dtpFrom.TabIndex = 3;
			// 
			// lblTo
			// 
			this.lblTo.Location = new System.Drawing.Point(176, 60);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(24, 16);
			this.lblTo.TabIndex = 4;
			this.lblTo.Text = "&to:";
			// 
			// dtpTo
			// 
			this.dtpTo.CustomFormat = "HH:mm";
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTo.Location = new System.Drawing.Point(204, 56);
			this.dtpTo.Name = "dtpTo";
			this.dtpTo.ShowUpDown = true;
			this.dtpTo.Size = new System.Drawing.Size(72, 20);
			this.dtpTo.TabIndex = 5;
			// 
			// grpDays
			// 
			this.grpDays.Controls.Add(this.cbSunday);
			this.grpDays.Controls.Add(this.cbSaturday);
			this.grpDays.Controls.Add(this.cbFriday);
			this.grpDays.Controls.Add(this.cbThursday);
			this.grpDays.Controls.Add(this.cbWednesday);
			this.grpDays.Controls.Add(this.cbTuesday);
			this.grpDays.Controls.Add(this.cbMonday);
			this.grpDays.Location = new System.Drawing.Point(8, 88);
			this.grpDays.Name = "grpDays";
			this.grpDays.Size = new System.Drawing.Size(320, 120);
			this.grpDays.TabIndex = 6;
			this.grpDays.TabStop = false;
			this.grpDays.Text = "Office days";
			// 
			// cbMonday
			// 
			this.cbMonday.Location = new System.Drawing.Point(12, 20);
			this.cbMonday.Name = "cbMonday";
			this.cbMonday.Size = new System.Drawing.Size(96, 20);
			this.cbMonday.TabIndex = 0;
			this.cbMonday.Text = "Monday";
			// 
			// cbTuesday
			// 
			this.cbTuesday.Location = new System.Drawing.Point(12, 44);
			this.cbTuesday.Name = "cbTuesday";
			this.cbTuesday.Size = new System.Drawing.Size(96, 20);
			this.cbTuesday.TabIndex = 1;
			this.cbTuesday.Text = "Tuesday";
			// 
			// cbWednesday
			// 
			this.cbWednesday.Location = new System.Drawing.Point(12, 68);
			this.cbWednesday.Name = "cbWednesday";
			this.cbWednesday.Size = new System.Drawing.Size(96, 20);
			this.cbWednesday.TabIndex = 2;
			this.cbWednesday.Text = "Wednesday";
			// 
			// cbThursday
			// 
			this.cbThursday.Location = new System.Drawing.Point(12, 92);
			this.cbThursday.Name = "cbThursday";
			this.cbThursday.Size = new System.Drawing.Size(96, 20);
			this.cbThursday.TabIndex = 3;
			this.cbThursday.Text = "Thursday";
			// 
			// cbFriday
			// 
			this.cbFriday.Location = new System.Drawing.Point(164, 20);
			this.cbFriday.Name = "cbFriday";
			this.cbFriday.Size = new System.Drawing.Size(96, 20);
			this.cbFriday.TabIndex = 4;
			this.cbFriday.Text = "Friday";
			// 
			// cbSaturday
			// 
			this.cbSaturday.Location = new System.Drawing.Point(164, 44);
			this.cbSaturday.Name = "cbSaturday";
			this.cbSaturday.Size = new System.Drawing.Size(96, 20);
			this.cbSaturday.TabIndex = 5;
			this.cbSaturday.Text = "Saturday";
			// 
			// cbSunday
			// 
			this.cbSunday.Location = new System.Drawing.Point(164, 68);
			this.cbSunday.Name = "cbSunday";
			this.cbSunday.Size = new System.Drawing.Size(96, 20);
			this.cbSunday.TabIndex = 6;
			this.cbSunday.Text = "Sunday";
			// 
			// AddOfficeHours
			// 
			this.Controls.Add(this.grpDays);
			this.Controls.Add(this.dtpTo);
			this.Controls.Add(this.lblTo);
			this.Controls.Add(this.dtpFrom);
			this.Controls.Add(this.lblFrom);
			this.Name = "AddOfficeHours";
			this.Text = "Office Hours";
			this.grpDays.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A new array is built on each call, always in Monday-to-Sunday order, so saved days
		/// follow that order whatever order they were ticked in.
		/// </summary>
		private CheckBox[] DayBoxes
		{
			get
			{
				return new CheckBox[] { cbMonday, cbTuesday, cbWednesday, cbThursday, cbFriday, cbSaturday, cbSunday };
			}
		}

		/// <summary>
		/// Shows a stored criterion; a new one starts at 09:00 to 17:00, Monday to Friday.
		/// </summary>
		private void LoadCondition(string critText)
		{
			string from = "0900", to = "1700", days = "Monday,Tuesday,Wednesday,Thursday,Friday";
			// Null text gives no parts, so a new criterion falls through to the defaults above.
			string[] parts = critText == null ? new string[0] : critText.Split(';');
			// Only text with exactly one ';' and exactly one ',' before it is read; anything else
			// keeps all three defaults. The padding turns "900" into "0900".
			if (parts.Length == 2 && parts[0].Split(',').Length == 2)
			{
				from = parts[0].Split(',')[0].Trim().PadLeft(4, '0');
				to = parts[0].Split(',')[1].Trim().PadLeft(4, '0');
				days = parts[1];
			}
			dtpFrom.Value = ToTime(from);
			dtpTo.Value = ToTime(to);
			foreach (CheckBox day in DayBoxes)
				day.Checked = days.ToLower().IndexOf(day.Text.ToLower()) > -1;
		}

		/// <summary>
		/// Reads two digits of hour and two of minute. For example, "0930" gives 09:30, and "2575"
		/// wraps to 01:15 because of the modulo.
		/// </summary>
		private static DateTime ToTime(string hhmm)
		{
			int hour = 0, minute = 0;
			// If parsing fails, the value parsed so far is kept. A string shorter than four
			// characters throws in Substring, which can leave both hour and minute at 0.
			try
			{
				hour = int.Parse(hhmm.Substring(0, 2));
				minute = int.Parse(hhmm.Substring(2, 2));
			}
			catch (Exception)
			{
			}
			// Today's date is used only as a carrier; only TimeOfDay is read later.
			return DateTime.Today.AddHours(hour % 24).AddMinutes(minute % 60);
		}

		protected override string BuildConditionText()
		{
			// An end equal to or earlier than the start is rejected, so hours that run past
			// midnight, such as 22:00 to 06:00, cannot be saved.
			if (dtpTo.Value.TimeOfDay <= dtpFrom.Value.TimeOfDay)
			{
				App.Instance.UserWarning(this, "The office hours must end after they start.");
				return null;
			}
			string days = "";
			foreach (CheckBox day in DayBoxes)
			{
				if (day.Checked)
					days += (days.Length > 0 ? "," : "") + day.Text;
			}
			if (days.Length == 0)
			{
				App.Instance.UserWarning(this, "Please tick at least one office day.");
				return null;
			}
			// HHmm is 24-hour time, so 08:30 to 16:15 with Friday ticked gives "0830,1615;Friday".
			return dtpFrom.Value.ToString("HHmm") + "," + dtpTo.Value.ToString("HHmm") + ";" + days;
		}
	}
}
