/*
 * Starts the program in an AppDomain through ProgramStart.Run, using an activation key built from
 * ServerFixture's account. Each driver works the main window's toolbar inside the program and
 * waits on the message loop for messages to reach their folders. The drivers hand their results
 * back through AppDomain.SetData; the test reads them with GetData and also checks the shared test
 * database. Inbound messages are stored through fixture.Server.Store before the program starts, or
 * injected over HTTP while it runs.
 */
using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // Messages as an activated user (ServerFixture's) writes, sends, receives, opens and answers them
    // in the started program (ProgramStart), against the server stand-in.
    [Collection("Program")]
    public class MessageTests
    {
        readonly ServerFixture fixture;
        readonly DatabaseManager db = TestDatabase.Open();

        public MessageTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            // Adds the sender 'Shop' only once; later test instances find it in t_from and skip
            // the insert.
            if (Convert.ToInt32(db.ExecuteScalar("select count(*) from t_from where smsfrom='Shop'")) == 0)
                new From().AddFrom1("Shop", false);
        }

        static string Key
        {
            // Encodes the fixture's product key, user name and password together with fixed values
            // for the remaining fields, anew on each read.
            get { return Common.EncodeActivationKey(ServerFixture.ProductKey, ServerFixture.UserName, ServerFixture.Password, "Test", "User", ""); }
        }

        // Runs the message loop until the condition holds.
        static void Wait(Func<bool> until)
        {
            // Gives up after 40 seconds without failing, so the caller's later checks fail
            // instead. DoEvents keeps timers and UI events running while this waits on the UI
            // thread.
            DateTime deadline = DateTime.Now.AddSeconds(40);
            while (!until() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static int FolderOf(string content)
        {
            object folder = DatabaseManager.Instance.ExecuteScalar("select f_folder_id from t_message_mt where content='" + content + "'");
            // Returns 0 when no message has that content, so 0 means the message is not stored
            // yet.
            return folder == null ? 0 : Convert.ToInt32(folder);
        }

        static int Fixed(Folder.FolderType type)
        {
            return FolderManager.Instance.GetFixedFolder(type).ID;
        }

        // In the program: New SMS, written and sent, which runs Send & Receive.
        static void SendAndReceive(SmsPressForm main)
        {
            // The compose form's steps are set before the toolbar press that opens the form.
            ProgramStart.Play(delegate (SendMessageForm form)
            {
                ProgramStart.Find(form, "toTextBox").Text = "447700900123";
                ProgramStart.Find(form, "contentTextBox").Text = "0042";
                ProgramStart.PressTool(form, "toolBar", "Send");
            });
            ProgramStart.PressTool(main, "mainToolBar", "New SMS");
            // Both have to hold at once: the outbound message in Sent Items and the server's
            // stored message in the Inbox.
            Wait(delegate { return FolderOf("0042") == Fixed(Folder.FolderType.SentItems) && FolderOf("Are you open?") == Fixed(Folder.FolderType.Inbox); });
            // Then waits for the progress window to hide, so the run has ended before the results
            // are taken.
            Wait(delegate { return !MessageMTSender.Instance.senderForm.Visible; });
            // Stored as bools in the domain's data, which the test reads after Run returns.
            AppDomain.CurrentDomain.SetData("sent", FolderOf("0042") == Fixed(Folder.FolderType.SentItems));
            AppDomain.CurrentDomain.SetData("received", FolderOf("Are you open?") == Fixed(Folder.FolderType.Inbox));
        }

        [Fact]
        public void ANewMessageIsSentAndSendReceiveBringsTheInboundOnes()
        {
            fixture.Server.Store.Receive(ServerFixture.UserName, "447700900301", "", "Are you open?");
            AppDomain program = ProgramStart.Run(SendAndReceive, Key);

            Assert.Equal(true, program.GetData("sent"));
            Assert.Equal(true, program.GetData("received"));
            Assert.NotEqual(0, Convert.ToInt32(db.ExecuteScalar("select transaction_id from t_message_mt where content='0042'")));
            // The number typed into To was stored as a contact and linked to the sent message as
            // its recipient.
            Assert.Equal("447700900123", db.ExecuteScalar("select msisdn from t_contact where id in (select f_recipient_id from t_message_mt_recipient "
                + "where f_message_mt_id in (select id from t_message_mt where content='0042'))"));
        }

        // In the program: Send/Recv. stopped, its progress window closed at 100 %, then Send/Recv. again.
        static void StopAndClose(SmsPressForm main)
        {
            ProgramStart.PressTool(main, "mainToolBar", "Send/Recv.");
            // Taken right after the press, so this is the window of the run being stopped.
            ShowProgress stopped = MessageMTSender.Instance.senderForm;
            ProgramStart.Button(stopped, "Stop").PerformClick();
            // Button returns null until the window shows a Close button.
            Wait(delegate { return ProgramStart.Button(stopped, "Close") != null; });
            ProgramStart.Button(stopped, "Close").PerformClick();
            Application.DoEvents();
            // True when closing disposed the window, so the next run has to show its own.
            AppDomain.CurrentDomain.SetData("closed", stopped.IsDisposed);
            // Injects an inbound message at the configured baseURL while the program runs, so the
            // second run has something to receive.
            new WebClient().UploadString(RegistryManager.Instance.GetStringValue("baseURL", "", "") + "inject?user=" + ServerFixture.UserName + "&from=447700900303", "Still there?");
            ProgramStart.PressTool(main, "mainToolBar", "Send/Recv.");
            ShowProgress next = MessageMTSender.Instance.senderForm;
            // Checked right after the press, so it shows that the new run displays its progress
            // window.
            AppDomain.CurrentDomain.SetData("shown", next.Visible);
            Wait(delegate { return FolderOf("Still there?") != 0 && !next.Visible; });
            // Completed means the injected message reached the Inbox and the window hid again.
            AppDomain.CurrentDomain.SetData("completed", FolderOf("Still there?") == Fixed(Folder.FolderType.Inbox) && !next.Visible);
        }

        [Fact]
        public void AStoppedRunsProgressWindowClosesAndTheNextRunShowsItsOwn()
        {
            AppDomain program = ProgramStart.Run(StopAndClose, Key);

            Assert.Equal(true, program.GetData("closed"));
            Assert.Equal(true, program.GetData("shown"));
            Assert.Equal(true, program.GetData("completed"));
        }

        // In the program: Send/Recv., then the received message opened from the Inbox and replied to.
        static void OpenAndReply(SmsPressForm main)
        {
            ProgramStart.PressTool(main, "mainToolBar", "Send/Recv.");
            // Waits for 'Call me' to be stored and for the run to end before the Inbox is opened.
            Wait(delegate { return FolderOf("Call me") != 0 && !MessageMTSender.Instance.senderForm.Visible; });
            main.foldersTreeView.SelectedNode = FolderManager.Instance.GetFixedFolder(Folder.FolderType.Inbox).Node;
            Application.DoEvents();
            foreach (DocumentListViewItem item in ((ListView)ProgramStart.Find(main, "documentsListView")).Items)
                item.Selected = item.Document.Content.Text == "Call me";
            ProgramStart.Play(delegate (ViewMessageForm view)
            {
                AppDomain.CurrentDomain.SetData("shown", ProgramStart.Find(view, "contentTextBox").Text);
                // The reply form's steps are set up inside the view form's steps, before Reply is
                // pressed.
                ProgramStart.Play(delegate (SendMessageForm reply)
                {
                    AppDomain.CurrentDomain.SetData("to", ProgramStart.Find(reply, "toTextBox").Text);
                    reply.Close();
                });
                ProgramStart.PressTool(view, "toolBar", "Reply");
                view.Close();
            });
            // The list's double-click handler is private, so reflection calls it with a null
            // sender on the selected item.
            typeof(SmsPressForm).GetMethod("documentsListView_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
            // Returns once the reply form has recorded its To field.
            Wait(delegate { return AppDomain.CurrentDomain.GetData("to") != null; });
        }

        [Fact]
        public void AnOpenedInboxMessageIsMarkedReadAndItsReplyGoesToTheSender()
        {
            fixture.Server.Store.Receive(ServerFixture.UserName, "447700900302", "", "Call me");
            AppDomain program = ProgramStart.Run(OpenAndReply, Key);

            Assert.Equal("Call me", program.GetData("shown"));
            Assert.Equal("447700900302", program.GetData("to"));
            // Opening the message set its status to Read.
            Assert.Equal((int)MessageMTStatus.StatusType.Read, Convert.ToInt32(db.ExecuteScalar("select f_message_mt_status_id from t_message_mt where content='Call me'")));
        }
    }
}
