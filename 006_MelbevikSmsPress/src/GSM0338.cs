using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Checks text against the GSM 03.38 character set.
	/// </summary>
	public class GSM0338
	{
		public static GSM0338  Instance = new GSM0338();
		private string gsm0338;

		private GSM0338()
		{
			InitializeGSM0338Characters();
		}

		private void  InitializeGSM0338Characters()
		{    
			StringBuilder sb = new StringBuilder();
	    
			sb.Append( "@£$");
			sb.Append("¥");
			sb.Append("è");
			sb.Append("é");
			sb.Append("ù");
			sb.Append("ì");
			sb.Append("ò");
			sb.Append("Ç");
			sb.Append("\n");
			sb.Append("Ø");
			sb.Append("ø");
			sb.Append("\r");
			sb.Append("Å");
			sb.Append("å");
			sb.Append("Æ");
			sb.Append("æ");
			sb.Append("ß");
			sb.Append("É");
			sb.Append(" !");
			sb.Append("\"");
			sb.Append("#");
			sb.Append("¤");
			sb.Append("%&'()*+,-./0123456789:;<=>?");
			sb.Append("_");
			sb.Append("¡");
			sb.Append("ABCDEFGHIJKLMNOPQRSTUVWXYZ");
			sb.Append("Ä");
			sb.Append("Ö");
			sb.Append("Ñ");
			sb.Append("Ü");
			sb.Append("§");
			sb.Append("¿");
			sb.Append("abcdefghijklmnopqrstuvwxyz");
			sb.Append("ä");
			sb.Append("ö");
			sb.Append("ñ");
			sb.Append("ü");
			sb.Append("à");
	    
			gsm0338 = sb.ToString();
		}


		public string GSM0338Characters
		{
			get
			{
				return gsm0338;
			}
		}


		#region Public Methods

		/// <summary>
		/// Performs a regular expression match to return true if the supplied text
		/// consists of only characters specified by the GSM 03.38 standard.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public bool IsValid(string text)
		{

			string regexPattern = "^[" + gsm0338 + "]+$";
			Match match = Regex.Match(text, regexPattern);
			bool m = match.Success;
			return m;
		}

		/// <summary>
		/// Remove any characters that are not valid GSM-0338
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public string RemoveInvalidCharacters(string text)
		{
			string regexPattern = "[^" + gsm0338 + "]+";
			return Regex.Replace(text, regexPattern, "");
		}


		public string[] GetInvalidCharacters(string text)
		{

			string regexPattern = "[^" + gsm0338 + "]+";
			ArrayList chars=new ArrayList();
			MatchCollection matches  = Regex.Matches(text, regexPattern);

			foreach(Match m in matches){
				chars.Add(m.Value);
			}
			return((string[])chars.ToArray(System.Type.GetType("System.String")));
		}
		#endregion


	}
}
