using System.IO;
using System.Net;
using System.Text;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// For the diagnostics: the UserSmsMTCreditsGet request of the stored user (xmlstring), sent
	/// straight to its endpoint so that the raw reply can be logged, and plain GETs.
	/// </summary>
	public class CreditRequest : Melbevik.SmsPress.Rpc.RpcUserSmsMTCreditsGet
	{
		public StringBuilder xmlstring = new StringBuilder();

		public CreditRequest() : this(false)
		{
		}

		/// <param name="useProxy">Send through the proxy of the preferences.</param>
		public CreditRequest(bool useProxy) : base(null, null)
		{
			this.useProxy = useProxy;
			SetInputParameters(App.Instance.User.UserName, App.Instance.User.Password);
			MemoryStream stream = new MemoryStream();
			WriteRequest(stream);
			xmlstring.Append(Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF'));
		}

		/// <summary>
		/// Posts the request and returns the reply as it came.
		/// </summary>
		public new string Invoke()
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Endpoint);
			if (useProxy)
				SetWebProxy(request);
			request.Method = "POST";
			request.ContentType = "text/xml";
			byte[] body = Encoding.UTF8.GetBytes(xmlstring.ToString());
			using (Stream requestStream = request.GetRequestStream())
			{
				requestStream.Write(body, 0, body.Length);
			}
			return ReadResponse(request);
		}

		public string InvokeWebRequest(string url)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			if (useProxy)
				SetWebProxy(request);
			return ReadResponse(request);
		}

		private static string ReadResponse(WebRequest request)
		{
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		private bool useProxy;
	}
}
