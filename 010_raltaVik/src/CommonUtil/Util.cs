/*
 * Static helpers for Unix-epoch milliseconds, case-insensitive substring search and extraction,
 * and sending mail through System.Web.Mail.
 */
namespace raltaVik.CommonUtil
{
    using System;
    using System.Web.Mail;

    public class Util
    {
        public Util()
        {
        }

        public static long getTimeInMilliseconds(DateTime dttime)
        {
            long miliTime = 0L;
            try
            {
                // Milliseconds since midnight at the start of 1970; a UTC time one second after
                // that gives 1000.
                miliTime = (long) ((dttime.ToUniversalTime() - new DateTime(1970,1,1,0,0,0)).TotalMilliseconds);
            }
            catch( Exception )
            {
                // If the conversion throws, the current time is returned instead.
                miliTime = (long) ((DateTime.Now.ToUniversalTime() - new DateTime(1970,1,1,0,0,0)).TotalMilliseconds);
            }
            return miliTime;
        }

		public static String getValueBetween(int isPos,String stringToParse,String Startstring,String Endstring)
		{
			String returnValue = "";
            // Matching is done on lower-cased copies, but the substring is cut from the original
            // string so its case is kept.
            String privateString = stringToParse.ToLower();
			
            int intMatchPositionStart = privateString.IndexOf(Startstring.ToLower(), isPos);
            if (intMatchPositionStart < 0)
                throw new ArgumentOutOfRangeException("Startstring");
			int ilStLen = Startstring.Length;
            // If the end marker is missing, IndexOf gives -1, the length goes negative, and
            // Substring throws ArgumentOutOfRangeException.
            int intMatchPositionEnd = privateString.IndexOf(Endstring.ToLower(), intMatchPositionStart + ilStLen);
			int ilValueLen = intMatchPositionEnd - intMatchPositionStart - ilStLen;

			try
			{
				// For "<B>Hi </b>" with "<b>" and "</B>" from 0, the start is 0, the end is 6, the
				// length is 6-0-3=3, and the result is "Hi".
				returnValue = stringToParse.Substring(intMatchPositionStart + ilStLen, ilValueLen).Trim();
				return returnValue;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        public static bool isStringPresent(String searchinstring,String strToSearch)
		{
			bool blnPresent = true;

			// An empty strToSearch is found at index 0, so the method returns true.
			if(searchinstring.ToLower().IndexOf(strToSearch.ToLower())<0)
				blnPresent=false;

			return blnPresent;
		}

        public static void SendMail(String from, String to,String subject,String body, bool HTMLFormat, String mailserver)
        {
            MailMessage msg =new MailMessage();
            try
            {
                msg.From = from;
                msg.To= to;
                msg.Subject =subject;
                msg.Body =body;
                if(HTMLFormat)
                    msg.BodyFormat = MailFormat.Html;
                else
                    msg.BodyFormat = MailFormat.Text;		    
                // SmtpServer is static, so this sets the server for every later send in the
                // process.
                SmtpMail.SmtpServer =mailserver;
                SmtpMail.Send (msg);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
    }
}
