using System;
using System.Net;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;

using Melbevik.SmsPress.Rpc;

namespace Melbevik.SmsPress
{
	public class HttpsConnection
	{
		public bool success							= true;

		public HttpsConnection()
		{
		}

		public void CheckConnection()
		{
			// generate a random number appended to the request to ensure that we dont load a cached version
			System.Random rand			= new System.Random();
			string strPollRes			= ConfigurationSettings.AppSettings["PollResourceLocation"] + "?"+ rand.Next();
			// remove the http:// and replace it with https:// 
			strPollRes					= strPollRes.Replace("http://","https://");

			HttpWebRequest request		= (HttpWebRequest)HttpWebRequest.Create(strPollRes);  
			request.Method				= "GET";
			//set up the web proxy for the request
			Rpc.Rpc.SetWebProxy(request);

			SecureConnectionState state	= new SecureConnectionState(request,true);

			IAsyncResult asyncResult	= request.BeginGetResponse(new AsyncCallback(ProcessResult), state); 

			// this line implements the timeout, if there is a timeout, the callback fires and the request is closed
			ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle,
				new WaitOrTimerCallback(ScanTimeoutCallback), state, 30000, true);  
		}

		public void ProcessResult(IAsyncResult result) 
		{ 
			SecureConnectionState state	= (SecureConnectionState) result.AsyncState;
			HttpWebRequest request		= state.request;
			System.Net.HttpWebResponse response;
			System.Net.HttpStatusCode statusCode;
			try
			{	// get the response
				response				= (HttpWebResponse)request.EndGetResponse(result); 
			
			
				statusCode				= response.StatusCode; 
				response.Close();
				if(statusCode==System.Net.HttpStatusCode.OK)
				{	// success will be true if the connection was valid i.e we could retrieve our dummy file without error
					success				= true;
				}
			}
			catch(WebException webex)
			{
				if(webex.Response!=null)
					webex.Response.Close();
				if(webex.Status==WebExceptionStatus.SecureChannelFailure || webex.Status==WebExceptionStatus.TrustFailure)
				{	// success will be false and change settings to http
					success				= false;
				}
			}
			catch(Exception)
			{
			}

			if(!success)
			{
				ChangeConfigSettings();
			}
		}

		private void ChangeConfigSettings()
		{	
			try
			{
				string strInfo			= "e-txt has detected that it cannot communicate via a Secure Channel with the server. "
					+ "Hence it will communicate via standard web protocol.";
				
				strInfo					+= "Would you like to switch to the standard protocol?";
			
				if(App.Instance.UserYesNo(null,strInfo) == DialogResult.Yes)
				{	//switch to http if the user requests
					string strRootEndpoint	= ConfigurationSettings.AppSettings["Rpc\\RootEndpoint"];
					string strPollEndpoint	= ConfigurationSettings.AppSettings["Rpc\\MessageMtSend\\Endpoint"];
					// change address from https to http
					strRootEndpoint			= strRootEndpoint.Replace("https://","http://");
					strPollEndpoint			= strPollEndpoint.Replace("https://","http://");
					//write back new values
					RegistryManager.Instance.writeIntoFile("Rpc\\RootEndpoint",strRootEndpoint);
					RegistryManager.Instance.writeIntoFile("Rpc\\MessageMtSend\\Endpoint",strPollEndpoint);
				}
			}
			catch(System.Exception)
			{
			}
		}
		// Abort the request if the timer fires.
		private static void ScanTimeoutCallback(object state, bool timedOut)
		{
			if (timedOut)
			{
				SecureConnectionState secureState=(SecureConnectionState) state;
				if (secureState != null)
					((HttpWebRequest)secureState.request).Abort();
			}
		}
	}
}
