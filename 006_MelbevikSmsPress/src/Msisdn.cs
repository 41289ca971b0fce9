using System;
using System.Data;
using System.Text.RegularExpressions;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// A mobile number, and the per-country number rules of t_country: a local number of a
	/// country matches its localcheckexpr, the international form matches icheckexpr, and a
	/// local number becomes international by replacing replaceexpr with the country code (or,
	/// when replaceexpr is empty, by putting the country code in front).
	/// </summary>
	public class Msisdn
	{
		/// <summary>
		/// The rows of t_country; loaded by Populate_dtCountry.
		/// </summary>
		public static DataTable dtCountry;

		/// <summary>
		/// A number as the user or a file gives it: 1 to 16 characters (the number box's MaxLength),
		/// digits with an optional leading +.
		/// </summary>
		public Msisdn(string text)
		{
			if (text.Length == 0 || text.Length > 16)
				throw new MsisdnLengthException();
			if (!Regex.IsMatch(text, @"^\+?[0-9]+$"))
				throw new MsisdnFormatException();
			this.text = text;
		}

		/// <summary>
		/// A number kept before (the database, a received message), set as it stands through Text.
		/// </summary>
		internal Msisdn()
		{
		}

		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		public static void Populate_dtCountry()
		{
			dtCountry = DatabaseManager.Instance.ExecTable("select * from t_country");
		}

		public static bool ValidateLocal(string number, string countryCode)
		{
			DataRow country = GetCountry(countryCode);
			return country != null && Regex.IsMatch(number, country["localcheckexpr"].ToString().Trim());
		}

		internal static bool ValidateInternational(string number, string countryCode)
		{
			DataRow country = GetCountry(countryCode);
			return country != null && Regex.IsMatch(number, country["icheckexpr"].ToString().Trim());
		}

		/// <summary>
		/// Converts a number that passed ValidateLocal, e.g. UK (44, replaceexpr ^0) 07700900123
		/// to 447700900123, USA (1, no replaceexpr) 2025550123 to 12025550123.
		/// </summary>
		public static string GetInternationalFormat(string number, string countryCode)
		{
			string replaceExpr = GetCountry(countryCode)["replaceexpr"].ToString().Trim();
			if (replaceExpr == "")
				return countryCode + number;
			return Regex.Replace(number, replaceExpr, countryCode);
		}

		/// <summary>
		/// Whether a contact other than excludeContactId has this number.
		/// </summary>
		public static bool IsExist(string msisdn, int excludeContactId)
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand(
				"select count(*) from t_contact where deleted=0 and msisdn=@msisdn and id<>@id", connection);
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@msisdn", msisdn));
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", excludeContactId));
			object count = command.ExecuteScalar();
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);
			return Convert.ToInt32(count) > 0;
		}

		private static DataRow GetCountry(string countryCode)
		{
			if (dtCountry == null)
				Populate_dtCountry();
			foreach (DataRow row in dtCountry.Rows)
			{
				if (row["country_code"].ToString().Trim() == countryCode.Trim())
					return row;
			}
			return null;
		}

		private string text;
	}

	#region Exception Classes
	public class MsisdnLengthException : ApplicationException
	{
		public MsisdnLengthException() : base(Msg)
		{
		}
		private static readonly string Msg = "The mobile number is too short or too long.\n\nPlease check the number and try again.";
	}

	public class MsisdnFormatException : ApplicationException
	{
		public MsisdnFormatException() : base(Msg)
		{
		}
		private static readonly string Msg = "The mobile number is not in a valid format.\n\nPlease check the number and try again.";
	}

	public class MsisdnBlockedException : ApplicationException
	{
		public MsisdnBlockedException() : base(Msg)
		{
		}
		private static readonly string Msg = "Messages to this mobile number are blocked.";
	}

	public class SmsTypeInvalidException : ApplicationException
	{
		public SmsTypeInvalidException() : base(Msg)
		{
		}
		private static readonly string Msg = "The message type is not valid.";
	}

	public class SmsClassInvalidException : ApplicationException
	{
		public SmsClassInvalidException() : base(Msg)
		{
		}
		private static readonly string Msg = "The message class is not valid.";
	}

	public class OriginatorInvalidException : ApplicationException
	{
		public OriginatorInvalidException() : base(Msg)
		{
		}
		private static readonly string Msg = "The Sender name is not valid.";
	}
	#endregion
}
