 /*
  * Helpers for building SQL text: quote escaping and length limiting.
  */
 using System;
using System.Data.SqlClient;
namespace raltaVik.DBLibrary
{
    public class DBHelper
    {
        public DBHelper()
        {
        }

        public static string DbNormalize(string str)
        {
            // Doubling each single quote lets the text sit inside a quoted SQL literal, so "it's"
            // becomes "it''s".
            return str.Replace("'", "''");
        }

       public static string Truncate(string str, int len)
       {
           if ( str.Length > len )
           {
               // For "abcdef" and 3 this returns "abc"; shorter strings come back unchanged.
               return str.Substring(0,len);
           }
           else
           {
               return str;
           }
       }
	}
}
