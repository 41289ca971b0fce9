// Example for 010_raltaVik: writes a line to a dated log with Log.write and mails it with Util.SendMail through the
// mail server given as first argument (default 127.0.0.1). Start stubs/SmtpSink there first.
// The SQL Server and OLE DB handlers need servers this machine does not have; they are not run here.
using System;
using raltaVik.CommonUtil;

class Program
{
    static void Main(string[] args)
    {
        string line = "Sent at " + Util.getTimeInMilliseconds(DateTime.Now) + " ms";
        new Log("example.log").write(line);
        Util.SendMail("shop@example.com", "ola@example.com", "Example", "<p>" + line + "</p>", true, args.Length > 0 ? args[0] : "127.0.0.1");
        Console.WriteLine("Logged and mailed: " + line);
    }
}
