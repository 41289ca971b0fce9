// Example for 008_SelriNo: sends one SMS through the SOAP gateway, then asks for the balance and the last message.
// Start stubs/SelriNoGateway first; App.config points the gateway at it.
using System;
using SelriNo;

class Program {
	static void Main() {
		SMS sms = new SMS();
		Console.WriteLine("SendSMS: " + sms.SendSMS("demo", "demo", "+4791234567", "SmsPress", "Hello from SelriNo"));
		Console.WriteLine("GetBalance: " + sms.GetBalance("demo", "demo"));
		Console.WriteLine("GetLastSMS: " + sms.GetLastSMS("demo", "demo"));
	}
}
