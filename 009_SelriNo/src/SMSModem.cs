/*
 * Drives a GSM modem over a serial connection with text AT commands. It builds SMS-SUBMIT PDUs for
 * sending and parses PDUs returned by AT+CMGR into an SMSMessage. The single Comm field is created
 * by ConnectModem and shared by every other command method, so ConnectModem must run first.
 * Commands write through Output and then collect replies through Reading, which polls Input until
 * OK or ERROR shows up; most callers report success by searching that reply for OK. Text in both
 * directions passes through the 7-bit packing pair ConvertToUCS2 and ConvertFromUCS2.
 */
using System;

namespace SelriNo
{
    public class Modem
    {
        /// <summary>
        /// Set only by ConnectModem; every other method dereferences it, so calling them before
        /// connecting throws NullReferenceException.
        /// </summary>
        private Comms.Comm con;
        public Modem()
        {

        }
        public bool ConnectModem(int Port, int BaudRate,int DataBits,string Parity, int StopBits,int Timeout)
        {
            con = new Comms.Comm();

            con.CommPort = Port;
            con.BaudRate = BaudRate;
            con.DataBits = DataBits;
            con.Parity =         Parity;
            con.StopBits = StopBits;
            // Zero leaves the Comm's own Timeout setting untouched.
            if(Timeout != 0)
            {
                con.Timeout=Timeout;
            }
            // Any exception while opening the port becomes a false return instead of propagating.
            try
            {
                con.PortOpen = true;
                return true;
            }
            catch
            {
                return false;
            }

        }
        public void DisconnectModem()
        {
            con.PortOpen = false;
        }
        public bool ModemWrite(string Command)
        {
            return con.Output(Command);
        }
        public string ModemRead()
        {

            return con.Input();
        }
        public bool SendSMS(string PhoneNumber, string Message, bool DeliveryReport)
        {

            // Argument order flips here: the private method takes the message first.
            return SendSMSPrivate(Message,PhoneNumber,DeliveryReport);
        }
        private bool SendSMSPrivate(string Message,string PhoneNumber, bool DeliveryReport)
        {
            string PDU = ConvertSendSMSToPDU(PhoneNumber, Message, DeliveryReport);
            // AT+CMGS takes the length in octets without the leading SMSC-length octet: a PDU of
            // 2n hex characters gives n - 1, so 60 characters give 29.
            con.Output("AT+CMGS=" + (PDU.Length / 2 - 1) + "\r\n");
            // The pause gives the modem time to show its prompt before the PDU body is written.
            System.Threading.Thread.Sleep(600);
            con.Output(PDU);
            con.Output("\x001A");                                                            // Sends ctrl+z end of message
            // Waits for the network reply before Reading starts polling; success is any OK in the
            // collected text.
            System.Threading.Thread.Sleep(2000);
            bool flag = false;
            string buffer = Reading();
            if (buffer.IndexOf("OK") != -1)
            {
                flag = true;
            }
            return flag;



        }

