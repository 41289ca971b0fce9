using System;
using System.Collections;
using System.Text;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// String utilities.
	/// </summary>
	public class StringHelper
	{
		/// <summary>
		/// Joins the named property of each item with the separator.
		/// </summary>
		public static string GetSeparatedString(ArrayList list, string propertyName, string sep)
		{
			StringBuilder sb = new StringBuilder();
			foreach (object item in list)
			{
				if (sb.Length > 0)
					sb.Append(sep);
				sb.Append(item.GetType().GetProperty(propertyName).GetValue(item, null));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Joins the items with the separator.
		/// </summary>
		public static string GetSeparatedString(ArrayList list, string sep)
		{
			StringBuilder sb = new StringBuilder();
			foreach (object item in list)
			{
				if (sb.Length > 0)
					sb.Append(sep);
				sb.Append(item);
			}
			return sb.ToString();
		}

		public static bool IfExists(string s, string part, bool caseSensitive)
		{
			if (caseSensitive)
				return s.IndexOf(part) >= 0;
			return s.ToLower().IndexOf(part.ToLower()) >= 0;
		}

		/// <summary>
		/// Strips one double quote from the start and one from the end of a CSV field.
		/// </summary>
		public static string RemoveStartOrEndQuotes(string s)
		{
			if (s.StartsWith("\""))
				s = s.Substring(1);
			if (s.EndsWith("\""))
				s = s.Substring(0, s.Length - 1);
			return s;
		}
	}
}
