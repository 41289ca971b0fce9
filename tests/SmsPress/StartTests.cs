using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // The program's start as it runs (Main), against the server stand-in, for a product that is not
    // activated: in a domain of its own, whose settings are e-txt.exe.config as the program's are. A
    // user leaves the activation wizard, answers the program's questions, does the test's part once
    // the main window has loaded, and leaves by File > Exit. The run returns when the program's own
    // exit path has ended it: its window closed and its worker thread stopped. Its finders of
    // controls serve the other tests of the program's windows too.
    public static class ProgramStart
    {
        public static List<Form> OpenForms()
        {
            List<Form> open = new List<Form>();
            foreach (Form form in Application.OpenForms)
                open.Add(form);
            return open;
        }

        public static Control Find(Control parent, string name)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.Name == name)
                    return child;
                Control found = Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        // a button of the named toolbar of the form
        public static void PressTool(Control form, string bar, string text)
        {
            foreach (ToolStripItem button in ((ToolStrip)Find(form, bar)).Items)
                if (button.Text == text)
                    button.PerformClick();
        }

        public static Button Button(Control parent, string text)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is Button && child.Text.Replace("&", "") == text)
                    return (Button)child;
                Button found = Button(child, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        // A user who plays the first shown form of type T, from the tick after it shows.
        public static System.Windows.Forms.Timer Play<T>(Action<T> play) where T : Form
        {
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
            user.Interval = 100;
            user.Tick += delegate
            {
                foreach (Form form in OpenForms())
                    if (form is T && form.Visible)
                    {
                        user.Stop();
                        form.BeginInvoke((MethodInvoker)delegate { play((T)form); });
                    }
            };
            user.Start();
            return user;
        }

        // what a message box says
        static string Text(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        // the item of the shown menu bar, as the user finds it
        static ToolStripItem MenuItem(Control window, string menu, string item)
        {
            foreach (Control child in window.Controls)
            {
                if (child is TD.SandBar.MenuBar && child.Visible)
                    foreach (ToolStripItem top in ((ToolStrip)child).Items)
                        if (top.Text.Replace("&", "") == menu)
                            foreach (ToolStripItem sub in ((ToolStripMenuItem)top).DropDownItems)
                                if (sub.Text.Replace("&", "") == item)
                                    return sub;
                ToolStripItem found = MenuItem(child, menu, item);
                if (found != null)
                    return found;
            }
            return null;
        }

        // inWindow, a static method, runs in the program's domain on its loaded main window, with the
        // program's message loop running; it hands its findings back through AppDomain.SetData.
        public static AppDomain Run(Action<SmsPressForm> inWindow)
        {
            return Run(inWindow, "");
        }

        // The same with the stored activation key the program starts with.
        public static AppDomain Run(Action<SmsPressForm> inWindow, string activationKey)
        {
            string key = RegistryManager.Instance.GetStringValue("ActivationKey", "", "");
            RegistryManager.Instance.writeIntoFile("ActivationKey", activationKey);
            string dir = Path.GetDirectoryName(typeof(SmsPressForm).Assembly.Location) + Path.DirectorySeparatorChar;
            AppDomain program = AppDomain.CreateDomain("e-txt", null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = Path.Combine(dir, "e-txt.exe.config") });
            program.SetData("inWindow", inWindow);
            program.SetData("activated", activationKey != "");
            try
            {
                program.DoCallBack(Start);
            }
            finally
            {
                RegistryManager.Instance.writeIntoFile("ActivationKey", key);
            }
            if (program.GetData("failed") != null)
                throw new Exception((string)program.GetData("failed"));
            return program;
        }

        // In the program's domain. The user acts after the timer's tick has returned (a tick that
        // opened a dialog would hold the timer back while the dialog is open).
        static void Start()
        {
            Action<SmsPressForm> inWindow = (Action<SmsPressForm>)AppDomain.CurrentDomain.GetData("inWindow");
            string failed = null;
            // The https probe's question comes from a background thread: surely on the wizard's way, and in
            // an activated start mostly as the main window loads. The user acts after it (a message box's
            // loop on another thread can lock Mono's X11 driver while the user's part runs), or, activated,
            // 3 s after the load without it.
            bool activated = (bool)AppDomain.CurrentDomain.GetData("activated"), askedHttps = false, done = false, leaving = false;
            int ticks = 0, loaded = 0;
            List<Form> answered = new List<Form>();
            DateTime until = DateTime.Now.AddMinutes(1);
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
            user.Interval = 100;
            user.Tick += delegate
            {
                // a message box of a background thread may miss its first answer: it is answered again
                if (++ticks % 50 == 0)
                    answered.RemoveAll(delegate (Form f) { return f.GetType().Name == "MessageBoxForm"; });
                foreach (Form form in OpenForms())
                {
                    if (answered.Contains(form) || !form.IsHandleCreated || !form.Visible)
                        continue;
                    answered.Add(form);
                    if (form is ProductActivationWizardDialog)
                        form.BeginInvoke((MethodInvoker)form.Close);
                    else if (form.GetType().Name == "MessageBoxForm" && Button(form, "Yes") != null)
                    {
                        // "Are you sure you want to leave the Wizard?", the offer to switch from https to http
                        askedHttps |= Text(form).Contains("Secure Channel");
                        form.BeginInvoke((MethodInvoker)Button(form, "Yes").PerformClick);
                    }
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        // no other message is expected on the way
                        failed = failed ?? "Message: " + Text(form);
                        form.BeginInvoke((MethodInvoker)Button(form, "OK").PerformClick);
                    }
                    else
                        answered.Remove(form);
                }
                SmsPressForm main = App.Instance.SmsPressForm;
                if (DateTime.Now > until)
                {
                    // the program did not come as far as the user's part, or did not end: leave it (the test fails)
                    until = DateTime.MaxValue;
                    failed = failed ?? "Timed out: done " + done + ", open:";
                    foreach (Form form in OpenForms())
                        failed += " " + form.GetType().Name + (form.Visible ? "" : " (hidden)") + (form.GetType().Name == "MessageBoxForm" ? "[" + Text(form) + "]" + answered.Contains(form) : "");
                    Application.Exit();
                }
                bool loadedNow = !done && main != null && main.Visible && OpenForms().TrueForAll(delegate (Form f) { return f == main || !f.Visible; });
                if (loadedNow && loaded == 0)
                    loaded = ticks;
                if (loadedNow && (askedHttps || (activated && ticks - loaded >= 30)))
                {
                    // the window has loaded: the test's part, then File > Exit
                    done = true;
                    main.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            inWindow(main);
                        }
                        catch (Exception e)
                        {
                            failed = e.ToString();
                        }
                        leaving = true;
                        MenuItem(main, "File", "Exit").PerformClick();
                    });
                }
                // again should a question of the program's (the https probe's, in the background) have held it off
                if (leaving && ticks % 50 == 0 && !main.IsDisposed && main.Enabled && !OpenForms().Exists(delegate (Form f) { return f.GetType().Name == "MessageBoxForm"; }))
                    main.BeginInvoke((MethodInvoker)MenuItem(main, "File", "Exit").PerformClick);
            };
            user.Start();
            typeof(SmsPressForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            user.Stop();
            Thread worker = (Thread)typeof(MessageMTSender).GetField("senderThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MessageMTSender.Instance);
            if (failed == null && (!App.Instance.SmsPressForm.IsDisposed || worker.IsAlive))
                failed = "The program did not end: window disposed " + App.Instance.SmsPressForm.IsDisposed + ", worker alive " + worker.IsAlive;
            AppDomain.CurrentDomain.SetData("failed", failed);
        }
    }

    [Collection("Program")]
    public class StartTests
    {
        static void ReadTree(SmsPressForm window)
        {
            List<string> folders = new List<string>();
            foreach (TreeNode node in window.foldersTreeView.Nodes[0].Nodes[1].Nodes)
                folders.Add(((FolderTreeNode)node).Folder.Name);
            AppDomain.CurrentDomain.SetData("folders", string.Join(",", folders.ToArray()));
            AppDomain.CurrentDomain.SetData("contacts", window.ContactNode == null ? null : window.ContactNode.Text);
            // as the program reloads it once contacts change: in place of the one there
            window.LoadContactNode();
            int shown = 0;
            foreach (TreeNode node in window.foldersTreeView.Nodes[0].Nodes)
                if (node.Text.StartsWith("General Contacts"))
                    shown++;
            AppDomain.CurrentDomain.SetData("contactNodes", shown);
        }

        [Fact]
        public void StartShowsTheMainWindowWithTheFoldersFromTheDatabaseAndTheContactsNode()
        {
            AppDomain program = ProgramStart.Run(ReadTree);

            Assert.Equal("Deleted Items,Drafts,Outbox,Sent Items,Inbox", program.GetData("folders"));
            Assert.StartsWith("General Contacts", (string)program.GetData("contacts"));
            Assert.Equal(1, program.GetData("contactNodes"));
        }

        static void ReadKey(SmsPressForm window)
        {
            AppDomain.CurrentDomain.SetData("key", RegistryManager.Instance.GetStringValue("ActivationKey", "", ""));
            AppDomain.CurrentDomain.SetData("activated", App.Instance.User.IsProductActivated);
        }

        [Fact]
        public void AStoredUserTheServerDoesNotKnowIsDeactivatedAtTheStart()
        {
            AppDomain program = ProgramStart.Run(ReadKey, Common.EncodeActivationKey(ServerFixture.ProductKey, "nobody01", "secret01", "No", "Body", ""));

            Assert.Equal("", program.GetData("key"));
            Assert.Equal(false, program.GetData("activated"));
        }

        [Fact]
        public void AnActivatedStartKeepsTheUserAndTakesTheServersStamps()
        {
            string key = Common.EncodeActivationKey(ServerFixture.ProductKey, ServerFixture.UserName, ServerFixture.Password, "Test", "User", "");
            AppDomain program = ProgramStart.Run(ReadKey, key);

            Assert.Equal(key, program.GetData("key"));
            Assert.Equal(true, program.GetData("activated"));
            Assert.Equal("1", DatabaseManager.Instance.ExecuteScalar("select timestamp_value from t_timestamp where timestamp_name='countrycode'"));
        }
    }
}