        public string ConvertSendSMSToPDU(string PhoneNumber, string Message, bool DeliveryReport)
        {

            string PDU = string.Empty;
            char[] ch = PhoneNumber.ToCharArray();
            int k = 0;
            // An SMSC length of 00 carries no service-centre number in the PDU.
            PDU += "0";
            PDU += "0";
            // First octet 11 is SMS-SUBMIT with a relative validity period; 31 also sets the
            // status-report request bit (0x20).
            if (DeliveryReport)
            {
                PDU += "3";
                PDU += "1";
            }
            else
            {
                PDU += "1";
                PDU += "1";
            }
            PDU += "0";
            PDU += "0";
            // The address length counts digits only, so a leading plus is excluded: '+12345678901'
            // gives k = 11, written as '0B'.
            if (ch[0] == '+')
            {
                k = (PhoneNumber.Length) - 1;
                PDU = PDU + ("0123456789ABCDEF"[(k >> 4) & 15]);
                PDU = PDU + ("0123456789ABCDEF"[k & 15]);
            }
            else
            {
                k = PhoneNumber.Length;
                PDU = PDU + ("0123456789ABCDEF"[(k >> 4) & 15]);
                PDU = PDU + ("0123456789ABCDEF"[k & 15]);
            }
            // Type of address 91 marks an international number, 81 everything else.
            PDU += ch[0] == '+' ? "9" : "8";
            PDU += "1";
            // Digits go in swapped pairs (semi-octets). Only k of 10, 11 or 12 writes any digits,
            // and with a '+' every index shifts by one to skip it.
            if (k == 12)
            {
                if (ch[0] == '+')
                {
                    PDU = PDU + ch[2];
                    PDU = PDU + ch[1];
                    PDU = PDU + ch[4];
                    PDU = PDU + ch[3];
                    PDU = PDU + ch[6];
                    PDU = PDU + ch[5];
                    PDU = PDU + ch[8];
                    PDU = PDU + ch[7];
                    PDU = PDU + ch[10];
                    PDU = PDU + ch[9];
                    PDU = PDU + ch[12];
                    PDU = PDU + ch[11];
                }
                else
                {
                    PDU = PDU + ch[1];
                    PDU = PDU + ch[0];
                    PDU = PDU + ch[3];
                    PDU = PDU + ch[2];
                    PDU = PDU + ch[5];
                    PDU = PDU + ch[4];
                    PDU = PDU + ch[7];
                    PDU = PDU + ch[6];
                    PDU = PDU + ch[9];
                    PDU = PDU + ch[8];
                    PDU = PDU + ch[11];
                    PDU = PDU + ch[10];
                }
            }
            // An odd count pads the last pair with F: '+12345678901' becomes 2143658709F1.
            if (k == 11)
            {
                if (ch[0] == '+')
                {
                    PDU = PDU + ch[2];
                    PDU = PDU + ch[1];
                    PDU = PDU + ch[4];
                    PDU = PDU + ch[3];
                    PDU = PDU + ch[6];
                    PDU = PDU + ch[5];
                    PDU = PDU + ch[8];
                    PDU = PDU + ch[7];
                    PDU = PDU + ch[10];
                    PDU = PDU + ch[9];
                    PDU = PDU + 'F';
                    PDU = PDU + ch[11];
                }
                else
                {
                    PDU = PDU + ch[1];
                    PDU = PDU + ch[0];
                    PDU = PDU + ch[3];
                    PDU = PDU + ch[2];
                    PDU = PDU + ch[5];
                    PDU = PDU + ch[4];
                    PDU = PDU + ch[7];
                    PDU = PDU + ch[6];
                    PDU = PDU + ch[9];
                    PDU = PDU + ch[8];
                    PDU = PDU + 'F';
                    PDU = PDU + ch[10];
                }
            }
            if (k == 10)
            {
                if (ch[0] == '+')
                {
                    PDU = PDU + ch[2];
                    PDU = PDU + ch[1];
                    PDU = PDU + ch[4];
                    PDU = PDU + ch[3];
                    PDU = PDU + ch[6];
                    PDU = PDU + ch[5];
                    PDU = PDU + ch[8];
                    PDU = PDU + ch[7];
                    PDU = PDU + ch[10];
                    PDU = PDU + ch[9];
                }
                else
                {
                    PDU = PDU + ch[1];
                    PDU = PDU + ch[0];
                    PDU = PDU + ch[3];
                    PDU = PDU + ch[2];
                    PDU = PDU + ch[5];
                    PDU = PDU + ch[4];
                    PDU = PDU + ch[7];
                    PDU = PDU + ch[6];
                    PDU = PDU + ch[9];
                    PDU = PDU + ch[8];
                }
            }
            // Protocol identifier 00, data coding scheme 00 (7-bit default alphabet), then the
            // relative validity period octet AA.
            PDU = PDU + '0';
            PDU = PDU + '0';
            PDU = PDU + '0';
            PDU = PDU + '0';
            PDU = PDU + 'A';
            PDU = PDU + 'A';
            // User data length is the character (septet) count as two hex digits; only its low
            // eight bits are written.
            PDU = PDU + ("0123456789ABCDEF"[((Message.Length) >> 4) & 15]);
            PDU = PDU + ("0123456789ABCDEF"[(Message.Length) & 15]);
            string pp = PDU + ConvertToUCS2(Message);
            return pp;
        }
      /// <summary>
      /// Packs the low 7 bits of each character into octets, least significant bit first, and
      /// returns them as uppercase hex.
      /// </summary>
      public string ConvertToUCS2(string InputText) {
            // 1120 bits hold 160 seven-bit characters, which fill 140 octets, or 280 hex
            // characters; the loop guard drops input beyond 160 characters.
            int[] bin = new int[1120];
            char[] hex = new char[280];
           
            int temp = 0;
            int j = 0;
            int z;
            for (z = 0; z < InputText.Length && j + 7 <= bin.Length; z++) {
                // Bits 7 and up of the character code are discarded.
                temp = (InputText[z]);
                bin[j] = (temp) % 2;
                bin[j + 1] = (temp / 2) % 2;
                bin[j + 2] = (temp / 4) % 2;
                bin[j + 3] = (temp / 8) % 2;
                bin[j + 4] = (temp / 16) % 2;
                bin[j + 5] = (temp / 32) % 2;
                bin[j + 6] = (temp / 64) % 2;
                j += 7;
            }
            int int2 = 0;
            z = 0;
            int k = 0;

            // Regroups every 8 bits of the whole array into one octet, so the result is always 280
            // characters, with 00 octets after the text. Example: 'h' (0x68) and 'i' (0x69) pack
            // to E834, followed by zeros.
            for (; z != 1120; z += 8) {
                int2 = 0;
                if (bin[z] == 1) {
                    int2 += 1;
                }
                if (bin[z + 1] == 1) {
                    int2 += 2;
                }
                if (bin[z + 2] == 1) {
                    int2 += 4;
                }
                if (bin[z + 3] == 1) {
                    int2 += 8;
                }
                if (bin[z + 4] == 1) {
                    int2 += 16;
                }
                if (bin[z + 5] == 1) {
                    int2 += 32;
                }
                if (bin[z + 6] == 1) {
                    int2 += 64;
                }
                if (bin[z + 7] == 1) {
                    int2 += 128;
                }

                hex[k] = ("0123456789ABCDEF"[(int2 >> 4) & 15]);
                hex[k + 1] = ("0123456789ABCDEF"[int2 & 15]);
                k += 2;
            }
            return new string(hex);
        }
        /// <summary>
        /// Reverses the 7-bit packing: hex pairs become bits, least significant bit first, then
        /// every 7 bits become one character.
        /// </summary>
        public string ConvertFromUCS2(string InputHex)
            {
                int[] bin = new int[1140];
                string InputText = string.Empty;
                int j = 0;
                int k = 0;
                int nasim ,long1;

                // NUL characters at either end are removed before parsing, and the loop bound
                // ignores an odd final hex digit.
                InputHex = InputHex.Trim(new char[] { '\x0000' });
                for (j = 0; j + 1 < InputHex.Length && k + 8 <= bin.Length; j += 2)
                {
                    // Convert.ToInt32 throws FormatException on any non-hex pair.
                    nasim = Convert.ToInt32(InputHex[j] + (InputHex[j + 1].ToString()), 16);
                    bin[k] = nasim % 2;
                    bin[k + 1] = (nasim / 2) % 2;
                    bin[k + 2] = (nasim / 4) % 2;
                    bin[k + 3] = (nasim / 8) % 2;
                    bin[k + 4] = (nasim / 16) % 2;
                    bin[k + 5] = (nasim / 32) % 2;
                    bin[k + 6] = (nasim / 64) % 2;
                    bin[k + 7] = (nasim / 128) % 2;
                    k += 8;
                }
                // Decoding stops after the first zero septet, which is still appended and then
                // trimmed at the return, so trailing 00 padding ends the text: E834 gives 'h',
                // 'i', then a zero that stops the loop.
                long1 = 1;
                j = 0;
                while (long1 != 0 && j + 7 <= bin.Length)
                {
                    long1 = 0;
                    if (bin[j] == 1)
                    {
                        long1 += 1;
                    }
                    if (bin[j + 1] == 1)
                    {
                        long1 += 2;
                    }
                    if (bin[j + 2] == 1)
                    {
                        long1 += 4;
                    }
                    if (bin[j + 3] == 1)
                    {
                        long1 += 8;
                    }
                    if (bin[j + 4] == 1)
                    {
                        long1 += 16;
                    }
                    if (bin[j + 5] == 1)
                    {
                        long1 += 32;
                    }
                    if (bin[j + 6] == 1)
                    {
                        long1 += 64;
                    }
                    j += 7;

                    InputText += Convert.ToChar(long1);
                }
                return InputText.Trim(new char[] { '\x0000' });

            }

