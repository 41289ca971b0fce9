/*
 * Runs the program's dialogs modally and plays the user's part from their Shown event, then reads
 * the results after ShowDialog as callers do. Run hooks that event, and Press clicks a named
 * button, which can close the dialog with its result. FolderNode builds folder tree nodes without
 * the database, and TypedContentTextBox feeds key messages straight to a content box's WndProc.
 * The cases cover the new-folder parent tree, the deliver-after time, rule conditions, proxy
 * settings and merge fields being deleted whole.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // The dialogs run modally as their callers run them; the user's part is played once the
    // dialog is shown, and the caller's reads follow ShowDialog.
    public class DialogTests
    {
        static void Press(Control parent, string button)
        {
            ((Button)ProgramStart.Find(parent, button)).PerformClick();
        }

        static DialogResult Run(Form dialog, Action user)
        {
            // The user's actions run inside the modal loop once the dialog is visible.
            dialog.Shown += delegate { user(); };
            return dialog.ShowDialog();
        }

        // A folder node as the main window's tree holds it. The folder is made without its
        // constructor, which counts the folder's messages in the database.
        static FolderTreeNode FolderNode(Type folderClass, int id, Folder.FolderType type, string name)
        {
            // GetUninitializedObject makes the subclass without running any constructor. The
            // private id, type and name fields declared on Folder are then set by reflection.
            Folder folder = (Folder)FormatterServices.GetUninitializedObject(folderClass);
            typeof(Folder).GetField("id", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(folder, id);
            typeof(Folder).GetField("type", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(folder, type);
            typeof(Folder).GetField("name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(folder, name);
            return new FolderTreeNode(folder);
        }

        [Fact]
        public void NewFolderGivesTheNameAndAParentAmongTheFoldersThatHoldFolders()
        {
            TreeView main = new TreeView();
            TreeNode root = FolderNode(typeof(RootFolder), 1, Folder.FolderType.Root, "SMS Messages");
            TreeNode inbox = FolderNode(typeof(MessageMOFolder), 7, Folder.FolderType.Inbox, "Inbox");
            main.Nodes.Add(root);
            root.Nodes.Add(FolderNode(typeof(DeletedItemsFolder), 2, Folder.FolderType.DeletedItems, "Deleted Items"));
            root.Nodes.Add(inbox);
            inbox.Nodes.Add(FolderNode(typeof(MessageMOFolder), 12, Folder.FolderType.Custom, "Orders"));
            main.SelectedNode = inbox;

            NewFolder dialog = new NewFolder();
            dialog.Activity = "add";
            dialog.LoadFolderTree(main);
            // From a main tree of root, Deleted Items, and Inbox holding Orders, the dialog builds
            // one top node. It preselects the folder whose Tag is "7", the Inbox selected in the
            // main tree.
            Assert.Equal(1, dialog.FolderTreeView.Nodes.Count);
            Assert.Equal("7", dialog.FolderTreeView.SelectedNode.Tag);

            DialogResult result = Run(dialog, delegate
            {
                dialog.tbFolderName.Text = "Customers ";
                // The first child of the dialog's top node has Tag "12", the Orders folder, which
                // becomes the chosen parent.
                dialog.FolderTreeView.SelectedNode = dialog.FolderTreeView.Nodes[0].Nodes[0];
                Press(dialog, "btnOK");
            });

            Assert.Equal(DialogResult.OK, result);
            // The trailing space typed into the name is gone once trimmed.
            Assert.Equal("Customers", dialog.tbFolderName.Text.Trim());
            Assert.Equal("12", dialog.FolderTreeView.SelectedNode.Tag.ToString());
        }

        [Fact]
        public void DeliverAfterDialogGivesTheChosenTimeAndLeavesTheOldValueAlone()
        {
            DeliverAfterSmsDateTime old = new DeliverAfterSmsDateTime();
            DeliverAfterDialog dialog = new DeliverAfterDialog();
            // Given old, the dialog must supply a new value on OK and leave old unset.
            dialog.DeliverAfter = old;

            DialogResult result = Run(dialog, delegate
            {
                ((CheckBox)ProgramStart.Find(dialog, "cbDeliverAfter")).Checked = true;
                ((DateTimePicker)ProgramStart.Find(dialog, "dtpDeliverAfter")).Value = new DateTime(2031, 3, 4, 18, 30, 45);
                Press(dialog, "btnOK");
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.True(dialog.DeliverAfter.DateTimeSet);
            // Seconds are dropped, so 18:30:45 comes back as 18:30:00.
            Assert.Equal(new DateTime(2031, 3, 4, 18, 30, 0), dialog.DeliverAfter.DateTime);
            Assert.False(old.DateTimeSet);
        }

        [Fact]
        public void FromLineConditionJoinsTheNumbersWithTheChosenLogic()
        {
            // The arguments are caption, current condition text, logic and negation.
            AddCondition dialog = new AddCondition("Where the From line", "contain '447700900001' or '447700900002'", "or", false);

            DialogResult result = Run(dialog, delegate
            {
                ((TextBox)ProgramStart.Find(dialog, "tbEntry")).Text = "447700900003";
                Press(dialog, "btnAdd");
                ((RadioButton)ProgramStart.Find(dialog, "rbAnd")).Checked = true;
                ((CheckBox)ProgramStart.Find(dialog, "cbNegate")).Checked = true;
                Press(dialog, "btnOK");
            });

            Assert.Equal(DialogResult.OK, result);
            // Switching to And rewrites every joiner, so "a or b" plus the added entry c becomes
            // "a and b and c". Negation is reported as chosen.
            Assert.Equal("contain '447700900001' and '447700900002' and '447700900003'", dialog.ConditionText);
            Assert.Equal("and", dialog.Logic);
            Assert.True(dialog.NegateCondition);
        }

        [Fact]
        public void OfficeHoursConditionKeepsTheStoredFormThatRulesMatchAgainst()
        {
            AddOfficeHours dialog = new AddOfficeHours("If a message comes outside", "0830,1745;Saturday,Sunday", "and", false);

            DialogResult result = Run(dialog, delegate
            {
                ((CheckBox)ProgramStart.Find(dialog, "cbSaturday")).Checked = false;
                Press(dialog, "btnOK");
            });

            Assert.Equal(DialogResult.OK, result);
            // Only the unticked Saturday is dropped from "0830,1745;Saturday,Sunday". The hours
            // part and Sunday keep the same stored form.
            Assert.Equal("0830,1745;Sunday", dialog.ConditionText);
            Assert.Equal("and", dialog.Logic);
        }

        [Fact]
        public void ProxySettingGivesTheEnteredProxyWithoutCredentialsUnlessAuthenticating()
        {
            Form options = new Form();
            CtrlProxySetting control = new CtrlProxySetting();
            options.Controls.Add(control);
            // Showing the form creates the control's handles before the fields are filled.
            options.Show();
            ((CheckBox)ProgramStart.Find(control, "cbUseProxy")).Checked = true;
            ((TextBox)ProgramStart.Find(control, "tbServer")).Text = "proxy.example";
            ((TextBox)ProgramStart.Find(control, "tbPort")).Text = "8080";
            ((TextBox)ProgramStart.Find(control, "tbUsername")).Text = "someone";

            // PopulateValues copies the fields into control.proxy.
            control.PopulateValues();
            options.Close();

            string message;
            Assert.True(control.proxy.ValidateProxySettings(out message));
            // Round-trips through ToString and LoadProxySettings as a stored setting would. The
            // username typed without authentication ticked is not kept.
            HttpProxy saved = HttpProxy.LoadProxySettings(control.proxy.ToString());
            Assert.True(saved.UseProxy);
            Assert.Equal("proxy.example", saved.ProxyIP);
            Assert.Equal("8080", saved.ProxyPort);
            Assert.False(saved.Authenticate);
            Assert.Equal("", control.proxy.Username);
        }

        class TypedContentTextBox : ContentTextBox
        {
            public void Press(Keys key, char typed)
            {
                // Sends key-down, then the character unless typed is '\0', then key-up, in the
                // order Windows posts them. They go to WndProc directly rather than through the
                // message queue.
                Send(0x0100, (int)key);
                if (typed != '\0')
                    Send(0x0102, typed);
                Send(0x0101, (int)key);
            }

            void Send(int message, int key)
            {
                // Handle exists because the box is shown on a form before Press is called.
                Message m = Message.Create(Handle, message, (IntPtr)key, IntPtr.Zero);
                WndProc(ref m);
            }
        }

        [Fact]
        public void ContentTextBoxRemovesAMergeFieldWholeInsteadOfEditingIt()
        {
            Form compose = new Form();
            TypedContentTextBox content = new TypedContentTextBox();
            compose.Controls.Add(content);
            compose.Show();
            // As the compose window handles Protected.
            content.Protected += delegate { MergeFieldManager.Instance.DeleteMergeFieldFromRichTextBox(content); };

            content.Text = "Hi {First Name}, bye";
            // "{First Name}" runs from index 3 to 14, so index 7 is inside it. Typing there
            // removes the whole field, leaving "Hi , bye".
            content.Select(7, 0);
            content.Press(Keys.X, 'x');
            Assert.Equal("Hi , bye", content.Text);

            content.Text = "Hi {First Name}, bye";
            // Index 15 is just after the closing brace, and Backspace there also removes the whole
            // field.
            content.Select(15, 0);
            content.Press(Keys.Back, '\b');
            Assert.Equal("Hi , bye", content.Text);

            // Outside any field, typing inserts as usual.
            content.Select(0, 0);
            content.Press(Keys.A, 'A');
            Assert.Equal("AHi , bye", content.Text);
            compose.Close();
        }
    }
}
