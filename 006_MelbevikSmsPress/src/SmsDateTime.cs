using System;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// A message time that may be unset (not sent yet, not received, no scheduled delivery).
	/// Setting DateTime sets it; DateTimeSet = false clears it.
	/// </summary>
	public class SmsDateTime
	{
		public SmsDateTime()
		{
		}

		public SmsDateTime(DateTime dt)
		{
			DateTime = dt;
		}

		public DateTime DateTime
		{
			get
			{
				return dateTime;
			}
			set
			{
				dateTime = value;
				dateTimeSet = true;
			}
		}

		public bool DateTimeSet
		{
			get
			{
				return dateTimeSet;
			}
			set
			{
				dateTimeSet = value;
			}
		}

		/// <summary>
		/// The time as shown in the lists, or the unset text.
		/// </summary>
		public override string ToString()
		{
			if (dateTimeSet)
				return dateTime.ToString();
			return UnsetText;
		}

		protected virtual string UnsetText
		{
			get
			{
				return "";
			}
		}

		private DateTime dateTime;
		private bool dateTimeSet = false;
	}

	/// <summary>
	/// The scheduled delivery time of a message; unset means it is delivered at once.
	/// </summary>
	public class DeliverAfterSmsDateTime : SmsDateTime
	{
		public DeliverAfterSmsDateTime()
		{
		}

		public DeliverAfterSmsDateTime(DateTime dt) : base(dt)
		{
		}

		protected override string UnsetText
		{
			get
			{
				return "Immediately";
			}
		}
	}
}
