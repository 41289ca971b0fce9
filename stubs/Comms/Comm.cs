// Stand-in for Comms.Comm, the serial-port component that 009_SelriNo's Modem drives: only the members it uses, over
// System.IO.Ports.SerialPort. Port number n is the device named by appSetting "COM<n>" (default COM<n> on Windows,
// /dev/ttyS<n-1> elsewhere). Mono cannot open a pseudo-terminal as a SerialPort, so then the device file is used as is.
using System;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Comms
{
    public class Comm
    {
        private readonly SerialPort port = new SerialPort();
        private Stream stream;
        private readonly StringBuilder received = new StringBuilder();
        private int timeout = 1000;

        public int CommPort
        {
            set
            {
                port.PortName = ConfigurationManager.AppSettings["COM" + value]
                    ?? (Path.DirectorySeparatorChar == '\\' ? "COM" + value : "/dev/ttyS" + (value - 1));
            }
        }

        public int BaudRate { set { port.BaudRate = value; } }

        public int DataBits { set { port.DataBits = value; } }

        public string Parity { set { port.Parity = (Parity)"NOEMS".IndexOf(char.ToUpper(value[0])); } }

        public int StopBits { set { port.StopBits = (StopBits)value; } }

        // Milliseconds that Input waits for data.
        public int Timeout { set { timeout = value; } }

        public bool PortOpen
        {
            set
            {
                if (!value)
                {
                    if (stream != null)
                        stream.Close();
                    port.Close();
                    return;
                }
                try
                {
                    port.Open();
                    stream = port.BaseStream;
                }
                catch (IOException)
                {
                    stream = new FileStream(port.PortName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                }
                new Thread(Receive) { IsBackground = true }.Start(stream);
            }
        }

        public bool Output(string text)
        {
            try
            {
                byte[] bytes = Encoding.GetEncoding(28591).GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // What has arrived since the last call, waiting up to Timeout for something; "" if nothing came.
        public string Input()
        {
            lock (received)
            {
                if (received.Length == 0)
                    Monitor.Wait(received, timeout);
                string text = received.ToString();
                received.Length = 0;
                return text;
            }
        }

        private void Receive(object from)
        {
            Stream input = (Stream)from;
            byte[] buffer = new byte[1024];
            try
            {
                int count;
                while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (received)
                    {
                        received.Append(Encoding.GetEncoding(28591).GetString(buffer, 0, count));
                        Monitor.PulseAll(received);
                    }
                }
            }
            catch (Exception)
            {
                // the port was closed
            }
        }
    }
}
