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
    // The program's start as Main runs it once its checks have passed (StartApp, on the test thread),
    // against the server stand-in, for a product that is not activated. A user leaves the activation
    // wizard, answers the program's questions, does the test's part once the main window has loaded,
    // and leaves by File > Exit; the run returns when the program's own exit path has ended it.
    public static class ProgramStart
    {
        static IEnumerable<Form> OpenForms()
        {
            List<Form> open = new List<Form>();
            lock (Application.OpenForms)
                foreach (Form form in Application.OpenForms)
                    open.Add(form);
            return open;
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

        // the item of the shown menu bar, as the user finds it
        public static ToolStripItem MenuItem(Control window, string menu, string item)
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

        // Runs the program's start; inWindow is called once on the loaded main window, with the
        // program's message loop running. The user acts after the timer's tick has returned (a tick
        // that opened a dialog would hold the timer back while the dialog is open).
        public static SmsPressForm Run(Action<SmsPressForm> inWindow)
        {
            RegistryManager.Instance.writeIntoFile("ActivationKey", "");
            App.inexit = false;
            // the program's folder as e-txt.exe's domain gives it (the test domain's lacks the trailing separator)
            ixmeVan.AutoUpgrade.etxtAppPath = Path.GetDirectoryName(typeof(SmsPressForm).Assembly.Location) + Path.DirectorySeparatorChar;
            Exception failed = null;
            bool leftWizard = false, askedHttps = false, done = false;
            List<Form> answered = new List<Form>();
            DateTime until = DateTime.Now.AddMinutes(1);
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
            user.Interval = 100;
            user.Tick += delegate
            {
                foreach (Form form in OpenForms())
                {
                    if (answered.Contains(form) || !form.IsHandleCreated)
                        continue;
                    if (form is ProductActivationWizardDialog)
                    {
                        answered.Add(form);
                        form.BeginInvoke((MethodInvoker)form.Close);
                    }
                    else if (form.GetType().Name == "MessageBoxForm" && Button(form, "Yes") != null)
                    {
                        // "Are you sure you want to leave the Wizard?", then the offer to switch from https to http
                        answered.Add(form);
                        askedHttps = leftWizard;
                        leftWizard = true;
                        form.BeginInvoke((MethodInvoker)Button(form, "Yes").PerformClick);
                    }
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        // no other message is expected on the way
                        answered.Add(form);
                        failed = failed ?? new Exception("Message: " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.BeginInvoke((MethodInvoker)Button(form, "OK").PerformClick);
                    }
                }
                SmsPressForm main = App.Instance.SmsPressForm;
                if (DateTime.Now > until)
                {
                    // the start did not come as far as the user's part: leave it (the test fails)
                    until = DateTime.MaxValue;
                    failed = failed ?? new TimeoutException("leftWizard " + leftWizard + ", askedHttps " + askedHttps + ", done " + done);
                    Application.Exit();
                }
                if (!done && askedHttps && main != null && main.Visible)
                {
                    done = true;
                    main.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            inWindow(main);
                            MenuItem(main, "File", "Exit").PerformClick();
                        }
                        catch (Exception e)
                        {
                            failed = e;
                        }
                    });
                }
            };
            user.Start();
            try
            {
                typeof(SmsPressForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            finally
            {
                user.Stop();
                user.Dispose();
            }
            if (failed != null)
                throw failed;
            return App.Instance.SmsPressForm;
        }
    }

    [Collection("Program")]
    public class StartTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture fixture;

        public StartTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static List<string> Texts(TreeNodeCollection nodes)
        {
            List<string> texts = new List<string>();
            foreach (TreeNode node in nodes)
                texts.Add(node.Text);
            return texts;
        }

        [Fact]
        public void StartShowsTheMainWindowWithTheFoldersFromTheDatabaseAndTheContactsNode()
        {
            List<string> folders = null;
            TreeNode contacts = null;
            SmsPressForm main = ProgramStart.Run(delegate (SmsPressForm window)
            {
                TreeNode root = window.foldersTreeView.Nodes[0];
                folders = Texts(root.Nodes[1].Nodes);
                contacts = window.ContactNode;
            });

            Assert.Equal(new[] { "Deleted Items", "Drafts", "Outbox", "Sent Items", "Inbox" }, folders.ToArray());
            Assert.NotNull(contacts);
            Assert.True(main.IsDisposed);
            Thread worker = (Thread)typeof(MessageMTSender).GetField("senderThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MessageMTSender.Instance);
            Assert.False(worker.IsAlive);
        }
    }
}
