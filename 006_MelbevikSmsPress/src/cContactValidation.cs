/*
 * Holds a fixed set of punctuation, symbols, accented letters, space and line breaks, and uses it
 * to pull out the text between those characters. The constructor builds the set once, and
 * MakeReplacement reads it as a regex character class.
 */
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;

namespace Melbevik.SmsPress
{
	public class cContactValidation
	{
		private string sNonValidChar;
		public cContactValidation()
		{
			Initialize_Non_ValidChar();
		}
		
		private void Initialize_Non_ValidChar()
		{
			StringBuilder sb=new StringBuilder();
            sb.Append("@£$");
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
			sb.Append('"');
			sb.Append("#");
			sb.Append("¤");
            sb.Append("%&'()*+,-./:;<=>?\\[\\]*{}");
            sb.Append("¡");
			sb.Append("Ä");
			sb.Append("Ö");
			sb.Append("Ñ");
			sb.Append("Ü");
			sb.Append("§");
			sb.Append("¿");
			sb.Append("ä");
			sb.Append("ö");
			sb.Append("ñ");
			sb.Append("ü");
			sb.Append("à");
			
			sNonValidChar=sb.ToString();
		}
		
		public string ValidateField(string txtField)
		{
			string strInvalidChar="";
			return strInvalidChar;
		}

		/// <summary>
		/// Collects each run of characters outside the set, each followed by one space; "Hi, Bob!"
		/// gives "Hi Bob ", since space, comma and '!' are in the set. Empty input gives an empty
		/// string.
		/// </summary>
		public string MakeReplacement(string txtField)
		{
			string strERROR="";
			var matches = Regex.Matches(txtField, "[^" + sNonValidChar + "]+");
			foreach (Match match in matches) 
			{
				strERROR=strERROR+match.Value+ " ";
			}
			return strERROR;	
		}
	}

}
