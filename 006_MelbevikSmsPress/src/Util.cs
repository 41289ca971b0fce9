/*
 * Static helpers for checking directory names and email addresses, and for reading, appending to
 * and deleting text files.
 */
using System;
using System.IO;
using System.Text.RegularExpressions; //regular expression

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for Util.
	/// </summary>
	public class Util
	{
		public Util()
		{
		}

        public static bool IsValidDirectoryName(string strToCheck)
        {
            //directory must not have \\/:*?"<>|
            char[] badchar = new char[]{'\\','/',':','*','?','"','<', '>', '|'};
            int found = 0;
            // The name is valid only when it contains none of the characters listed above.
            found = strToCheck.IndexOfAny(badchar);
            return found == -1 ? true : false;
        }

        public static string FileRead(string invTemplatePath)
        {
            string invTemp = "";
            StreamReader sr = null;
            try
            {
                sr = File.OpenText(invTemplatePath);
                invTemp = sr.ReadToEnd();						
            }
            catch (Exception ex)
            {
                invTemp = "";
                // Any read failure is rethrown as a new Exception whose message is the original
                // exception's full text.
                throw new Exception(ex.ToString());
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
            // The whole file content is returned with leading and trailing whitespace removed.
            return invTemp.Trim();
        }

        public static void FileWrite(string invTemp, string LogFile)
        {
            StreamWriter sw = null;
            FileStream fs = null;
            try
            {
                // OpenOrCreate together with the seek to the end makes each call append to the
                // file, creating it if needed.
                fs = File.Open(LogFile, System.IO.FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                sw = new StreamWriter(fs);
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.Write(invTemp); 
            }
            catch(Exception ){}
            finally
            {
                if (sw != null)
                    sw.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        public static void FileDelete(string LogFile)
        {
            if (File.Exists(LogFile))
                File.Delete(LogFile);	
        }
		
		/// <summary>
		/// Used to verify records having email addresses
		/// </summary>
		/// <param name="email"></param>
		/// <param name="optional"></param>
		/// <returns></returns>
		public static bool IsValidEmail(string email, bool optional)
		{
			// An empty address passes only when optional is true; otherwise it falls through to
			// the pattern, which requires at least one word character before "@".
			if (email.Length == 0)
			{
				if (optional)
				{
					return true;
				}					
			}			
			Regex r = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
			return r.IsMatch(email);
		}

	}
}
