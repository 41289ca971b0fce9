// Stand-in for a GSM modem on a serial port, the device that 009_SelriNo's Modem drives through Comms.Comm.
// A pseudo-terminal whose far end answers, in PDU mode and without echo, the AT commands the Modem sends: AT,
// AT+CMGS (decodes the SMS-SUBMIT, refusing it when its length is not the one announced), AT+CMGR, AT+CMGD, AT+CNMI,
// AT+CPMS, AT+CPBS, AT+CPBS? and AT+CPBR. A message sent to the modem's own number arrives back in its memory three
// seconds later (with +CMTI once AT+CNMI asked for it); the "SM" phonebook holds the entries given on the command line.
// Run: GsmModem.exe [link=/tmp/gsm-modem] [own number=+4791234567] [number=name ...]; it links the terminal to link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Stubs.GsmModem
{
    public class GsmModem
    {
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern int symlink(string target, string link);

        const string ServiceCentre = "+4792001000";
        public readonly string Device;
        public string LastSent;
        readonly FileStream master, slave;
        readonly string ownNumber;
        readonly List<string[]> phonebook = new List<string[]>();
        readonly string[] memory = new string[31];
        string command = "", pdu;
        int announced, reference;
        bool notify;

        public GsmModem(string ownNumber, IEnumerable<string> entries)
        {
            this.ownNumber = ownNumber;
            foreach (string entry in entries)
                phonebook.Add(entry.Split(new char[] { '=' }, 2));
            master = new FileStream("/dev/ptmx", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            int fd = (int)master.SafeFileHandle.DangerousGetHandle();
            byte[] termios = new byte[256];
            if (grantpt(fd) != 0 || unlockpt(fd) != 0 || tcgetattr(fd, termios) != 0)
                throw new IOException("No pseudo-terminal");
            cfmakeraw(termios);
            tcsetattr(fd, 0, termios);
            Device = Marshal.PtrToStringAnsi(ptsname(fd));
            // Held open so that the line stays up while no program has the port open.
            slave = new FileStream(Device, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            new Thread(Run) { IsBackground = true }.Start();
        }

        void Run()
        {
            byte[] buffer = new byte[1024];
            int count;
            while ((count = master.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (this)
                {
                    for (int i = 0; i < count; i++)
                        Take((char)buffer[i]);
                }
            }
        }

        void Take(char c)
        {
            if (pdu != null)
            {
                // Only Ctrl+Z ends the PDU here. ESC, which aborts the message on a modem
                // following 3GPP TS 27.005, is dropped like any other non-hex character, and the
                // modem keeps waiting.
                if (c == '\x1A')
                {
                    try
                    {
                        Send();
                    }
                    catch (Exception)
                    {
                        Reply("+CMS ERROR: 304");
                    }
                    pdu = null;
                }
                else if (Uri.IsHexDigit(c))
                    pdu += c;
            }
            else if (c == '\r')
            {
                try
                {
                    Answer(command.Trim().ToUpper());
                }
                catch (FormatException)
                {
                    Reply("ERROR");
                }
                command = "";
            }
            else if (c != '\n')
                command += c;
        }

        void Answer(string at)
        {
            string value = at.Substring(Math.Min(at.Length, 8)).Replace("\"", "");
            if (at == "")
                return;
            if (at == "AT")
                Reply("OK");
            else if (at.StartsWith("AT+CMGS="))
            {
                announced = int.Parse(value);
                pdu = "";
                Write("\r\n> ");
            }
            else if (at.StartsWith("AT+CMGR=") || at.StartsWith("AT+CMGD="))
            {
                int index = int.Parse(value);
                if (index < 1 || index >= memory.Length || (at[6] == 'R' && memory[index] == null))
                    Reply("+CMS ERROR: 321");
                else if (at[6] == 'R')
                    Reply("+CMGR: 0,," + (memory[index].Length / 2 - 1 - Convert.ToInt32(memory[index].Substring(0, 2), 16)) + "\r\n" + memory[index] + "\r\n\r\nOK");
                else
                {
                    memory[index] = null;
                    Reply("OK");
                }
            }
            else if (at.StartsWith("AT+CNMI="))
            {
                string[] modes = value.Split(',');
                notify = modes[0] != "0" && modes.Length > 1 && modes[1] != "0";
                Reply("OK");
            }
            else if (at.StartsWith("AT+CPMS="))
            {
                int used = Array.FindAll(memory, m => m != null).Length;
                // SM, ME and MT all name the one memory array here, while on a modem the SIM's
                // store and the phone's own store are separate.
                bool known = Array.TrueForAll(value.Split(','), m => m == "SM" || m == "ME" || m == "MT");
                Reply(known ? string.Format("+CPMS: {0},30,{0},30,{0},30\r\n\r\nOK", used) : "+CMS ERROR: 302");
            }
            else if (at == "AT+CPBS?")
                Reply("+CPBS: \"SM\"," + phonebook.Count + ",250\r\n\r\nOK");
            else if (at.StartsWith("AT+CPBS="))
                Reply(value == "SM" ? "OK" : "+CME ERROR: 3");
            else if (at.StartsWith("AT+CPBR="))
            {
                // Only a single index is taken here. A range such as 1,5, which AT+CPBR allows on
                // a modem, fails int.Parse and gets ERROR.
                int index = int.Parse(value);
                if (index < 1 || index > 250)
                    Reply("+CME ERROR: 21");
                else if (index > phonebook.Count)
                    Reply("OK");
                else
                {
                    string[] entry = phonebook[index - 1];
                    Reply(string.Format("+CPBR: {0},\"{1}\",{2},\"{3}\"\r\n\r\nOK", index, entry[0], entry[0].StartsWith("+") ? 145 : 129, entry[1]));
                }
            }
            else
                Reply("ERROR");
        }

        // Decodes the SMS-SUBMIT: service centre, first octet, reference, destination, PID, DCS, validity, user data.
        void Send()
        {
            byte[] b = new byte[pdu.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(pdu.Substring(2 * i, 2), 16);
            int p = 1 + b[0];
            if (b.Length - p != announced || b.Length < p + 7)
            {
                Reply("+CMS ERROR: 304");
                return;
            }
            int first = b[p], digits = b[p + 2];
            string number = (b[p + 3] == 0x91 ? "+" : "") + Digits(b, p + 4, digits);
            p += 4 + (digits + 1) / 2;
            int dcs = b[p + 1];
            p += 2 + new int[] { 0, 7, 1, 7 }[(first >> 3) & 3];
            // Septets are shown as their raw codes, without mapping the GSM 7-bit default alphabet
            // (where 0 is '@').
            LastSent = number + ": " + (dcs == 0 ? Unpack(b, p + 1, b[p]) : "(data coding " + dcs + ")");
            Console.WriteLine("SMS to " + LastSent);
            // TP-MR is one octet, so on a modem references wrap after 255, while this counter
            // keeps climbing.
            Reply("+CMGS: " + ++reference + "\r\n\r\nOK");
            if (number == ownNumber)
            {
                // The timestamp is local time with its time-zone field fixed at 00, not the actual
                // offset a network would stamp.
                string deliver = Address(ServiceCentre, true) + "04" + Address(ownNumber, false) + "00" + dcs.ToString("X2") +
                    SemiOctets(DateTime.Now.ToString("yyMMddHHmmss") + "00") + pdu.Substring(2 * p);
                new Thread(() => { Thread.Sleep(3000); Arrive(deliver); }) { IsBackground = true }.Start();
            }
        }

        void Arrive(string deliver)
        {
            lock (this)
            {
                int index = Array.IndexOf(memory, null, 1);
                if (index == -1)
                    return;
                memory[index] = deliver;
                if (notify)
                    Write("\r\n+CMTI: \"SM\"," + index + "\r\n");
            }
        }

        static string Digits(byte[] b, int at, int count)
        {
            string digits = "";
            for (int i = 0; i < count; i++)
                digits += "0123456789*#abc"[(b[at + i / 2] >> (i % 2 * 4)) & 15];
            return digits;
        }

        static string Unpack(byte[] b, int at, int septets)
        {
            string text = "";
            for (int i = 0; i < septets; i++)
            {
                int bit = i * 7, k = at + bit / 8;
                text += (char)(((b[k] | (k + 1 < b.Length ? b[k + 1] << 8 : 0)) >> (bit % 8)) & 0x7F);
            }
            return text;
        }

        // A service centre's length counts octets, an originator's counts digits.
        static string Address(string number, bool inOctets)
        {
            string digits = number.TrimStart('+');
            string octets = SemiOctets(digits);
            int length = inOctets ? 1 + octets.Length / 2 : digits.Length;
            return length.ToString("X2") + (number.StartsWith("+") ? "91" : "81") + octets;
        }

        static string SemiOctets(string digits)
        {
            if (digits.Length % 2 == 1)
                digits += "F";
            string octets = "";
            for (int i = 0; i < digits.Length; i += 2)
                octets += digits.Substring(i + 1, 1) + digits[i];
            return octets;
        }

        void Reply(string text)
        {
            Write("\r\n" + text + "\r\n");
        }

        void Write(string text)
        {
            byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(text);
            master.Write(bytes, 0, bytes.Length);
            master.Flush();
        }

        static void Main(string[] args)
        {
            string link = args.Length > 0 ? args[0] : "/tmp/gsm-modem";
            GsmModem modem = new GsmModem(args.Length > 1 ? args[1] : "+4791234567", args.Skip(2));
            File.Delete(link);
            symlink(modem.Device, link);
            Console.WriteLine("GSM modem stand-in on " + modem.Device + " (linked as " + link + "); Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
