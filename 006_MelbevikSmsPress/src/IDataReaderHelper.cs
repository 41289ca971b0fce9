/*
 * Declares an empty class with only a parameterless constructor, holding no state and doing no
 * work.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.Mail; 
using System.Runtime.Remoting;
using System.Security.Cryptography;
using Melbevik.SmsPress;		


namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DataReaderHelper.
	/// </summary>
	public class IDataReaderHelper
	{
		public IDataReaderHelper()
		{
	 
		
		}
		

	}
}
