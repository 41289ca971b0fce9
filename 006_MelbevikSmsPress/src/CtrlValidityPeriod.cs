/*
 * Edits a message validity period as a whole number plus a unit of Minutes, Hours or Days, and
 * exposes it as a total count of minutes. The property getter converts the text and unit to
 * minutes, and the setter picks the largest unit that divides the value exactly. ValidateData
 * checks the entered number against a range set per unit and throws InvalidValidityPeriodException
 * when it is out of range.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for CtrlValidityPeriod.
	/// </summary>
	public class CtrlValidityPeriod : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtPeriod;
		private System.Windows.Forms.ComboBox comboBox1;
		private int m_ValidityPeriod;
		
		/// <summary>
		/// Value in minutes.
		/// </summary>
		public int ValidityPeriod
		{
			get
			{
				double period=0;
		
				// Integer style accepts only an optionally signed whole number with surrounding
				// whitespace, so empty or non-numeric text yields 0.
				if (this.txtPeriod.Text.Trim().Length > 0 && double.TryParse(this.txtPeriod.Text.Trim(),System.Globalization.NumberStyles.Integer, null, out period ))
				{
					// Minutes falls through unchanged; "2" with Days gives 2*24*60 = 2880.
					switch(this.comboBox1.SelectedItem.ToString())
					{
						case "Days" :
							period = period * 24* 60;
							break;
						case "Hours" :
							period = period * 60;
							break;
					}
				}
				return (int) period;
			}
			set
			{
				int period = value;

				// Below one day only Hours or Minutes can be chosen: 120 shows "2" Hours, 90 shows
				// "90" Minutes.
				if (period < 60 * 24)
				{
					if (period % 60 == 0)
					{
						this.txtPeriod.Text = (period / 60).ToString();	
						this.comboBox1.SelectedIndex = comboBox1.Items.IndexOf( "Hours");
					}
					else
					{
						this.txtPeriod.Text = period.ToString();	
						this.comboBox1.SelectedIndex = comboBox1.Items.IndexOf( "Minutes");
					}
				}
				else
				{
					// 1440 shows "1" Days, and 1500 is not a whole day but is a whole hour, so it
					// shows "25" Hours.
					if (period % (60*24) == 0)
					{
						this.txtPeriod.Text = (period/(60*24)).ToString();	
						this.comboBox1.SelectedIndex = comboBox1.Items.IndexOf( "Days");
					}
					else if (period % 60 == 0)
					{
						this.txtPeriod.Text = (period / 60).ToString();	
						this.comboBox1.SelectedIndex = comboBox1.Items.IndexOf( "Hours");
					}
					else
					{
						this.txtPeriod.Text = period.ToString();	
						this.comboBox1.SelectedIndex = comboBox1.Items.IndexOf( "Minutes");
					}
				}
				
			}
		}
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtrlValidityPeriod()
		{
			// This call is required by the Windows.Forms Designer.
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtPeriod = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Valid For :";
			// 
			// txtPeriod
			// 
			this.txtPeriod.Location = new System.Drawing.Point(62, 3);
			this.txtPeriod.MaxLength = 3;
			this.txtPeriod.Name = "txtPeriod";
			this.txtPeriod.Size = new System.Drawing.Size(46, 20);
			this.txtPeriod.TabIndex = 1;
			this.txtPeriod.Text = "";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
														   "Minutes",
														   "Hours",
														   "Days"});
			this.comboBox1.Location = new System.Drawing.Point(113, 3);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(88, 21);
			this.comboBox1.TabIndex = 2;
			// 
			// CtrlValidityPeriod
			// 
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.txtPeriod);
			this.Controls.Add(this.label1);
			this.Name = "CtrlValidityPeriod";
			this.Size = new System.Drawing.Size(204, 28);
			this.Load += new System.EventHandler(this.CtrlValidityPeriod_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void CtrlValidityPeriod_Load(object sender, System.EventArgs e)
		{
		
		}

		public void ValidateData()
		{
			double period=0;

			// Empty input is written back as "0", which then passes as the zero case below.
			if (this.txtPeriod.Text.Trim().Length == 0) 
				txtPeriod.Text = "0";

			string period_units = this.comboBox1.SelectedItem.ToString();

			if (!double.TryParse(this.txtPeriod.Text.Trim(),System.Globalization.NumberStyles.Integer, null, out period ))
				throw new InvalidValidityPeriodException();
			
			// Zero skips the range check.
			if (period == 0)
				return;  // for zero no need to check for valid range

			// Ranges apply to the entered number in its own unit, not to the minute total; a unit
			// outside these three cases is not checked.
			switch(period_units)
			{
				case "Minutes":
					if (period < 5 || period > 720)
						throw new InvalidValidityPeriodException();
					break;
				case "Days":
					if (period < 1 || period > 3)
						throw new InvalidValidityPeriodException();
					break;
				case "Hours":
					if (period < 1 || period > 24)
						throw new InvalidValidityPeriodException();
					break;
			}
		}
	}

	/// <summary>
	/// Invalid Validity Period was set
	/// </summary>
	public class InvalidValidityPeriodException : ApplicationException
	{
		/// <summary>
		/// The message lists the same per-unit ranges that ValidateData enforces.
		/// </summary>
		public InvalidValidityPeriodException() : base("Invalid Validity Period value\nValid Values for Minutes is between 5 and 720.\nValid values for Hours is between 1 and 24.\nValid values for Days is between 1 and 3.")
		{

		}
	}

}
