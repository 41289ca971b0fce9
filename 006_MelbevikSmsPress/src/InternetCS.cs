/*
 * Reports whether the machine has an Internet connection by calling the WinINet
 * InternetGetConnectedState function, and defines the exceptions for connection failures. The
 * first two exceptions take their text from App.InternetConnectionErrorMessage; the dial-up one
 * uses its own message.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Net;
using System.Web;
using Melbevik.SmsPress.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Pairs an HttpWebRequest with a flag recording whether it succeeded.
	/// </summary>
	public class SecureConnectionState
	{
		public HttpWebRequest request;
		public bool success;
		public SecureConnectionState( HttpWebRequest request, bool success )
		{
			this.request = request;
			this.success = success;
		}
	}
	
	public class InternetConnectionFailedException : System.ApplicationException
	{
		private static readonly string Msg = "An Internet connection could not be established.\r\nPlease check that your Internet connection is correctly set up and try again.";
		public InternetConnectionFailedException() : base( App.InternetConnectionErrorMessage )
		{}
	}
	
	public class InternetConnectionNotAvailableException : System.ApplicationException
	{
		private static readonly string Msg = "Unable to complete the process because internet connection is not available or slow. \n Please try again when internet connection is available";
		public InternetConnectionNotAvailableException() : base( App.InternetConnectionErrorMessage )
		{}
	}

	public class InternetConnectionDialUpFailedException : System.ApplicationException
	{
		private static readonly string Msg = "A dial-up Internet connection could not be established.\r\nThe operation was not completed.";
		/// <summary>
		/// Unlike the two exceptions above, this one passes its own Msg to the base constructor.
		/// </summary>
		public InternetConnectionDialUpFailedException() : base( Msg )
		{}
	}

	/// <summary>
	/// Checks to see if there is a connection to the 
	/// Internet and return True or False.
	/// </summary>
	public class InternetCS
	{
		//Creating the extern function...

		[DllImport("wininet.dll")]
		private extern static bool InternetGetConnectedState(out int Description,int ReservedValue);

		//Creating a function that uses the API function...

		public static bool IsConnectedToInternet()
		{
			// The connection-description flags are discarded; only the true/false result is
			// returned.
			int Desc;
			return InternetGetConnectedState(out Desc,0);
		}

		/// <summary>
		/// Overload for callers that also need the description flags the API writes into Desc.
		/// </summary>
		public static bool IsConnectedToInternet(out int Desc)
		{
			return InternetGetConnectedState(out Desc,0);
		}
	}
}