        /// <summary>
        /// Parses a received hex PDU. When any length check fails it returns an SMSMessage whose
        /// fields are still null.
        /// </summary>
        public SMSMessage ConvertRecSMSFromPDU(string PDU)
        {
            SMSMessage SMS = new SMSMessage();
            string Message = string.Empty;
            string Date = string.Empty;
            string PhoneNumber = string.Empty; ;
            string Time = string.Empty; ;
            int octetPos = 0;
            if (PDU == null || PDU.Length < 2)
            {
                return SMS;
            }
            // PDU[1] is the low digit of the service-centre length octet; 7, 6 or 5 octets plus
            // the length octet itself means skipping 16, 14 or 12 hex characters. Any other digit
            // leaves octetPos at 0.
            if (PDU[1] == '7')
            {
                octetPos = 16;
            }
            if (PDU[1] == '6')
            {
                octetPos = 14;
            }
            if (PDU[1] == '5')
            {
                octetPos = 12;
            }

            if (PDU.Length < octetPos + 6)
            {
                return SMS;
            }
            // Reads three octets of two hex characters each: the one after the service centre, the
            // sender address length in digits, and the one compared with D0 below.
            string SmsCenterNoOctets = string.Empty;
            SmsCenterNoOctets += PDU[octetPos];
            SmsCenterNoOctets += PDU[octetPos + 1];
            octetPos += 2;
            string octet = string.Empty;
            octet += PDU[octetPos];
            octet += PDU[octetPos + 1];
            octetPos += 2;
            string octetDCS = string.Empty;
            octetDCS += PDU[octetPos];
            octetDCS += PDU[octetPos + 1];
            octetPos += 2;
            // octetNo is a digit count, so the address field spans octetNo + octetNo % 2 hex
            // characters: 11 digits take 12.
            int octetNo = Convert.ToInt32(octet, 16);
            if (PDU.Length < octetPos + octetNo + 1)
            {
                return SMS;
            }
            // With D0 the address is decoded through ConvertFromUCS2 instead of as swapped digits.
            if (octetDCS == "D0")
            {
                string nasim = string.Empty;
                for (int i = 0; i < octetNo + octetNo % 2; i++)
                {
                    nasim += PDU[octetPos + i];
                }
                Message = ConvertFromUCS2(nasim);
                octetPos = octetPos + octetNo + octetNo % 2;
            }
            else
            {
                // Swaps each digit pair back. Odd counts share the branch of the next even count
                // and keep their F pad, which is trimmed later. Counts outside 2 to 12 add nothing
                // and do not advance octetPos.
                if (octetNo == 2)
                {
                    Message += PDU[octetPos + 1];
                    Message += PDU[octetPos];

                    octetPos += 2;
                }
                if (octetNo == 3 || octetNo == 4)
                {
                    Message += PDU[octetPos + 1];
                    Message += PDU[octetPos];
                    Message += PDU[octetPos + 3];
                    Message += PDU[octetPos + 2];
                    octetPos += 4;
                }
                if (octetNo == 5 || octetNo == 6)
                {
                    Message += PDU[octetPos + 1];
                    Message += PDU[octetPos];
                    Message += PDU[octetPos + 3];
                    Message += PDU[octetPos + 2];
                    Message += PDU[octetPos + 5];
                    Message += PDU[octetPos + 4];
                    octetPos += 6;
                }
                if (octetNo == 7 || octetNo == 8)
                {
                    Message += PDU[octetPos + 1];
                    Message += PDU[octetPos];
                    Message += PDU[octetPos + 3];
                    Message += PDU[octetPos + 2];
                    Message += PDU[octetPos + 5];
                    Message += PDU[octetPos + 4];
                    Message += PDU[octetPos + 7];
                    Message += PDU[octetPos + 6];
                    octetPos += 8;
                }
                if (octetNo == 9 || octetNo == 10)
                {
                    Message += PDU[octetPos + 1];
                    Message += PDU[octetPos];
                    Message += PDU[octetPos + 3];
                    Message += PDU[octetPos + 2];
                    Message += PDU[octetPos + 5];
                    Message += PDU[octetPos + 4];
                    Message += PDU[octetPos + 7];
                    Message += PDU[octetPos + 6];
                    Message += PDU[octetPos + 9];
                    Message += PDU[octetPos + 8];
                    octetPos += 10;
                }
                if (octetNo == 11 || octetNo == 12)
                {
                    Message += PDU[octetPos + 1];
                    Message += PDU[octetPos];
                    Message += PDU[octetPos + 3];
                    Message += PDU[octetPos + 2];
                    Message += PDU[octetPos + 5];
                    Message += PDU[octetPos + 4];
                    Message += PDU[octetPos + 7];
                    Message += PDU[octetPos + 6];
                    Message += PDU[octetPos + 9];
                    Message += PDU[octetPos + 8];
                    Message += PDU[octetPos + 11];
                    Message += PDU[octetPos + 10];
                    octetPos += 12;
                }
            }

            // Skips two octets (four hex characters) between the address and the timestamp.
            octetPos += 4;

            // Needs 16 more hex characters: six of date, six of time, then four skipped. Each date
            // pair is swapped and the pairs are written in reverse order, so hex 214365 becomes
            // 56/34/12.
            if (PDU.Length < octetPos + 16)
            {
                return SMS;
            }

            //octetDate

            Date += PDU[octetPos + 5];
            Date += PDU[octetPos + 4];
            Date += '/';
            Date += PDU[octetPos + 3];
            Date += PDU[octetPos + 2];
            Date += '/';
            Date += PDU[octetPos + 1];
            Date += PDU[octetPos];

            octetPos += 6;

            // Time pairs keep their order and are swapped within, so 214365 gives 12:34:56.
            Time += PDU[octetPos + 1];
            Time += PDU[octetPos];
            Time += ':';
            Time += PDU[octetPos + 3];
            Time += PDU[octetPos + 2];
            Time += ':';
            Time += PDU[octetPos + 5];
            Time += PDU[octetPos + 4];

            octetPos += 6;

            // Skips the two octets after the time so the rest of the PDU is taken as user data.
            octetPos += 4;

            //Octet user data Octet
            PhoneNumber = PDU.Substring(octetPos);

            SMS._Date = Date;
            // The remaining hex is decoded as 7-bit packed text for _Message. The address parsed
            // above fills _PhoneNumber, with F padding trimmed unless it came from the D0 branch.
            SMS._Message = ConvertFromUCS2(PhoneNumber);
            SMS._PhoneNumber = octetDCS == "D0" ? Message : Message.Trim(new char[] { 'F' });
            SMS._Time = Time;
            return SMS;


        }


