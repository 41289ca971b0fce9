/*
 * Checks whether the internet can be reached and, on modem setups, offers to dial.
 * DetermineConnectedState skips its poll when InternetCS reports no connection or App.inexit is
 * set. Otherwise it sends an HTTP GET to a URL read from the registry and counts only status 200
 * as connected, storing the answer in a static flag shared by all instances. Open reads the
 * connection type from wininet and polls. If it is offline on a modem, it shows ConnectDialog and
 * may autodial, then throws if still offline unless the user cancelled or chose to stay offline.
 * Close offers to hang up only a line this instance dialled.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Net;

using Melbevik.SmsPress.Rpc;
using Melbevik.SmsPress.Forms;

namespace Melbevik.SmsPress
{
	public class InternetConnection
	{
		/// <summary>
		/// Bits of the flags returned by InternetGetConnectedState.
		/// </summary>
		private const uint INTERNET_CONNECTION_MODEM = 0x01;
		private const uint INTERNET_CONNECTION_LAN = 0x02;
		private const uint INTERNET_CONNECTION_PROXY = 0x04;
		private const uint INTERNET_CONNECTION_MODEM_BUSY = 0x08;

		/// <summary>
		/// Flags for InternetAutodial; Autodial passes only FORCE_ONLINE.
		/// </summary>
		private const int INTERNET_AUTODIAL_FORCE_ONLINE = 0x01;
		private const int INTERNET_AUTODIAL_FORCE_UNATTENDED = 0x02;
		private const int INTERNET_AUTODIAL_FAILIFSECURITYCHECK = 0x04;

		private const string RegistrySubKey = "InternetConnection";

		private IInternetConnectionClient client;
		private ConnectionMethodType connectionMethod;
		private bool dialUpConnectionEstablished = false;
		/// <summary>
		/// Static, so the last poll result and the stay-offline choice hold across instances; the
		/// constructor resets isConnected, but stayOffline, once set, stays set for the life of the
		/// process.
		/// </summary>
		private static bool isConnected = false;
		private static bool stayOffline = false;
		private static string pollResourceLocation;

		public enum ConnectionMethodType
		{
			Unknown,
			Modem,
			Lan,
			Proxy
		}

		#region Native Method Import

		[DllImport("wininet.dll")]
		private static extern bool InternetGetConnectedState(out uint flags, int reserved);

		[DllImport( "wininet.dll" )]
		private static extern int InternetAttemptConnect( uint reserved );

		[DllImport( "wininet.dll" )]
		private static extern bool InternetAutodial(int flags, IntPtr hwndParent);

		[DllImport( "wininet.dll" )]
		private static extern bool InternetAutodialHangup(int reserved);

		#endregion

		public InternetConnection(IInternetConnectionClient client)
		{
			this.client = client;
			connectionMethod = ConnectionMethodType.Unknown;
			isConnected = false;
		}

		private ConnectionMethodType ConnectionMethod
		{
			get { return connectionMethod; }
		}
		
		private static string PollResourceLocation
		{
			get
			{
				// Read from the registry once and cached; a null result is read again on the next
				// call.
				if(pollResourceLocation == null)
				{
					pollResourceLocation = RegistryManager.Instance.GetStringValue("PollResourceLocation", null, RegistrySubKey);					
				}
				return pollResourceLocation;
			}
		}

		private IntPtr ClientOwnerHandle
		{
			get
			{
				// Stays IntPtr.Zero when there is no client or no owner window.
				IntPtr handle = IntPtr.Zero;
				if(client != null)
				{
					IWin32Window owner = client.IInternetConnectionClient_Owner;
					if(owner != null)
					{
						handle = owner.Handle;
					}
				}
				return handle;
			}
		}

		private void DetermineConnectionMethod()
		{	
			uint flags;
			InternetGetConnectedState(out flags,0);
			// Modem is tested first, so a modem bit wins over LAN, and LAN wins over proxy.
			if((flags & INTERNET_CONNECTION_MODEM) != 0)
			{
				connectionMethod = ConnectionMethodType.Modem;
			}
			else if((flags & INTERNET_CONNECTION_LAN) != 0)
			{
				connectionMethod = ConnectionMethodType.Lan;
			}
			else if((flags & INTERNET_CONNECTION_PROXY) != 0)
			{
				connectionMethod = ConnectionMethodType.Proxy;
			}
			else
			{
				connectionMethod = ConnectionMethodType.Unknown;
			}
		}

		public static bool DetermineConnectedState()
		{            
			// If InternetCS check fails, no point trying HTTP poll.
			if(InternetCS.IsConnectedToInternet() && !App.inexit)
			{
				Random rand=new Random();
				// The random query string makes each poll URL different.
				HttpWebRequest request =(HttpWebRequest) WebRequest.Create(PollResourceLocation + "?" + rand.Next().ToString());
				Rpc.Rpc.SetWebProxy(request);
            
				request.Method = "GET";
				// A 16-second timeout; a timeout or any other exception counts as not connected.
				request.Timeout=16*1000;

				// App.flagexit is false only while the request is in flight.
				App.flagexit=false;
				try{
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                HttpStatusCode statusCode = response.StatusCode;
                response.Close();
                if(statusCode == HttpStatusCode.OK)
                {
                    isConnected = true;
                }
                else
                {
                    isConnected = false;
                }
				}catch(Exception){App.flagexit=true; isConnected=false;}
				App.flagexit=true;
            }
            else
            {
                isConnected = false;
            }
            
			return isConnected;
		}

		public void Open()
		{			
			bool cancel = false;
			bool throwException = true;
			DetermineConnectionMethod();
			
			
			DetermineConnectedState();
			
			if(!isConnected)
			{
				// Cancel ends this attempt without an exception. No sets stayOffline, so later
				// calls skip both the dialog and dialling, and throw if offline. Any other result
				// goes on to dial.
				if(!stayOffline && ConnectionMethod == ConnectionMethodType.Modem)
				{
					ConnectDialog connectDialog = new ConnectDialog();					
					DialogResult result = connectDialog.ShowDialog();
					if(result == DialogResult.Cancel)
					{
						cancel = true;
						throwException = false;
					}
					else if(result == DialogResult.No)
					{
						stayOffline = true;
						throwException = false;
					}
					connectDialog.Dispose();
          }
			
				// After a successful dial the state is polled again; if that poll fails, the
				// general failure exception below is thrown rather than the dial-up one.
				if(ConnectionMethod == ConnectionMethodType.Modem && !stayOffline && !cancel)
				{
					if(Autodial(ClientOwnerHandle))
					{
						DetermineConnectedState();
						// If still not connected, must be HTTP poll problem.
					}
					else
					{
						throw new InternetConnectionDialUpFailedException();
					}
				}
			}

			// On a non-modem connection throwException stays true, so being offline always throws
			// here.
			if(!isConnected && throwException)
			{
				throw new InternetConnectionFailedException();
			}
		}

		public void Close()
		{        
			if(dialUpConnectionEstablished) 
			{                
				DetermineConnectedState();
				if(isConnected)
				{					
					DialogResult result = App.Instance.UserYesNo(client.IInternetConnectionClient_Owner,"Do you want to disconnect from the Internet now?");
					if(result == DialogResult.Yes)
					{
						AutodialHangup();
					}
				}
			}
		}

		private bool Autodial(IntPtr parentHandle)
		{
			int flags = INTERNET_AUTODIAL_FORCE_ONLINE; // 0x01
			bool returnValue = InternetAutodial(flags, parentHandle);
			dialUpConnectionEstablished = returnValue;
			return returnValue;
		}

		public bool AutodialHangup()
		{
			int reserved = 0; // Must be 0
			return InternetAutodialHangup(reserved);
		}

		public static void CheckHttpsConnection()
		{          
			HttpsConnection httpsConnection = new HttpsConnection();
			Thread tCheckHttpsConnection = new Thread(new ThreadStart(httpsConnection.CheckConnection));
			// As a background thread it does not keep the process alive after the foreground
			// threads end.
			tCheckHttpsConnection.IsBackground=true;
			tCheckHttpsConnection.Start();                     
		}

    
	}
}
