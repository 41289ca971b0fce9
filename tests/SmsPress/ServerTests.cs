using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Melbevik.Core.Model;
using Melbevik.SmsPress;
using Melbevik.SmsPress.Rpc;
using Xunit;

namespace Tests.SmsPress
{
    // The server stand-in in this process, the program's config (e-txt.exe.config beside e-txt.exe)
    // pointed at it as the start command points it, and an account on it whose credentials are
    // stored as the activation wizard stores them after its check. The program's database is the
    // one its start makes from the shipped schema.
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// StartTests also reuse these values to build activation keys for the same account.
        /// </summary>
        public const string ProductKey = "0123456789ABCDEF0123456789ABCDEF";
        public const string UserName = "tester01";
        public const string Password = "secret01";
        public readonly SmsServer.Server Server;

        /// <summary>
        /// TestDatabase.Open comes first because the settings file and database must exist before
        /// DatabaseManager is touched.
        /// </summary>
        public ServerFixture()
        {
            TestDatabase.Open();
            // Binding to port 0 lets the system pick a free port. The listener is stopped again so
            // the server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new SmsServer.Server(port, "/smsupgrade/etxtmanifest.xml", "upgrade");
            // The delivery test waits 4 s after sending, which is past these 3 s, so by then the
            // final delivery reports are due.
            Server.Store.DeliverySeconds = 3;
            Server.Start();

            RegistryManager config = RegistryManager.Instance;
            // All endpoints are written before any RPC call, since every call below goes through
            // these settings.
            config.writeIntoFile("PollResourceLocation", Server.Prefix + "SmsPress/Rpc/PollResource.htm");
            config.writeIntoFile("Rpc\\RootEndpoint", Server.Prefix + "SmsPress/Rpc/");
            config.writeIntoFile("Rpc\\MessageMtSend\\Endpoint", Server.Prefix + "SmsPress/etxt5/MessageMTSend.aspx");
            config.writeIntoFile("baseURL", Server.Prefix);
            config.writeIntoFile("baseServiceURL", Server.Prefix + "services/");
            config.writeIntoFile("UpgradePath", Server.Prefix + "smsupgrade/etxtmanifest.xml");
            // The stored activation key is cleared here and again in Dispose.
            config.writeIntoFile("ActivationKey", "");

            // The account is created on the server with the fixture's name, password and product
            // key.
            RpcUserCreate create = new RpcUserCreate(null, new InternetConnection(null));
            create.SetInputParameters(UserName, Password, ProductKey);
            create.Invoke();
            App.Instance.User = new User();
            // A fresh User gets the same credentials, so the program acts as the account just
            // created.
            App.Instance.User.SetAndSaveCredentials(ProductKey, UserName, Password, "Test", "User", "");
        }

        // The main window as the program's start makes it: App, folders, merge fields, preferences.
        public SmsPressForm MainWindow()
        {
            // Constructing SmsPressForm is what sets App.Instance.SmsPressForm, which is read back
            // below. A disposed window is built again.
            if (App.Instance.SmsPressForm == null || App.Instance.SmsPressForm.IsDisposed)
            {
                new SmsPressForm();
                FolderManager.Instance.LoadAllFolders();
                App.Pref = new Preferences();
            }
            return App.Instance.SmsPressForm;
        }

