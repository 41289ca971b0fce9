/*
 * Example for 001_Outlook: hooks NewMail and ItemSend of the Outlook application through the event
 * provider, with the Outlook stand-in (stubs/Outlook) in place of Outlook, and prints what arrives.
 */
using System;
using Outlook;

namespace OutlookEvents
{
	class Program
	{
		static void Main()
		{
			StandInApplication outlook = new StandInApplication();
			ApplicationEvents_10_EventProvider events = new ApplicationEvents_10_EventProvider(outlook);
			events.NewMail += delegate { Console.WriteLine("NewMail"); };
			events.ItemSend += delegate(object item, ref bool cancel) { Console.WriteLine("ItemSend: " + item); };

			outlook.RaiseNewMail();
			outlook.RaiseItemSend("Re: meeting on Monday");
			events.Dispose();
			outlook.RaiseNewMail();
			Console.WriteLine("Disposed; no more events.");
		}
	}
}
