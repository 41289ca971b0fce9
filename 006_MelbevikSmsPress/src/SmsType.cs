using System;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The encoding type of a message: stored by ID (t_message_mt.sms_type_id), sent by name.
	/// </summary>
	public class SmsType
	{
		// The id of a type is its index here plus one.
		private static readonly string[] Names = { "Text.GSM0338" };

		public SmsType(int id)
		{
			if (id < 1 || id > Names.Length)
				throw new SmsTypeInvalidException();
			this.id = id;
		}

		public SmsType(string text)
		{
			id = Array.IndexOf(Names, text) + 1;
			if (id == 0)
				throw new SmsTypeInvalidException();
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		public string Text
		{
			get
			{
				return Names[id - 1];
			}
		}

		private int id;
	}
}