        public void Dispose()
        {
            RegistryManager.Instance.writeIntoFile("ActivationKey", "");
            Server.Stop();
        }
    }

    // One server for the tests of the program: it keeps the address it first polled.
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ServerFixture>
    {
    }

    [Collection("Program")]
    public class ServerTests
    {
        readonly ServerFixture fixture;

        public ServerTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Asks the server for the account's remaining credits, which the send test compares before
        /// and after.
        /// </summary>
        static int Balance()
        {
            RpcUserSmsMTCreditsGet credits = new RpcUserSmsMTCreditsGet(null, new InternetConnection(null));
            credits.SetInputParameters(ServerFixture.UserName, ServerFixture.Password);
            credits.Invoke();
            int balance;
            credits.GetOutputParameters(out balance);
            return balance;
        }

        /// <summary>
        /// Runs a scalar query as an int, both for counts and for reading one numeric column.
        /// </summary>
        static int Count(string sql)
        {
            return Convert.ToInt32(DatabaseManager.Instance.ExecuteScalar(sql));
        }

        [Fact]
        public void MessageMTSendDrawsOnTheBalanceAndTheMessageLaterShowsItsDeliveryStatus()
        {
            // The main window is built first, so the folders exist for GetFixedFolder below.
            fixture.MainWindow();
            MessageMTDocument message = new MessageMTDocument();
            message.Originator = new Originator("Shop");
            message.Content = new Content("Your order is ready");
            message.SmsType = new SmsType("Text.GSM0338");
            message.SmsClass = new SmsClass(1);
            message.MessageGUID = Guid.NewGuid().ToString();
            message.SaveRecipients = true;
            message.ValidityPeriod = 120;
            foreach (string number in new string[] { "447700900123", "447700900124" })
            {
                // as typed numbers are kept: a contact of its own, marked Manual
                ContactRecipient recipient = new ContactRecipient();
                // Each typed number is saved as a contact of its own before the message lists it.
                recipient.Msisdn = new Msisdn(number);
                recipient.CustomField5 = "Manual";
                recipient.IsManual = true;
                recipient.Save();
                message.Recipients.Add(recipient);
            }
            message.Folder = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Outbox);
            message.Save();
            // the sender reads the outbox message from its row and saves it again as it goes
            new MessageMTDocument(message.Folder, DatabaseManager.Instance.ExecTable("select * from t_message_mt where id = " + message.ID).Rows[0]).Save();
            Assert.Equal(120, Count("select validity_period from t_message_mt where id = " + message.ID));
            int before = Balance();

            RpcMessageMTSend send = new RpcMessageMTSend(null, new InternetConnection(null));
            send.SetInputParameters(ServerFixture.UserName, ServerFixture.Password, message);
            send.Invoke();
            bool failed;
            send.GetOutputParameters(out failed);

            Assert.False(failed);
            // Two recipients of a one-part text cost two credits.
            Assert.Equal(before - 2, Balance());
            Assert.NotEqual(0, message.TransactionId);
            string statuses = "select count(*) from t_message_mt_delivery_status where f_message_mt_id = " + message.ID;
            // The first poll stores status 3 for both recipients.
            new DeliveryStatusManager().StoreDeliveryStatus();
            Assert.Equal(2, Count(statuses + " and f_status_id = 3"));

            Thread.Sleep(4000);
            new DeliveryStatusManager().StoreDeliveryStatus();
            // Once the final reports have come in, the status rows are removed and the message's
            // server-update flag is set to 1.
            Assert.Equal(0, Count(statuses));
            Assert.Equal(1, Count("select status_updated_from_server from t_message_mt where id = " + message.ID));
        }

        [Fact]
        public void AnInboundMessageComesIntoTheInboxThroughGetMOMessagesOnce()
        {
            fixture.MainWindow();
            // The server's inject endpoint queues an inbound message for the user and returns its
            // server id. The text contains a newline.
            int serverId = int.Parse(new WebClient().UploadString(
                fixture.Server.Prefix + "inject?user=" + ServerFixture.UserName + "&from=447700900555", "Table for 4\nat 8"));
            // MessageMOReceive is private, so it is called through reflection. It returns how many
            // messages it took in.
            MethodInfo receive = typeof(MessageMTSender).GetMethod("MessageMOReceive", BindingFlags.NonPublic | BindingFlags.Instance);

            // The first call stores the message with its newline intact, and the second call finds
            // nothing new.
            Assert.Equal(1, (int)receive.Invoke(MessageMTSender.Instance, null));
            Assert.Equal("Table for 4\nat 8", Convert.ToString(DatabaseManager.Instance.ExecuteScalar("select content from t_message_mt where server_msg_id = " + serverId)));
            Assert.Equal(0, (int)receive.Invoke(MessageMTSender.Instance, null));
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithUserPasswordInvalidException()
        {
            RpcUserAuthenticate authenticate = new RpcUserAuthenticate(null, new InternetConnection(null));
            authenticate.SetInputParameters(ServerFixture.UserName, "wrong001");
            // A wrong password surfaces as UserPasswordInvalidException from Invoke.
            Assert.Throws<UserPasswordInvalidException>(() => authenticate.Invoke());

            authenticate.SetInputParameters(ServerFixture.UserName, ServerFixture.Password);
            // The right password must pass without an exception.
            authenticate.Invoke();
        }
    }
}
