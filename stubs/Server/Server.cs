// Stand-in for the vendor's SMS server: an HTTP server on 127.0.0.1 that answers the calls of e-txt:
//   GET  .../PollResource.htm                      200 (the connection probe)
//   POST .../<Name>.aspx                           the Rpc calls (RpcService)
//   POST .../services/ServiceEndPoint.aspx         NetworkUtil's calls (ServiceEndPoint)
//   POST .../services/moservice.asmx               SOAP for wks20.MOService (MOService)
//   GET  <manifest path>, <manifest folder>/<file> the upgrade manifest and the files it lists
//   POST /inject?user=<name>&from=<msisdn>[&to=<number>]   body = text: an inbound SMS, for tries and tests
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace SmsServer
{
	public class Server
	{
		public readonly Store Store = new Store();
		public readonly string Prefix;
		private readonly HttpListener listener = new HttpListener();
		private readonly string manifestPath, upgradeFolder;

		public Server(int port, string manifestPath, string upgradeFolder)
		{
			Prefix = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Prefix);
			this.manifestPath = manifestPath;
			this.upgradeFolder = upgradeFolder;
		}

		public void Start()
		{
			listener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		/// <summary>Answers one request at a time, so the state needs no locks.</summary>
		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception ex)
				{
					Reply(context, 500, "text/plain", ex.ToString());
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			if (name.Equals("PollResource.htm", StringComparison.OrdinalIgnoreCase))
			{
				Reply(context, 200, "text/html", "<html><body>e-txt</body></html>");
			}
			else if (name.Equals("ServiceEndPoint.aspx", StringComparison.OrdinalIgnoreCase))
			{
				Reply(context, 200, "text/xml; charset=utf-8", ServiceEndPoint.Answer(Store, body));
			}
			else if (name.Equals("moservice.asmx", StringComparison.OrdinalIgnoreCase))
			{
				int status;
				string reply = MOService.Answer(Store, body, out status);
				Reply(context, status, "text/xml; charset=utf-8", reply);
			}
			else if (name.EndsWith(".aspx") && Array.IndexOf(RpcService.Names, name.Substring(0, name.Length - 5)) >= 0)
			{
				Reply(context, 200, "text/xml; charset=utf-8", RpcService.Answer(Store, name.Substring(0, name.Length - 5), body));
			}
			else if (path == "/inject" && request.HttpMethod == "POST")
			{
				try
				{
					Reply(context, 200, "text/plain", Store.Receive(request.QueryString["user"], request.QueryString["from"],
						request.QueryString["to"] ?? "", body).ToString());
				}
				catch (Refusal ex)
				{
					Reply(context, 404, "text/plain", ex.Message);
				}
			}
			else if (path == manifestPath)
			{
				Reply(context, 200, "text/xml", Manifest());
			}
			else if (path.StartsWith(manifestPath.Substring(0, manifestPath.LastIndexOf('/') + 1))
				&& File.Exists(Path.Combine(upgradeFolder, Path.GetFileName(Uri.UnescapeDataString(name)))))
			{
				Reply(context, 200, "application/octet-stream", File.ReadAllBytes(Path.Combine(upgradeFolder, Path.GetFileName(Uri.UnescapeDataString(name)))));
			}
			else
			{
				Reply(context, 404, "text/plain", "Not found: " + path);
			}
		}

		/// <summary>One file element per file of the upgrade folder, with its file version (0.0.0.0 when it has none).</summary>
		private string Manifest()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
			XmlElement manifest = (XmlElement)doc.AppendChild(doc.CreateElement("manifest"));
			if (Directory.Exists(upgradeFolder))
			{
				foreach (string file in Directory.GetFiles(upgradeFolder))
				{
					XmlElement element = (XmlElement)manifest.AppendChild(doc.CreateElement("file"));
					element.SetAttribute("name", Path.GetFileName(file));
					string version = FileVersionInfo.GetVersionInfo(file).FileVersion;
					element.SetAttribute("version", string.IsNullOrEmpty(version) ? "0.0.0.0" : version);
					element.SetAttribute("url", Uri.EscapeDataString(Path.GetFileName(file)));
				}
			}
			return doc.OuterXml;
		}

		private static void Reply(HttpListenerContext context, int status, string type, string body)
		{
			Reply(context, status, type, Encoding.UTF8.GetBytes(body));
		}

		private static void Reply(HttpListenerContext context, int status, string type, byte[] body)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
