/*
 * Checks the SelriNo SMS and Modem classes against a local Gateway server and a GsmModem device,
 * and checks the Modem's PDU conversions on fixed strings. The classes read their endpoint or port
 * from appSettings. For this, RunWithSetting runs the calls in a new application domain whose
 * config holds that one setting. Results come back through the domain's data slots, which are read
 * after the callback and before the domain is unloaded.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SelriNo;
using Stubs.GsmModem;
using Stubs.SelriNoGateway;
using Xunit;

namespace Tests.Libraries
{
    public class SelriNoTests
    {
        [Fact]
        public void SendSmsThenGetLastSmsThroughTheGateway()
        {
            // The gateway listens on a port the system has just reported as unused.
            int port = FreePort();
            Gateway gateway = new Gateway(port, "user", "secret", 5);
            gateway.Start();
            // The setting key is the one the SOAP proxy reads for its endpoint; the value points
            // it at the local gateway's URL.
            AppDomain run = RunWithSetting("SelriNo.beltazo.SelriNoGateway", "http://127.0.0.1:" + port + "/soapservice.php", delegate
            {
                SMS sms = new SMS();
                // The values stored with SetData are strings, which cross domains. The ampersand
                // in the text must come back unchanged from GetLastSMS.
                AppDomain.CurrentDomain.SetData("sent", sms.SendSMS("user", "secret", "+4791234567", "Shop", "Hello & bye"));
                AppDomain.CurrentDomain.SetData("last", sms.GetLastSMS("user", "secret"));
                AppDomain.CurrentDomain.SetData("balance", sms.GetBalance("user", "secret"));
            });
            // The gateway is stopped once the callback has returned, before the checks are made.
            gateway.Stop();
            Assert.Equal("OK", run.GetData("sent"));
            Assert.Equal("+4791234567,Shop,Hello & bye", run.GetData("last"));
            Assert.Equal("4", run.GetData("balance"));
            AppDomain.Unload(run);
        }

        [Fact]
        public void SendSmsToATenDigitNumberIsTakenByTheModem()
        {
            GsmModem modem = new GsmModem("+4791234567", new string[0]);
            // The domain's setting named COM3 holds the GsmModem's device path, and ConnectModem
            // is given port 3.
            AppDomain run = RunWithSetting("COM3", modem.Device, delegate
            {
                Modem m = new Modem();
                // The && short-circuits, so SendSMS runs only after a successful connect; a failed
                // connect stores false.
                AppDomain.CurrentDomain.SetData("sent", m.ConnectModem(3, 9600, 8, "N", 1, 500) && m.SendSMS("+4798765432", "Hello", false));
                // more than one message holds: refused, not thrown
                AppDomain.CurrentDomain.SetData("long", m.SendSMS("+4798765432", new string('a', 161), false));
                m.DisconnectModem();
            });
            // GetData returns a boxed bool, so it is compared with a bool literal.
            Assert.Equal(true, run.GetData("sent"));
            Assert.Equal(false, run.GetData("long"));
            Assert.Equal("+4798765432: Hello", modem.LastSent);
            AppDomain.Unload(run);
        }

        [Theory]
        [InlineData("+4791234567", "0A917419325476")]
        [InlineData("07700900123", "0BC06585E6F8B65E")]
        public void ConvertSendSmsToPduPacksTheText(string number, string address)
        {
            // The expected PDU is fixed text around the row's address, ending in 262 '0'
            // characters. Both rows send hellohello, so only the address part differs between
            // them.
            Assert.Equal("001100" + address + "0000AA0AE8329BFD4697D9EC37" + new string('0', 262),
                new Modem().ConvertSendSMSToPDU(number, "hellohello", false));
        }

        /// <summary>
        /// Both PDUs end in the same time stamp and text, so the rows differ only in the sender
        /// part. The date, time and message expected are the same for each row.
        /// </summary>
        [Theory]
        [InlineData("07917283010010F5040BC87238880900F10000993092516195800AE8329BFD4697D9EC37", "27838890001")]
        [InlineData("07917283010010F5" + "0410D046F55B4E16D7E773" + "0000993092516195800AE8329BFD4697D9EC37", "Fjordbuss")]
        public void ConvertRecSmsFromPduReadsSenderDateAndText(string pdu, string sender)
        {
            Modem.SMSMessage sms = new Modem().ConvertRecSMSFromPDU(pdu);
            Assert.Equal(sender, sms._PhoneNumber);
            // _Date and _Time are joined with a space so that one check covers both.
            Assert.Equal("29/03/99 15:16:59", sms._Date + " " + sms._Time);
            Assert.Equal("hellohello", sms._Message);
        }

        static int FreePort()
        {
            // Binding to port 0 makes the system choose an unused port. The port is read from
            // LocalEndpoint and the listener released, so Gateway can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Runs the code in an application domain whose config holds the one appSetting. Once a SOAP proxy exists, Mono's
        // System.Web reads appSettings from <ApplicationBase>/<entry assembly>.config, and a domain without an entry
        // assembly names the file after System.Web itself: so the config is given that name, in a folder of its own.
        static AppDomain RunWithSetting(string key, string value, CrossAppDomainDelegate code)
        {
            // A new folder per call keeps each domain's config file apart.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string config = Path.Combine(dir, "System.Web.dll.config");
            File.WriteAllText(config, "<configuration><appSettings><add key=\"" + key + "\" value=\"" + value + "\" /></appSettings></configuration>");
            // The domain is named after the setting key. Its ApplicationBase is the config folder,
            // while PrivateBinPath lets it load this test's assemblies from the current base
            // folder.
            AppDomain domain = AppDomain.CreateDomain(key, null, new AppDomainSetup { ApplicationBase = dir, PrivateBinPath = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            domain.DoCallBack(code);
            // The folder goes once the callback returns. The domain comes back still loaded so the
            // caller can read its data and then unload it.
            Directory.Delete(dir, true);
            return domain;
        }
    }
}
