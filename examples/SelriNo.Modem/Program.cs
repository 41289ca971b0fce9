// Example for 009_SelriNo: connects to the modem on COM1 and tests it, selects the memories, reads the phonebook, sends
// an SMS to the modem's own number (first argument), waits for it to come in, reads it and deletes it.
// Start stubs/GsmModem first; App.config maps COM1 to the terminal it links.
using System;
using SelriNo;

class Program
{
    static void Main(string[] args)
    {
        Modem modem = new Modem();
        if (!modem.ConnectModem(1, 9600, 8, "N", 1, 1000))
        {
            Console.WriteLine("No modem on COM1");
            return;
        }
        Console.WriteLine("TestModem: " + modem.TestModem());
        Console.WriteLine("SelectSMSMemory: " + modem.SelectSMSMemory("\"SM\""));
        Console.WriteLine("SelectPhoneBookMemory (used,total): " + modem.SelectPhoneBookMemory("\"SM\""));
        Console.WriteLine("ReadPhoneBook(1): " + modem.ReadPhoneBook("1"));
        Console.WriteLine("SendSMS: " + modem.SendSMS(args.Length > 0 ? args[0] : "+4791234567", "Hello from SelriNo", false));
        string note = modem.ListenForIncomingSMS().Trim();
        Console.WriteLine("Incoming: " + note);
        int index = int.Parse(note.Substring(note.LastIndexOf(',') + 1));
        Modem.SMSMessage sms = modem.ReadSMS(index);
        Console.WriteLine("ReadSMS({0}): from {1} on {2} at {3}: {4}", index, sms._PhoneNumber, sms._Date, sms._Time, sms._Message);
        Console.WriteLine("DeleteSMS: " + modem.DeleteSMS(index));
        modem.DisconnectModem();
    }
}
