namespace Melbevik.SmsPress
{
	/// <summary>
	/// The GSM message class byte (t_message_mt.sms_class and the 'class' attribute sent).
	/// </summary>
	public class SmsClass
	{
		public enum ClassType
		{
			/// <summary>Class 0: shown at once on the handset (flash).</summary>
			Display = 0,
			/// <summary>Class 1: stored by the handset.</summary>
			Mobile = 1
		}

		public SmsClass(byte value)
		{
			this.value = value;
		}

		public byte Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}

		private byte value;
	}
}
