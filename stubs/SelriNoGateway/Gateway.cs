// Stand-in for the SelriNo SMS gateway (soapservice.php, SOAP 1.1 rpc/encoded, namespace urn:SelriNo) that
// 008_SelriNo calls. It answers SendSMS, GetBalance and GetLastSMS on http://127.0.0.1:<port>/soapservice.php for
// one account (username, password and credits from the command line): each SendSMS takes one credit and becomes
// the last message. It sends nothing on to a phone.
// Run: SelriNoGateway.exe [port=18081] [username=demo] [password=demo] [credits=10]
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs.SelriNoGateway
{
    public class Gateway
    {
        const string Envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
            "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
            "<SOAP-ENV:Body>{0}</SOAP-ENV:Body></SOAP-ENV:Envelope>";

        readonly HttpListener listener = new HttpListener();
        readonly string username, password;
        int credits;
        string lastSms = "";

        public Gateway(int port, string username, string password, int credits)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            this.username = username;
            this.password = password;
            this.credits = credits;
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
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
                string body;
                try
                {
                    XmlDocument request = new XmlDocument();
                    request.Load(context.Request.InputStream);
                    XmlElement call = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
                    body = string.Format("<ns:{0}Response xmlns:ns=\"urn:SelriNo\"><return xsi:type=\"xsd:string\">{1}</return></ns:{0}Response>",
                        call.LocalName, SecurityElement.Escape(Answer(call)));
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    body = "<SOAP-ENV:Fault><faultcode>SOAP-ENV:Client</faultcode><faultstring>" + SecurityElement.Escape(e.Message) + "</faultstring></SOAP-ENV:Fault>";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(string.Format(Envelope, body));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        string Answer(XmlElement call)
        {
            lock (this)
            {
                if (Value(call, "username") != username || Value(call, "password") != password)
                    return "ERROR: wrong username or password";
                switch (call.LocalName)
                {
                    case "SendSMS":
                        if (credits == 0)
                            return "ERROR: no credits left";
                        credits--;
                        lastSms = Value(call, "to") + "," + Value(call, "from") + "," + Value(call, "message");
                        Console.WriteLine("SendSMS " + lastSms);
                        return "OK";
                    case "GetBalance":
                        return credits.ToString();
                    case "GetLastSMS":
                        return lastSms;
                }
                throw new ArgumentException("Unknown method " + call.LocalName);
            }
        }

        static string Value(XmlElement call, string name)
        {
            XmlNode node = call.SelectSingleNode("*[local-name()='" + name + "']");
            if (node == null)
                throw new ArgumentException("Missing " + name);
            return node.InnerText;
        }

        static void Main(string[] args)
        {
            Gateway gateway = new Gateway(args.Length > 0 ? int.Parse(args[0]) : 18081, args.Length > 1 ? args[1] : "demo",
                args.Length > 2 ? args[2] : "demo", args.Length > 3 ? int.Parse(args[3]) : 10);
            gateway.Start();
            Console.WriteLine("SelriNo gateway stand-in on http://127.0.0.1:" + (args.Length > 0 ? args[0] : "18081") + "/soapservice.php; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