    /// <summary>
    /// Result holder for received messages; as a struct, its default value has all four fields
    /// null.
    /// </summary>
    public struct SMSMessage
    {
        public string _Message;
        public string _Date;
        public string _PhoneNumber;
        public string _Time;
    }
    /// <summary>
    /// Deletes the stored message at index with AT+CMGD; true only if the reply contains OK.
    /// </summary>
    public bool DeleteSMS(int index)
    {
        bool flag = false;
        con.Output("AT+CMGD=" + index + "\r");
        string Result = Reading();
        if (Result.IndexOf("OK") != -1)
        {
            flag = true;
        }
        return flag;
    }
        /// <summary>
        /// Sends a bare AT; true when any OK appears in the reply.
        /// </summary>
        public bool TestModem()
        {
            bool flag = false;

            con.Output("AT\r");

            string buffer = Reading();
            if (buffer.IndexOf("OK") != -1)
            {

                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// Reads one stored message with AT+CMGR and finds the PDU by its opening characters, 0791
        /// or 0691: a service-centre length of 7 or 6 octets followed by type 91. The PDU runs to
        /// the next carriage return, and if neither prefix is found the fields stay null.
        /// </summary>
        public SMSMessage ReadSMS(int index)
        {
            SMSMessage Sms= new SMSMessage();
            con.Output("AT+CMGR=" + index + "\r");
            string Result = Reading();
            int CCC;
            CCC = Result.IndexOf("0791");
            if (CCC == -1)
            {
                CCC = Result.IndexOf("0691");
            }
            if (CCC != -1)
            {
                string PDU = string.Empty;
                for (int i = CCC; i < Result.Length; i++)
                {
                    if (Result[i] == '\r')
                        break;
                    else
                        PDU += Result[i];
                }
                Sms = ConvertRecSMSFromPDU(PDU);
            }

            return Sms;
        }
        /// <summary>
        /// Polls Input up to 100 times, appending each chunk with NULs trimmed, and stops once a
        /// chunk contains OK or ERROR. Each chunk is checked on its own, and after 100 reads
        /// whatever was gathered is returned.
        /// </summary>
        private string Reading()
            {
                string sRecbuffer = string.Empty;
                string output=string.Empty; 
                int i=0;
                Int32 j;

                for (i = 0; i < 100; i++)
                {
                    sRecbuffer = con.Input();
                    j = 0;
                     j = sRecbuffer.IndexOf("OK");
                    if (j ==-1)
                        j = sRecbuffer.IndexOf("ERROR");

                    output += sRecbuffer.Trim(new char[] { '\x0000' });
                     if (j != -1)
                     {
                         break;
                     }
                    
                }
                  return output;
                
            }
        public string ListenForIncomingSMS()
        {
            // AT+CNMI=1,1,0,0,1 asks the modem to announce new messages with +CMTI.
            con.Output("AT+CNMI=1,1,0,0,1\r");
            string output = Reading();
            string buffer = string.Empty;
            string word = string.Empty;
            if (output.IndexOf("OK") != -1)
            {
                int j = 0;
                // Reads with no limit until a chunk contains +CMTI:, then reads once more for the
                // rest of the notice. Returns empty text if the CNMI command got no OK.
                do
                {

                    buffer = con.Input();
                    j = 0;
                    j = buffer.IndexOf("+CMTI:");
                    word += buffer.Trim(new char[] { '\x0000' });
                } while (j == -1);
                buffer = con.Input();
                word += buffer.Trim(new char[] { '\x0000' });
            }

            return word;
        }
        /// <summary>
        /// Memory is inserted as given, so any quotes the command needs must be part of it.
        /// </summary>
        public bool SelectSMSMemory(string Memory)
        {
            bool flag = false;
            con.Output("AT+CPMS=" + Memory + "\r");
            string Result = Reading();
            if (Result.IndexOf("OK") != -1)
            {
                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// Selects phonebook storage with AT+CPBS, then queries it with AT+CPBS? and returns the
        /// used and total counts as 'used,total'. On failure it returns the raw reply.
        /// </summary>
        public string SelectPhoneBookMemory(string Memory)
        {
            string Number=string.Empty;
            bool flag = false;
            con.Output("AT+CPBS=" + Memory + "\r");
            string Result = Reading();
            if (Result.IndexOf("OK") != -1)
            {
                flag = true;
            }
            if (flag == true)
            {
                con.Output("AT+CPBS?\r");
                Result = Reading();
                
                if (Result.IndexOf("OK") != -1)
                {
                    int i=Result.IndexOf("+CPBS:");
                    string str2 = Result.Substring(i+12,7);
                    // Splitting on commas makes str[1] the used count and str[2] start with the
                    // total. The total keeps two digits, or three when the third character is not
                    // a carriage return.
                    string[] str = Result.Split(new Char[] { ',' });
                    Number=string.Empty;
                    Number += str[2][0];
                    Number += str[2][1];
                    if(str[2][2]!='\r')
                        Number += str[2][2];
                    return str[1] + "," + Number;
                }
            }
            return Result;
        }
        /// <summary>
        /// Reads one entry with AT+CPBR and returns 'number,text'; null when the reply has no OK or
        /// no comma.
        /// </summary>
        public string ReadPhoneBook(string index)
            {
            con.Output("AT+CPBR=" + index + "\r");
            string Result = Reading();
            if (Result.IndexOf("OK") != -1)
            {
                string[] mobileNum = Result.Split(new Char[] {','});
                if (mobileNum.Length > 1)
                {
                    string mobNumber = string.Empty;
                    // Field 3 holds the quoted text followed by the rest of the reply. Trimming
                    // strips its opening quote, and the loop copies up to the closing one.
                    mobileNum[3]=mobileNum[3].Trim(new char[] { '"' });
                    for (int i = 0; mobileNum[3][i] != '"'; i++)
                    {
                        mobNumber += mobileNum[3][i];


                    }


                    return mobileNum[1].Trim(new char[] { '"' }) + "," + mobNumber;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }



    }
}
