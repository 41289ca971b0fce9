/*
 * Drives the address book and the template organiser through their own toolbars and buttons while
 * a timer acts as the user. User polls the open forms. It lets each test's delegate fill in and
 * confirm the dialogs it recognises, and it answers any other message box with Yes or OK. FindNode
 * locates tree entries by the start of their text. Each test seeds rows through DatabaseManager,
 * triggers the UI, then checks both the tables and the views. The timer is started before the
 * action that opens a modal dialog and is stopped in finally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // The address book as Tools > Organise Contacts opens it and the message templates as Tools >
    // Organise Message Templates opens them, driven through their toolbar and buttons. A user plays
    // the dialogs they open: fills them in and answers Yes.
    public class ContactsTests
    {
        /// <summary>
        /// Each test instance gets its own DatabaseManager from TestDatabase.Open, and the SQL
        /// below runs through it.
        /// </summary>
        readonly DatabaseManager db = TestDatabase.Open();

        public ContactsTests()
        {
            // Merge fields are initialised for every test, but Preferences is only created when
            // none exists, so a Preferences object set earlier is kept.
            MergeFieldManager.Instance.Initialize();
            if (App.Pref == null)
                App.Pref = new Preferences();
        }

        // Plays each dialog from the tick after it shows (play returns true when it took the form)
        // and answers a message with Yes (or OK). Clicks are posted, so that no dialog opens inside
        // the timer's tick (which would hold the timer back while it is open).
        static Timer User(Func<Form, bool> play)
        {
            // seen holds forms already noticed once and answered holds those already acted on.
            // Both live as long as the timer, so no form is acted on twice.
            List<Form> seen = new List<Form>(), answered = new List<Form>();
            Timer user = new Timer();
            user.Interval = 100;
            user.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    open.Add(form);
                foreach (Form form in open)
                {
                    // A form's first sighting only records it, so it is played on a later tick, at
                    // least 100 ms after.
                    if (!seen.Contains(form))
                        seen.Add(form);
                    else if (answered.Contains(form))
                        continue;
                    else if (play(form))
                        answered.Add(form);
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        answered.Add(form);
                        // Button returns null when the box has no Yes, and ?? then falls back to
                        // OK. The click is queued on the box's thread with BeginInvoke.
                        form.BeginInvoke((MethodInvoker)(ProgramStart.Button(form, "Yes") ?? ProgramStart.Button(form, "OK")).PerformClick);
                    }
                }
            };
            user.Start();
            return user;
        }

        /// <summary>
        /// Depth-first search that returns the first node whose text starts with text, or null when
        /// none does.
        /// </summary>
        static TreeNode FindNode(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text.StartsWith(text))
                    return node;
                TreeNode found = FindNode(node.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void TheAddressBookAddsToTheGroupAndDeletesAPageOfItsContacts()
        {
            // A group named Team under group 1; its id is read back just after as the largest
            // group_id.
            db.ExecSQLNoRec("insert into t_group(parentgroup_id,groupname,deleted) values(1,'Team'," + db.GetTrueFalseValue(false) + ")");
            int team = Convert.ToInt32(db.ExecuteScalar("select max(group_id) from t_group"));
            // The recursive CTE counts i from 1 to 1001, giving 1001 contacts named Pg with
            // numbers 447700950001 to 447700951001, which are all linked to Team next.
            db.ExecSQLNoRec("with recursive n(i) as (select 1 union all select i+1 from n where i<1001) insert into t_contact(first_name,msisdn,deleted) select 'Pg', 447700950000+i, 0 from n");
            db.ExecSQLNoRec("insert into t_groupcontacts(group_id,contact_id) select " + team + ", id from t_contact where first_name='Pg'");
            // The user and the main window are built only when absent, so whichever test runs
            // first sets them up for the rest.
            if (App.Instance.User == null)
            {
                RegistryManager.Instance.writeIntoFile("ActivationKey", "");
                App.Instance.User = new User();
            }
            if (App.Instance.SmsPressForm == null)
            {
                // as the start makes it, for the tests after this one too
                new SmsPressForm();
                FolderManager.Instance.LoadAllFolders();
            }
            // Plays the new-contact dialog by typing a number and a name and pressing OK, and the
            // removal prompt by choosing Delete Contact. Any other form is left to the message-box
            // handling in User.
            Timer user = User(delegate (Form form)
            {
                if (form is ContactPropertiesDialog)
                {
                    ProgramStart.Find(form, "msisdnTextBox").Text = "447700949999";
                    ProgramStart.Find(form, "firstNameTextBox").Text = "Zoe";
                    form.BeginInvoke((MethodInvoker)((Button)ProgramStart.Find(form, "okButton")).PerformClick);
                }
                else if (form is Melbevik.SmsPress.Forms.AskContactRemovalMode)
                    form.BeginInvoke((MethodInvoker)ProgramStart.Button(form, "Delete Contact").PerformClick);
                else
                    return false;
                return true;
            });
            // Tools > Organise Contacts
            Common.ShowAddressForm();
            // Common.Addr is the address book that ShowAddressForm opened; finally disposes of it
            // whatever the asserts do.
            frmAddressBook book = Common.Addr;
            try
            {
                TreeView tree = (TreeView)ProgramStart.Find(book, "treeView1");
                ListView list = (ListView)ProgramStart.Find(book, "recipientsListView");
                ContactPager pager = (ContactPager)ProgramStart.Find(book, "pager");
                // New Contact adds to the group selected in the tree, so Team must be selected
                // before the tool is pressed.
                tree.SelectedNode = FindNode(tree.Nodes, "Team");
                ProgramStart.PressTool(book, "toolBar1", "New Contact");
                // Exactly one Zoe linked to Team proves the new contact joined the selected group.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from t_contact c inner join t_groupcontacts g on g.contact_id=c.id where g.group_id=" + team + " and c.first_name='Zoe'")));

                // Selecting the first node and then Team again reloads the list, now with Zoe
                // included: 1001 Pg plus 1 Zoe gives the pager's 1002.
                tree.SelectedNode = tree.Nodes[0];
                tree.SelectedNode = FindNode(tree.Nodes, "Team");
                Assert.Equal(1002, pager.Count());
                // Selects the first 1000 rows, so the list must show at least that many.
                for (int i = 0; i < 1000; i++)
                    list.Items[i].Selected = true;
                // The removal prompt that Delete opens is answered with Delete Contact by the
                // timer.
                ProgramStart.PressTool(book, "toolBar1", "Delete");

                // Deleted contacts are flagged deleted=1 rather than removed. 1000 of the 1002 are
                // flagged, which leaves 2 in both the pager and the list.
                Assert.Equal(1000, Convert.ToInt32(db.ExecuteScalar("select count(*) from t_contact where first_name in ('Pg','Zoe') and deleted=1")));
                Assert.Equal(2, pager.Count());
                Assert.Equal(2, list.Items.Count);
            }
            finally
            {
                // Stopping the timer first keeps it from acting on forms opened by later tests.
                user.Stop();
                book.Dispose();
            }
        }

        [Fact]
        public void OrganisingTemplatesAddsRenamesAndDeletesOne()
        {
            db.ExecSQLNoRec("insert into t_from(smsfrom,ismobile,isdirty) values('TestCo'," + db.GetTrueFalseValue(false) + "," + db.GetTrueFalseValue(false) + ")");
            EditMessageMTTemplateDialog organise = new EditMessageMTTemplateDialog();
            organise.EditMode = EditMessageMTTemplateDialog.EditModeType.Organise;
            // The name box shows the current template, and its text is read after each nested
            // dialog closes.
            ComboBox names = (ComboBox)ProgramStart.Find(organise, "templateNameComboBox");
            string added = null, renamed = null;
            // Fills in the nested EditMessageMTTemplateDialog, not the organiser itself. added is
            // still null during New, so that dialog gets "Opening", and the one opened by Edit
            // gets "Hours".
            Timer user = User(delegate (Form form)
            {
                EditMessageMTTemplateDialog nested = form as EditMessageMTTemplateDialog;
                if (nested == null || nested == organise)
                    return false;
                ((TextBox)ProgramStart.Find(nested, "templateNameTextBox")).Text = added == null ? "Opening" : "Hours";
                ProgramStart.Find(nested, "contentTextBox").Text = "We open at nine";
                nested.BeginInvoke((MethodInvoker)((Button)ProgramStart.Find(nested, "okButton")).PerformClick);
                return true;
            });
            // Runs inside the organiser's modal loop. Reading names.Text after each click relies
            // on that click having finished its nested dialog before returning.
            organise.Shown += delegate
            {
                ((Button)ProgramStart.Find(organise, "newButton")).PerformClick();
                added = names.Text;
                ((Button)ProgramStart.Find(organise, "editButton")).PerformClick();
                renamed = names.Text;
                ((Button)ProgramStart.Find(organise, "deleteButton")).PerformClick();
                // The timer answers the confirmation that Delete raises with Yes; Close then ends
                // ShowDialog.
                organise.Close();
            };
            try
            {
                organise.ShowDialog();
            }
            finally
            {
                user.Stop();
            }

            Assert.Equal("Opening", added);
            Assert.Equal("Hours", renamed);
            // No undeleted Opening or Hours row remains, yet the Hours row still holds its
            // content. Edit renamed the template and kept its text, and Delete flagged the row
            // rather than removing it.
            Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("select count(*) from t_message_mt_template where deleted=0 and name in ('Opening','Hours')")));
            Assert.Equal("We open at nine", db.ExecuteScalar("select content from t_message_mt_template where name='Hours'"));
        }
    }
}
