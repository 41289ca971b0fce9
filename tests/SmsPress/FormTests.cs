/*
 * Opens the program's dialogs modally: the import and export wizards, merge-field renaming,
 * contact cleaning, message rules, signature, login, the user list and database settings. Each
 * test plays the user's input once its dialog is shown, then checks the database, the settings or
 * the returned DialogResult. Run is the shared driver: it hooks the dialog's Shown event to the
 * user action and polls the open forms with a timer, so each message box the form raises is closed
 * with a fixed answer. AddContact and RuleEditor seed rows directly with SQL before a dialog reads
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // The forms as their callers open them (ShowDialog, then the caller reads the result or the
    // database); the user's part is played once the form shows. The message boxes the forms raise
    // are read and answered as the user would.
    public class FormTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs once per test.
        /// </summary>
        readonly DatabaseManager db = TestDatabase.Open();

        public FormTests()
        {
            // Runs before any dialog is built, so the merge fields are loaded when a form lists
            // them. The rename test expects custom field 1 to start out named Subject.
            MergeFieldManager.Instance.Initialize();
        }

        static void Press(Control parent, string button)
        {
            ((Button)ProgramStart.Find(parent, button)).PerformClick();
        }

        static void Type(Control parent, string textBox, string text)
        {
            ((TextBox)ProgramStart.Find(parent, textBox)).Text = text;
        }

        /// <summary>
        /// Shows the dialog modally and returns its result. The WinForms timer ticks every 100 ms
        /// on the UI thread inside the modal loops, and it iterates over a copy of OpenForms
        /// because answered boxes close and leave that collection. Message boxes are recognised
        /// only by the type name MessageBoxForm, and all of them get the same answer. The user
        /// action runs from Shown, so the controls exist, and the timer is stopped in finally even
        /// if ShowDialog throws.
        /// </summary>
        static DialogResult Run(Form dialog, Action user, DialogResult answer = DialogResult.OK)
        {
            Timer reader = new Timer();
            reader.Interval = 100;
            reader.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    open.Add(form);
                foreach (Form form in open)
                    if (form.GetType().Name == "MessageBoxForm")
                        form.DialogResult = answer;
            };
            dialog.Shown += delegate { user(); };
            reader.Start();
            try
            {
                // A message box raised during the user action blocks that action until the timer
                // answers it, so the action resumes after the box is gone.
                return dialog.ShowDialog();
            }
            finally
            {
                reader.Stop();
            }
        }

        /// <summary>
        /// Writes the text to a new GUID-named .csv in the temp folder; the caller deletes it.
        /// </summary>
        static string WriteFile(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            File.WriteAllText(path, text);
            return path;
        }

        // The user App.Initialize makes at start-up, from a settings file without an activation.
        static User StartUser()
        {
            // An empty ActivationKey is written first, so the User built next starts from that
            // state.
            RegistryManager.Instance.writeIntoFile("ActivationKey", "");
            return new User();
        }

        int AddContact(string firstName, string msisdn)
        {
            // Inserts with deleted set to the database's own false value from GetTrueFalseValue.
            // It returns the largest id, which is this row as long as nothing else inserts in
            // between.
            db.ExecSQLNoRec("insert into t_contact(first_name,msisdn,deleted) values('" + firstName + "','" + msisdn + "'," + db.GetTrueFalseValue(false) + ")");
            return (int)db.ExecuteScalar("select max(id) from t_contact");
        }

        [Fact]
        public void ImportWizardAddsTheNewNumbersOfTheFileToTheGroup()
        {
            // Seeds the number that Bob's row repeats, so the count of 1 below shows that the
            // import did not duplicate it.
            AddContact("Known", "447700900601");
            // Ann's row fills every column, Bob repeats a known number and NoNumber has no msisdn.
            // The asserts expect only Ann to be added, with her Time value landing in
            // custom_field_1.
            string path = WriteFile("First_Name,Last_Name,msisdn,Time\nAnn,Lee,447700900602,9am\nBob,,447700900601,\nNoNumber,X,,\n");
            frmImportWizard wizard = new frmImportWizard();

            DialogResult result = Run(wizard, delegate
            {
                Type(wizard, "tbFile", path);
                // The first press leaves the file page and the second leaves the matching page,
                // where the second test works with lvMap.
                Press(wizard, "nextButton");
                Press(wizard, "nextButton");
                ((CheckBox)ProgramStart.Find(wizard, "cbAddToGroup")).Checked = true;
                ((ComboBox)ProgramStart.Find(wizard, "cmbGroup")).SelectedValue = 1;
                Press(wizard, "finishButton");
            });
            File.Delete(path);

            Assert.Equal(DialogResult.OK, result);
            DataTable ann = db.ExecTable("select id, last_name, custom_field_1 from t_contact where msisdn='447700900602'");
            Assert.Single(ann.Rows);
            Assert.Equal("Lee", ann.Rows[0]["last_name"]);
            Assert.Equal("9am", ann.Rows[0]["custom_field_1"]);
            // Ann, the only new contact, is linked to group 1.
            Assert.Equal(1, db.ExecuteScalar("select count(*) from t_groupcontacts where group_id=1 and contact_id=" + ann.Rows[0]["id"]));
            Assert.Equal(1, db.ExecuteScalar("select count(*) from t_contact where msisdn='447700900601'"));
            // A row with an empty number adds no contact.
            Assert.Equal(0, db.ExecuteScalar("select count(*) from t_contact where first_name='NoNumber'"));
        }

        [Fact]
        public void ImportWizardSavesAMatchingAndAppliesItToTheNextFile()
        {
            string first = WriteFile("Name,Phone\nCarl,447700900611\n");
            string second = WriteFile("Name,Phone\nDina,447700900612\n");
            frmImportWizard wizard = new frmImportWizard();
            Run(wizard, delegate
            {
                Type(wizard, "tbFile", first);
                Press(wizard, "nextButton");
                ListView map = (ListView)ProgramStart.Find(wizard, "lvMap");
                ComboBox column = (ComboBox)ProgramStart.Find(wizard, "cmbColumn");
                // Each map entry is selected on its own before its column is picked, so the choice
                // goes to that entry only. The asserts show Name ending up in first_name and Phone
                // in msisdn.
                map.Items[0].Selected = true;
                column.SelectedItem = "Name";
                map.Items[0].Selected = false;
                map.Items[4].Selected = true;
                column.SelectedItem = "Phone";
                // Naming the matching lets it be stored; the second wizard looks it up by this
                // name in cmbSavedMap.
                Type(wizard, "tbMapName", "Phone list");
                Press(wizard, "nextButton");
                Press(wizard, "finishButton");
            });

            // A new wizard keeps nothing of the first matching in the form, so only the saved
            // matching can map Dina's file.
            wizard = new frmImportWizard();
            DialogResult result = Run(wizard, delegate
            {
                Type(wizard, "tbFile", second);
                Press(wizard, "nextButton");
                ComboBox saved = (ComboBox)ProgramStart.Find(wizard, "cmbSavedMap");
                // The items are DataRowViews; the loop selects the row whose importmapname matches
                // the name given above.
                for (int i = 0; i < saved.Items.Count; i++)
                    if (((DataRowView)saved.Items[i])["importmapname"].ToString() == "Phone list")
                        saved.SelectedIndex = i;
                Press(wizard, "nextButton");
                Press(wizard, "finishButton");
            });
            File.Delete(first);
            File.Delete(second);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Carl", db.ExecuteScalar("select first_name from t_contact where msisdn='447700900611'"));
            // Dina's name can reach first_name only through the saved matching, because this
            // wizard got no manual matching.
            Assert.Equal("Dina", db.ExecuteScalar("select first_name from t_contact where msisdn='447700900612'"));
        }

        [Fact]
        public void ExportWizardWritesTheGroupsContactsUnderTheNamesTheImportMatches()
        {
            // A new top-level group (parent 0) that holds only Eve. Outside stays out of the group
            // and must not appear in the file.
            db.ExecSQLNoRec("insert into t_group(parentgroup_id,groupname,deleted) values(0,'Export group'," + db.GetTrueFalseValue(false) + ")");
            int group = (int)db.ExecuteScalar("select max(group_id) from t_group");
            int eve = AddContact("Eve", "447700900621");
            db.ExecSQLNoRec("update t_contact set custom_field_1='noon' where id=" + eve);
            db.ExecSQLNoRec("insert into t_groupcontacts(group_id,contact_id) values(" + group + "," + eve + ")");
            AddContact("Outside", "447700900622");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            frmExportWizard wizard = new frmExportWizard();

            DialogResult result = Run(wizard, delegate
            {
                ((RadioButton)ProgramStart.Find(wizard, "rbGroup")).Checked = true;
                ((ComboBox)ProgramStart.Find(wizard, "cmbGroup")).SelectedValue = group;
                CheckedListBox fields = (CheckedListBox)ProgramStart.Find(wizard, "clbFields");
                for (int i = 0; i < fields.Items.Count; i++)
                    fields.SetItemChecked(i, i == 0 || i == 4 || i == 6);
                Press(wizard, "nextButton");
                Type(wizard, "tbFile", path);
                Press(wizard, "finishButton");
            });

            Assert.Equal(DialogResult.OK, result);
            // Every value is written in quotes, and the header uses the same names as the import
            // file in the first test.
            Assert.Equal(new string[] { "\"First_Name\",\"msisdn\",\"Time\"", "\"Eve\",\"447700900621\",\"noon\"" }, File.ReadAllLines(path));
            File.Delete(path);
        }

        [Fact]
        public void RenameCustomMergeFieldsRefusesATakenNameAndRenamesTheField()
        {
            RenameCustomMergeFieldsDialog dialog = new RenameCustomMergeFieldsDialog();
            // Captured inside the user action, between the two presses, because the refused
            // attempt leaves no trace in the final result.
            string refused = null;
            try
            {
                DialogResult result = Run(dialog, delegate
                {
                    Type(dialog, "tbField2", "first name");
                    Press(dialog, "btnOK");
                    // Read after the first OK: field 1 must still be Subject, because 'first name'
                    // is already taken.
                    refused = MergeFieldManager.Instance.GetCustomField(1).Name;
                    Type(dialog, "tbField2", "Topic");
                    Press(dialog, "btnOK");
                });

                Assert.Equal("Subject", refused);
                Assert.Equal(DialogResult.OK, result);
                // By these asserts, custom field 1 is stored as row id 2 of t_contact_merge_field.
                Assert.Equal("Topic", db.ExecuteScalar("select name from t_contact_merge_field where id=2"));
                Assert.Equal("Topic", MergeFieldManager.Instance.GetCustomField(1).Name);
            }
            finally
            {
                // Puts the name back whatever the outcome, because MergeFieldManager.Instance is
                // shared with the other tests.
                MergeFieldManager.Instance.SetCustomFieldName(1, "Subject");
            }
        }

        [Fact]
        public void ContactCleanKeepsTheTickedStatusesWithTheirCounts()
        {
            frmContactClean dialog = new frmContactClean();

            DialogResult result = Run(dialog, delegate
            {
                ListView criteria = (ListView)ProgramStart.Find(dialog, "lvCriteria");
                foreach (ListViewItem item in criteria.Items)
                    item.Checked = (int)item.Tag == 4;
                // The count set next goes with this selected item; the asserts expect 2 stored
                // against summary id 4.
                criteria.Items[3].Selected = true;
                ((NumericUpDown)ProgramStart.Find(dialog, "nudCount")).Value = 2;
                Press(dialog, "btnOK");
            });

            Assert.Equal(DialogResult.OK, result);
            DataTable stored = db.ExecTable("select f_notification_summary_id, status_count from t_optout_criteria");
            Assert.Single(stored.Rows);
            Assert.Equal(4, stored.Rows[0]["f_notification_summary_id"]);
            Assert.Equal(2, stored.Rows[0]["status_count"]);
        }

        // An enabled rule with one condition and the OPT-OUT action, and the rules editor over the rules.
        MessageRule RuleEditor(int id, string name, int criteria, string textToMatch)
        {
            // The rule is inserted enabled and marked 'Uploaded', so the later 'Not Uploaded'
            // shows that the save changed the mark.
            db.ExecSQLNoRec("insert into t_rule(id,rule_name,global_condition,enabled,uploaded_to_server,unique_id) values(" + id + ",'" + name + "','and'," + db.GetTrueFalseValue(true) + ",'Uploaded','" + Guid.NewGuid() + "')");
            // Single quotes in the text are doubled, because the text is placed inside an SQL
            // string literal.
            db.ExecSQLNoRec("insert into t_rule_criteria(f_rule_id,f_criteria_id,text_to_match,logic,negate_criteria) values(" + id + "," + criteria + ",'" + textToMatch.Replace("'", "''") + "','or'," + db.GetTrueFalseValue(false) + ")");
            db.ExecSQLNoRec("insert into t_rule_action(f_rule_id,f_action_id,action_text) values(" + id + ",7,'')");
            // A user is made only when none is set, so a user left by an earlier test is kept.
            if (App.Instance.User == null)
                App.Instance.User = StartUser();
            return new MessageRule();
        }

        [Fact]
        public void MessageRuleSavesTheRenamedAndDisabledRule()
        {
            MessageRule dialog = RuleEditor(60, "Help rule", 4, "is equal to 'HELP'");
            bool wasEnabled = false;
            string description = null;

            Run(dialog, delegate
            {
                CheckedListBox rules = (CheckedListBox)ProgramStart.Find(dialog, "clbRules");
                // Finds the list index by the row's id, because other rules can come before it in
                // the list.
                int index = RuleIndex(rules, 60);
                // Read before any edit: the rule was inserted enabled, and its check box is
                // expected to show that.
                wasEnabled = rules.GetItemChecked(index);
                rules.SelectedIndex = index;
                description = ((RichTextBox)ProgramStart.Find(dialog, "rtbRule")).Text;
                Type(dialog, "tbRuleName", "Help replies");
                // Unticking disables the rule; the save below is expected to store enabled as
                // false.
                rules.SetItemChecked(index, false);
                Press(dialog, "btnSave");
                Press(dialog, "btnClose");
            });

            Assert.True(wasEnabled);
            Assert.Contains("is equal to 'HELP'", description);
            DataTable rule = db.ExecTable("select rule_name, enabled, uploaded_to_server from t_rule where id=60");
            Assert.Equal("Help replies", rule.Rows[0]["rule_name"]);
            Assert.False(Convert.ToBoolean(rule.Rows[0]["enabled"]));
            // The save resets the upload mark that was 'Uploaded' at insert.
            Assert.Equal("Not Uploaded", rule.Rows[0]["uploaded_to_server"]);
        }

        static int RuleIndex(CheckedListBox rules, int id)
        {
            for (int i = 0; i < rules.Items.Count; i++)
                if ((int)((DataRowView)rules.Items[i])["id"] == id)
                    return i;
            // Returns -1 when no item has that id.
            return -1;
        }

        [Fact]
        public void MessageRuleTakesTheWordsOfAClickedConditionLink()
        {
            MessageRule dialog = RuleEditor(61, "Orders", 2, "starts with specific words");

            Run(dialog, delegate
            {
                CheckedListBox rules = (CheckedListBox)ProgramStart.Find(dialog, "clbRules");
                rules.SelectedIndex = RuleIndex(rules, 61);
                // a click inside the link: the caret stands in it as the mouse button is released
                RichTextBox description = (RichTextBox)ProgramStart.Find(dialog, "rtbRule");
                // Puts the caret four characters into 'specific words', inside the link text, with
                // nothing selected.
                description.Select(description.Text.IndexOf("specific words") + 4, 0);
                // Plays these steps on the AddWords dialog once it opens: ORDER is added and
                // confirmed.
                ProgramStart.Play(delegate (AddWords words)
                {
                    Type(words, "tbEntry", "ORDER");
                    Press(words, "btnAdd");
                    Press(words, "btnOK");
                });
                // OnMouseUp is protected, so reflection raises it as a left click on the
                // description.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(description, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Press(dialog, "btnSave");
                Press(dialog, "btnClose");
            });

            // The placeholder words are replaced by the quoted word, and 'starts with' is kept.
            Assert.Equal("starts with 'ORDER'", db.ExecuteScalar("select text_to_match from t_rule_criteria where f_rule_id=61"));
        }

        [Fact]
        public void SignatureIsKeptForNewMessages()
        {
            frmSignature dialog = new frmSignature();

            DialogResult result = Run(dialog, delegate
            {
                Type(dialog, "tbSignature", "Kind regards, Ann");
                ((CheckBox)ProgramStart.Find(dialog, "cbAppend")).Checked = true;
                Press(dialog, "btnOK");
            });

            Assert.Equal(DialogResult.OK, result);
            // A new Signature reads the stored values, so the asserts check what was saved and not
            // the form's state.
            Signature signature = new Signature();
            Assert.Equal("Kind regards, Ann", signature.SignatureText);
            Assert.True(signature.Append);
        }

        [Fact]
        public void LoginLetsInOnlyTheAccountsUser()
        {
            User before = App.Instance.User;
            User user = StartUser();
            user.UserName = "anneuser";
            user.Password = "secret12";
            App.Instance.User = user;
            try
            {
                Login login = new Login();
                bool stayedOpen = false;
                DialogResult result = Run(login, delegate
                {
                    Type(login, "tbUserName", "anneuser");
                    Type(login, "tbPassword", "wrong123");
                    Press(login, "btnOK");
                    // After the wrong password, OK leaves DialogResult at None, so the form stays
                    // open for a second try.
                    stayedOpen = login.DialogResult == DialogResult.None;
                    Type(login, "tbPassword", "secret12");
                    Press(login, "btnOK");
                });
                Assert.True(stayedOpen);
                Assert.Equal(DialogResult.OK, result);
            }
            finally
            {
                // Restores the shared App user for the tests that run after this one.
                App.Instance.User = before;
            }
        }

        [Fact]
        public void UsersDialogSavesTheUserWithIdZeroInPlace()
        {
            // the tables VersionUpdaterFor_V452 adds in network mode, with the administrator it migrates (id 0)
            db.ExecSQLNoRec("create table t_role(id integer primary key autoincrement, code varchar(10), description varchar(50))");
            db.ExecSQLNoRec("create table t_privilege(id integer primary key autoincrement, code varchar(5), description varchar(50), plevel int)");
            db.ExecSQLNoRec("create table t_user(id int, user_name varchar(50), password varchar(50), f_role_id int, f_privilege_id int, deleted bit not null default 0)");
            db.ExecSQLNoRec("insert into t_role(code, description) values('adm', 'Admin User')");
            db.ExecSQLNoRec("insert into t_privilege(code, description, plevel) values('aview', 'All View', 3)");
            // The only user has id 0; the asserts check that saving keeps that id instead of
            // adding a row.
            db.ExecSQLNoRec("insert into t_user(id, user_name, password, f_role_id, f_privilege_id) values(0, 'adminuser', 'secret01', 1, 1)");
            frmUserList dialog = new frmUserList();
            string shown = null;

            Run(dialog, delegate
            {
                ((ListView)ProgramStart.Find(dialog, "lvUsers")).Items[0].Selected = true;
                // Selecting the list row loads that user into the edit fields, and the name they
                // show is read here.
                shown = ProgramStart.Find(dialog, "tbUserName").Text;
                Type(dialog, "tbPassword", "secret02");
                Type(dialog, "tbConfirmPassword", "secret02");
                Press(dialog, "btnSave");
                Press(dialog, "btnClose");
            });

            Assert.Equal("adminuser", shown);
            DataTable users = db.ExecTable("select id, password from t_user");
            Assert.Single(users.Rows);
            // Still one row with id 0, so the save updated the user in place.
            Assert.Equal(0, Convert.ToInt32(users.Rows[0]["id"]));
            Assert.Equal("secret02", users.Rows[0]["password"]);
            // the name is taken for any other user, and free for the user who has it
            Assert.True(UserDoc.IsDuplicateUser("adminuser", 7));
            Assert.False(UserDoc.IsDuplicateUser("adminuser", 0));
        }

        [Fact]
        public void DatabaseSettingKeepsTheServerSettingsTheNetworkFactoryReads()
        {
            DatabaseSetting dialog = new DatabaseSetting();

            DialogResult result = Run(dialog, delegate
            {
                Type(dialog, "tbServer", "dbserver");
                Type(dialog, "tbDatabase", "etxt");
                Type(dialog, "tbUserName", "etxtuser");
                Type(dialog, "tbPassword", "pw");
                Press(dialog, "btnOK");
            });

            Assert.Equal(DialogResult.OK, result);
            // The values are kept in the Database section. The password is stored only in
            // encrypted form, so it is read back through App.Decrypt.
            Assert.Equal("dbserver", RegistryManager.Instance.GetStringValue("Location", "", "Database"));
            Assert.Equal("etxt", RegistryManager.Instance.GetStringValue("Database", "", "Database"));
            Assert.Equal("etxtuser", RegistryManager.Instance.GetStringValue("DBUsername", "", "Database"));
            Assert.Equal("pw", App.Decrypt(RegistryManager.Instance.GetStringValue("DBPassword", "", "Database")));
        }
    }
}
