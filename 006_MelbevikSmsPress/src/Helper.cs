/*
 * Static utilities: culture-independent date text, the executable's version, copying a row array
 * into a new table, lenient integer conversion and a Luhn checksum test for card numbers.
 */
using System;
using System.Collections;
using System.Data; 
using System.Diagnostics;
using System.Web; 
using System.Windows.Forms  ; 
using Melbevik.SmsPress.Forms;
using Melbevik.SmsPress.Rpc;
using System.Globalization;


namespace Melbevik.SmsPress
{
	public class Helper
	{

		public Helper()
		{
		 

		}

		public static string DateToString(DateTime dt)
		{
			// The empty name gives the invariant culture, so the output is the same on every
			// machine.
			CultureInfo ci= new CultureInfo("");

			return dt.ToString("yyyy-MM-dd HH:mm:ss", ci);

		}



		public static string GetExeVersionString()
		{
			FileVersionInfo ver= FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
			string verstr=ver.FileMajorPart.ToString() + "." + ver.FileMinorPart.ToString() + "." + ver.FileBuildPart.ToString();
			return verstr;

		}


		public static DataTable ConvertDRCToDT(DataRow[] drc){
			DataTable dt=null;
			if(drc.Length>0){
				// Clone copies only the schema, and rows are then added by value. An empty array
				// gives null, not an empty table.
				dt=drc[0].Table.Clone();
				foreach(DataRow dr in drc){	
					dt.Rows.Add(dr.ItemArray);
				}
				return dt;
			}
			return null;
		}

		public static string GetAppFileVersion(){
			FileVersionInfo inf = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
			return inf.FileVersion.ToString();

		}

		public static void TraceMe(string Msg){
		}

		/// <summary>
		/// Any exception, including one from null or non-numeric input, yields 0.
		/// </summary>
		public static int ConvertToInt(object val){
			try{
				if(val is bool){

					if(val.ToString().ToLower().Trim()=="true"){
						return 1;
					}else{
						return 0;
					}
				}else{
					return int.Parse(val.ToString());
				}
			}catch{
				return 0;
			}
		}

		/// <summary>
		/// Luhn check: every second digit from the right is doubled and the digits of the result
		/// are summed, so an 8 counts as 7. For "79927398713" the total is 70, so it passes. A
		/// non-digit returns false; an empty string sums to 0 and returns true.
		/// </summary>
		public static bool ValidateCardNumber(string cardNumber)
		{
			try {
				ArrayList al = new ArrayList();

				int end = cardNumber.Length;

				// Separate out alternate numbers
				for(int i = end - 2; i >= 0; i -= 2)
				{
					al.Add(int.Parse(cardNumber[i].ToString()) * 2);
				}

				int sum = 0;

				for(int i = 0; i <= al.Count - 1; i++)
				{
					int temp = 0;

					if((int) al[i] > 9)
					{		
						int tempLength = (((int) al[i]).ToString()).Length;
						for(int j = 0; j < tempLength; j++)
						{
							temp += int.Parse((((int)al[i]).ToString())[j].ToString());
						}
					}
					else
					{
						temp = (int) al[i];
					}
					sum += temp;
				}

				int sum2 = 0;

				// sum odd digits;
				for(int i = end -1; i >= 0; i -= 2)
				{
					sum2 += int.Parse(cardNumber[i].ToString());					
				}

				if(((sum2 + sum) % 10) == 0 ){
					return true;
				}else{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
