// Stand-in for the SMTP server that 010_raltaVik's Util.SendMail hands mail to (System.Web.Mail always connects to
// port 25). It takes every message and keeps it, delivering it nowhere: Messages holds them and the program prints them.
// Run (as root, for port 25): SmtpSink.exe [address=127.0.0.1] [port=25]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.SmtpSink
{
    public class SmtpSink
    {
        public readonly List<string> Messages = new List<string>();
        readonly TcpListener listener;

        public SmtpSink(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        Talk(new StreamReader(client.GetStream(), Encoding.GetEncoding(28591)),
                            new StreamWriter(client.GetStream(), Encoding.GetEncoding(28591)) { AutoFlush = true, NewLine = "\r\n" });
                    }
                    catch (IOException)
                    {
                        // the client went away
                    }
                }
            }
        }

        void Talk(StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("220 localhost SMTP sink");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Length < 4 ? line.ToUpper() : line.Substring(0, 4).ToUpper();
                // DATA is accepted at any point, even before any MAIL or RCPT, and MAIL and RCPT
                // always get 250 because this sink keeps no envelope state. An SMTP server, by
                // contrast, answers DATA with 503 until it has accepted a recipient.
                if (verb == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    StringBuilder message = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                        message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                    lock (Messages)
                        Messages.Add(message.ToString());
                    Console.WriteLine(message);
                    writer.WriteLine("250 OK");
                }
                else if (verb == "QUIT")
                {
                    writer.WriteLine("221 Bye");
                    return;
                }
                else if (verb == "HELO" || verb == "EHLO" || verb == "MAIL" || verb == "RCPT" || verb == "RSET" || verb == "NOOP")
                    writer.WriteLine("250 OK");
                else
                    writer.WriteLine("502 Command not implemented");
            }
        }

        static void Main(string[] args)
        {
            SmtpSink sink = new SmtpSink(IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1"), args.Length > 1 ? int.Parse(args[1]) : 25);
            sink.Start();
            Console.WriteLine("SMTP sink on " + (args.Length > 0 ? args[0] : "127.0.0.1") + ":" + (args.Length > 1 ? args[1] : "25") + "; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
