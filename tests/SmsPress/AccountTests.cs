/*
 * Drives the main window's menus against a server fixture. It checks what each job leaves in the
 * windows, the local database, the server's store, the preferences and the registry. Menu searches
 * the window's controls for a ToolStrip item by its text and clicks it, and MenuItem descends into
 * nested drop-downs. Play starts the menu job, which blocks in a modal window, while two timers
 * scan Application.OpenForms and hand each newly visible form to the test's user delegate. Tests
 * that change shared settings restore them in finally blocks, as the Program collection shares its
 * fixture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    // The account jobs of the main window's Tools, Actions and Help menus, reached through its menu
    // bar as the user reaches them, against the server stand-in with a user behind the activation
    // check (ServerFixture). The user's part in each window is played once the window shows.
    [Collection("Program")]
    public class AccountTests
    {
        readonly ServerFixture fixture;
        readonly SmsPressForm main;

        public AccountTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            // Every menu search starts from this window, which the fixture supplies.
            main = fixture.MainWindow();
        }

        /// <summary>
        /// Find looks a control up by name under parent. The cast throws if the control found is
        /// not a Button.
        /// </summary>
        static void Press(Control parent, string button)
        {
            ((Button)ProgramStart.Find(parent, button)).PerformClick();
        }

        static void Type(Control parent, string textBox, string text)
        {
            ProgramStart.Find(parent, textBox).Text = text;
        }

        static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                    continue;
                // Ampersands mark access keys in menu text, so they are dropped before comparing:
                // &Options... matches Options....
                if (menuItem.Text.Replace("&", "") == text)
                    return menuItem;
                // The search is depth first: a match inside an item's drop-down is found before
                // the next item at the same level.
                menuItem = MenuItem(menuItem.DropDownItems, text);
                if (menuItem != null)
                    return menuItem;
            }
            return null;
        }

        // Clicks the item of the main window's menu bar that bears the text.
        void Menu(string text)
        {
            // A stack walks the whole control tree, so a strip at any depth under the window is
            // searched. The first strip that holds the text wins.
            Stack<Control> controls = new Stack<Control>();
            controls.Push(main);
            while (controls.Count > 0)
            {
                Control control = controls.Pop();
                ToolStrip strip = control as ToolStrip;
                ToolStripMenuItem item = strip == null ? null : MenuItem(strip.Items, text);
                if (item != null)
                {
                    // This raises the item's Click. In MenuButtonItem.OnClick, that fires Activate
                    // only for items with no submenu.
                    item.PerformClick();
                    return;
                }
                foreach (Control child in control.Controls)
                    controls.Push(child);
            }
            // A missing or renamed item fails the test here, instead of the test waiting on a
            // window that never opens.
            throw new ArgumentException("No menu item " + text);
        }

        // Runs show, which shows windows modally, while user plays each window once it shows; user
        // answers false for a window that is not ready yet, to have it again. Message boxes have a
        // timer of their own, as they come up while the user is busy in another window.
        static void Play(Action show, Func<Form, bool> user)
        {
            // played holds the forms already handed to user, so each open form is played once. A
            // form is removed again when user answers false, so a later tick offers it again.
            List<Form> played = new List<Form>();
            // These are WinForms timers, which tick on the UI thread. Their Tick handlers run
            // inside the modal loop that show enters, so they can work on the forms directly.
            Timer windows = new Timer(), boxes = new Timer();
            foreach (Timer timer in new Timer[] { windows, boxes })
            {
                // Each timer handles one kind of form, told apart by MessageText: the boxes timer
                // takes message boxes, the windows timer everything else.
                bool forBoxes = timer == boxes;
                timer.Interval = 150;
                timer.Tick += delegate
                {
                    // OpenForms is copied first, because user may open or close forms, which would
                    // change the collection during the loop.
                    List<Form> open = new List<Form>();
                    foreach (Form form in Application.OpenForms)
                        open.Add(form);
                    foreach (Form form in open)
                    {
                        // Hidden forms are skipped, so a form is played only once it shows.
                        if (!form.Visible || played.Contains(form) || (MessageText(form) != null) != forBoxes)
                            continue;
                        played.Add(form);
                        if (!user(form))
                            played.Remove(form);
                    }
                };
                timer.Start();
            }
            try
            {
                // show returns when its modal window closes. The timers are stopped in finally,
                // even if show throws, so no later tick plays forms for a finished test.
                show();
            }
            finally
            {
                windows.Stop();
                boxes.Stop();
            }
        }

        /// <summary>
        /// Returns null for any form that is not a message box. That is how Play and the tests tell
        /// boxes from windows.
        /// </summary>
        static string MessageText(Form form)
        {
            if (form.GetType().Name != "MessageBoxForm")
                return null;
            // A message box is recognised by its class name MessageBoxForm. Its text is read by
            // reflection from the private field msgbox_text of the WinForms implementation in use.
            return (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static int Count(string sql)
        {
            // Convert accepts any numeric type the database returns for the scalar.
            return Convert.ToInt32(DatabaseManager.Instance.ExecuteScalar(sql));
        }

        int Credits
        {
            // Reads the balance the server's store keeps for the fixture's user, not a value shown
            // by the program.
            get { return fixture.Server.Store.Find(ServerFixture.UserName).Credits; }
        }

        [Fact]
        public void CheckMessageCreditsShowsTheBalanceTheServerHolds()
        {
            string shown = null;
            Play(delegate { Menu("Check Message Credits Online..."); }, delegate (Form form)
            {
                // The summary is taken only once its label begins with You, meaning the balance
                // text is in place. Until then false returns the form for a later tick.
                if (!(form is ShowSummary) || !ProgramStart.Find(form, "lblCredits").Text.StartsWith("You"))
                    return false;
                shown = ProgramStart.Find(form, "lblCredits").Text;
                Press(form, "btnOK");
                return true;
            });

            Assert.Equal("You currently have " + Credits + " message credits left.", shown);
        }

        // A rule as the editor saves it: a body equal to the text, and an action with its text.
        static void AddRule(int id, string text, int action, string actionText)
        {
            // Inserts one rule with the given id, its single criterion with criteria id 4, and its
            // single action.
            DatabaseManager db = DatabaseManager.Instance;
            db.ExecSQLNoRec("insert into t_rule(id,rule_name,global_condition,enabled,uploaded_to_server,unique_id) values(" + id + ",'Rule " + id
                + "','and'," + db.GetTrueFalseValue(true) + ",'Not Uploaded','" + Guid.NewGuid() + "')");
            // The doubled quotes store the criterion as is equal to 'TEXT', the form the sync test
            // expects to come back.
            db.ExecSQLNoRec("insert into t_rule_criteria(f_rule_id,f_criteria_id,text_to_match,logic,negate_criteria) values(" + id + ",4,'is equal to ''"
                + text + "''','or'," + db.GetTrueFalseValue(false) + ")");
            // Single quotes in actionText are doubled inside the SQL literal; the folder action's
            // text contains a quoted folder name.
            db.ExecSQLNoRec("insert into t_rule_action(f_rule_id,f_action_id,action_text) values(" + id + "," + action + ",'" + actionText.Replace("'", "''") + "')");
        }

        [Fact]
        public void AReceivedMessageMatchingARuleIsFiledInTheRulesFolder()
        {
            DatabaseManager.Instance.ExecSQLNoRec("insert into t_folder(f_folder_type_id,pe_parent_id,name) values(6,7,'Orders')");
            // The new folder's id is read back as the largest id in t_folder.
            int orders = Count("select max(id) from t_folder");
            // The action text begins with the new folder's id, where the test then expects
            // matching messages to be filed.
            AddRule(71, "ORDER", 4, orders + "#^#'Orders' folder");
            // Receive returns the server id of each message. One message equals ORDER exactly; the
            // other only begins with it, and the is equal to criterion must not match it.
            int matching = fixture.Server.Store.Receive(ServerFixture.UserName, "447700900701", "", "ORDER");
            int other = fixture.Server.Store.Receive(ServerFixture.UserName, "447700900702", "", "ORDER later");

            // MessageMOReceive is private, so it is invoked by reflection on the MessageMTSender
            // singleton to fetch the received messages once.
            typeof(MessageMTSender).GetMethod("MessageMOReceive", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MessageMTSender.Instance, null);

            Assert.Equal(orders, Count("select f_folder_id from t_message_mt where server_msg_id = " + matching));
            // The unmatched message lands in the Inbox fixed folder.
            Assert.Equal(FolderManager.Instance.GetFixedFolder(Folder.FolderType.Inbox).ID, Count("select f_folder_id from t_message_mt where server_msg_id = " + other));
        }

        [Fact]
        public void ASavedRuleReachesTheServerAndComesBackToAnInstallWithoutIt()
        {
            AddRule(72, "STOP", 7, "");
            // unique_id ties the local rule to the server's copy and to the rule that comes back
            // later.
            string uniqueId = DatabaseManager.Instance.ExecuteScalar("select unique_id from t_rule where id = 72").ToString();
            RuleManager rules = new RuleManager();
            // The rule data set is loaded, then SaveRule renames rule 72 from Rule 72 to Stop
            // rule.
            rules.GetRuleDataSet();
            Assert.True(rules.SaveRule("Stop rule", 72));
            rules.Dispose();

            // The false form runs outside Play, as no window is expected from it. Afterwards the
            // row must be marked Uploaded.
            new CmdSyncMessageRules(false).Execute();
            Assert.Equal("Uploaded", DatabaseManager.Instance.ExecuteScalar("select uploaded_to_server from t_rule where id = 72"));
            DataSet onServer = fixture.Server.Store.Rules(fixture.Server.Store.Find(ServerFixture.UserName));
            Assert.Equal("Stop rule", onServer.Tables["t_rule"].Select("unique_id = '" + uniqueId + "'")[0]["rule_name"]);

            // Deleting the rule's three rows locally gives an install without the rule.
            foreach (string table in new string[] { "t_rule where id", "t_rule_criteria where f_rule_id", "t_rule_action where f_rule_id" })
                DatabaseManager.Instance.ExecSQLNoRec("delete from " + table + " = 72");
            string told = null;
            // The true form reports through a message box, so it runs inside Play. Setting
            // DialogResult closes the box.
            Play(delegate { new CmdSyncMessageRules(true).Execute(); }, delegate (Form form)
            {
                told = MessageText(form);
                form.DialogResult = DialogResult.OK;
                return true;
            });

            Assert.StartsWith("Your message rules have been synchronized", told);
            // The rule is found by the same unique_id, and is joined to its criterion to check
            // both name and match text.
            DataTable back = DatabaseManager.Instance.ExecTable("select r.rule_name, c.text_to_match from t_rule r inner join t_rule_criteria c on c.f_rule_id = r.id where r.unique_id = '" + uniqueId + "'");
            Assert.Equal("Stop rule", back.Rows[0]["rule_name"]);
            Assert.Equal("is equal to 'STOP'", back.Rows[0]["text_to_match"]);
        }

        [Fact]
        public void SmsViaEmailRegistersTheAddressWithTheServer()
        {
            string told = null;
            Play(delegate { Menu("SMS via Email..."); }, delegate (Form form)
            {
                // Message boxes can appear here alongside the SMSViaEmail window, so both kinds
                // are handled by the same delegate.
                if (MessageText(form) != null)
                {
                    told = MessageText(form);
                    form.DialogResult = DialogResult.OK;
                }
                else if (form is SMSViaEmail)
                {
                    // The window is filled only once the control named email_pref is visible.
                    // Before that, false returns it for a later tick.
                    if (!ProgramStart.Find(form, "email_pref").Visible)
                        return false;
                    Type(form, "tbSenderName", "Ann");
                    Type(form, "tbEmailAddress", "ann@example.com");
                    Type(form, "tbDaysLimit", "20");
                    // btnAddEmail adds the typed address before btnSave sends the preferences. The
                    // result comes back as a message box.
                    Press(form, "btnAddEmail");
                    Press(form, "btnSave");
                }
                return true;
            });

            Assert.Equal("SMTP Preferences saved successfully to the server.", told);
            DataRow[] stored = fixture.Server.Store.Find(ServerFixture.UserName).Preferences.Select("from_address = 'ann@example.com'");
            Assert.Equal("Ann", stored[0]["sendername"]);
            // The expected value is a boxed int, so the stored column must come back as Int32 for
            // the values to compare equal.
            Assert.Equal(20, stored[0]["max_limit_per_day"]);
        }

        [Fact]
        public void OptionsKeepTheReceiveSettingsForTheNextStart()
        {
            // The settings saved before the test. Setting the sound box to the opposite of its
            // saved value makes the change visible.
            Preferences before = new Preferences();
            try
            {
                Play(delegate { Menu("Options..."); }, delegate (Form form)
                {
                    ((CheckBox)ProgramStart.Find(form, "cbCheckEvery")).Checked = true;
                    ((NumericUpDown)ProgramStart.Find(form, "UpDownNoOfmin")).Value = 7;
                    ((CheckBox)ProgramStart.Find(form, "cbPlaySound")).Checked = !before.Play_Sound_On_New_msg;
                    // The next reads expect button1 to have saved the options.
                    Press(form, "button1");
                    return true;
                });

                // A new Preferences reads back what was saved.
                Preferences saved = new Preferences();
                Assert.Equal(7, saved.Check_After_Minute);
                Assert.Equal(!before.Play_Sound_On_New_msg, saved.Play_Sound_On_New_msg);
            }
            finally
            {
                // Writes the earlier preferences back and reloads App.Pref, so later tests see the
                // original settings even if an assert failed.
                before.SavePreferences(null);
                App.Pref = new Preferences();
            }
        }

        [Fact]
        public void BuyingCreditsIsDeclinedAndLeavesTheBalance()
        {
            // The balance before the purchase; the declined card must leave it unchanged.
            int before = Credits;
            List<string> told = new List<string>();
            Play(delegate { Menu("Buy Message Credits Online..."); }, delegate (Form form)
            {
                if (MessageText(form) != null)
                {
                    told.Add(MessageText(form));
                    // The first box, the card refusal, is answered OK. The second, asking whether
                    // to leave the wizard, is answered Yes.
                    form.DialogResult = told.Count == 1 ? DialogResult.OK : DialogResult.Yes;
                }
                else if (form is BuyCreditsWizardDialog)
                {
                    // The first Next leaves the opening page. After the card fields are filled,
                    // two more Next presses lead to the refusal box, and Cancel then asks about
                    // leaving.
                    Press(form, "nextButton");
                    Type(form, "cardNumberTextBox", "4111111111111111");
                    Type(form, "txtCCV", "123");
                    Type(form, "cardCustomerNameTextBox", "Ann Lee");
                    ((ComboBox)ProgramStart.Find(form, "cardExpiryMonthComboBox")).SelectedIndex = 5;
                    ComboBox year = (ComboBox)ProgramStart.Find(form, "cardExpiryYearComboBox");
                    // The last year in the list is chosen.
                    year.SelectedIndex = year.Items.Count - 1;
                    Press(form, "nextButton");
                    Press(form, "nextButton");
                    Press(form, "cancelButton");
                }
                return true;
            });

            Assert.Equal(new string[] { "Your credit/debit card could not be authorized\nfor the required amount.\n\nPlease check your details and try again.",
                "Are you sure you want to leave the Wizard?" }, told);
            Assert.Equal(before, Credits);
        }

        [Fact]
        public void MyWapSiteOpensTheWapPagesInTheBrowser()
        {
            string page = null;
            Play(delegate { Menu("My WAP Site"); }, delegate (Form form)
            {
                // url holds the page the browser window was opened with.
                page = ((frmBrowse)form).url;
                form.Close();
                return true;
            });

            // The expected page is the configured baseURL followed by etxtwap.
            Assert.Equal(System.Configuration.ConfigurationManager.AppSettings["baseURL"] + "etxtwap", page);
        }

        [Fact]
        public void AnInboundNumberOrderIsDeclinedAndNoNumberIsKept()
        {
            string result = null;
            int plans = 0;
            Play(delegate { Menu("Get Inbound Number..."); }, delegate (Form form)
            {
                // Any other form is counted as played and left alone.
                if (!(form is OrderMOWizard))
                    return true;
                // The wizard starts when it is activated, which a window manager does as it shows.
                typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
                ComboBox plan = (ComboBox)ProgramStart.Find(form, "cboMessageType");
                plans = plan.Items.Count;
                // Selects the plan whose value is 2; the plan count read just above is checked
                // against 2 afterwards.
                plan.SelectedValue = 2;
                Press(form, "btnNext");
                Type(form, "tbCardNo", "4111111111111111");
                Type(form, "txtCCV", "123");
                Type(form, "tbCardHoldersName", "Ann Lee");
                ((ComboBox)ProgramStart.Find(form, "cboExpiry_Month")).SelectedIndex = 5;
                ComboBox year = (ComboBox)ProgramStart.Find(form, "cboExpiry_Year");
                year.SelectedIndex = year.Items.Count - 1;
                Press(form, "btnNext");
                // After the card step, the label carries the payment refusal with Error: twice,
                // which is the exact text expected.
                result = ProgramStart.Find(form, "lblAvailableMOInfo").Text;
                Press(form, "btnCancel");
                return true;
            });

            Assert.Equal(2, plans);
            Assert.Equal("Error: Error: The card payment was declined.", result);
            // No DED row in t_modetails means no inbound number was stored locally.
            Assert.Equal(0, Count("select count(*) from t_modetails where motype='DED'"));
        }

        [Fact]
        public void DiagnosticsFindTheDatabaseAndGetTheUsersCreditsFromTheServer()
        {
            List<string> results = new List<string>();
            Play(delegate { Menu("Diagnostics"); }, delegate (Form form)
            {
                // The user's checks alone, without the ones of sites on the internet; the user is
                // registered (the registration check reads the running program's own settings).
                typeof(frmDiagnose).GetField("registeredUser", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
                // Only these two checks run, invoked by reflection on the form. Each adds a row to
                // listView1.
                foreach (string check in new string[] { "CheckDBConnectivity", "CheckCredits" })
                    typeof(frmDiagnose).GetMethod(check, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                foreach (ListViewItem row in ((ListView)ProgramStart.Find(form, "listView1")).Items)
                    results.Add(row.Text + " " + row.SubItems[1].Text);
                form.Close();
                return true;
            });

            Assert.Equal(new string[] { "Checking database connectivity... Success", "Communicating with e-txt Server... Success" }, results);
        }

        [Fact]
        public void AboutShowsTheRunningProgramsVersion()
        {
            string shown = null;
            Play(delegate { Menu("About e-txt"); }, delegate (Form form)
            {
                // The label is read first; pressing OK closes the window and ends Menu's modal
                // call.
                shown = ProgramStart.Find(form, "lblVersion").Text;
                Press(form, "btnOK");
                return true;
            });

            // The label must show Version followed by the running program's file version.
            Assert.Equal("Version " + Helper.GetAppFileVersion(), shown);
        }

        [Fact]
        public void ActivationReportsTheRefusedProductKeyAndLeavesTheProductUnactivated()
        {
            // The activated user and the stored key are kept, so finally can put both back.
            User activated = App.Instance.User;
            string key = RegistryManager.Instance.GetStringValue("ActivationKey", "", "");
            // An empty key and a new User make the product count as not activated for the menu
            // job.
            RegistryManager.Instance.writeIntoFile("ActivationKey", "");
            App.Instance.User = new User();
            List<string> told = new List<string>();
            try
            {
                Play(delegate { Menu("Activate Product Online..."); }, delegate (Form form)
                {
                    if (MessageText(form) != null)
                    {
                        told.Add(MessageText(form));
                        // The first box reports the refused key and is answered OK. The second,
                        // about the product not being activated, is answered Yes.
                        form.DialogResult = told.Count == 1 ? DialogResult.OK : DialogResult.Yes;
                    }
                    else if (form is ProductActivationWizardDialog)
                    {
                        // The key is typed in five parts of 8, 4, 4, 4 and 12 characters.
                        string[] parts = { "01234567", "89AB", "CDEF", "0123", "456789ABCDEF" };
                        for (int i = 0; i < parts.Length; i++)
                            Type(form, "productKey" + (i + 1) + "TextBox", parts[i]);
                        Press(form, "nextButton");
                        Press(form, "cancelButton");
                    }
                    return true;
                });

                Assert.StartsWith("The Product Key was not recognised.", told[0]);
                Assert.StartsWith("This product is not yet activated.", told[1]);
                Assert.False(App.Instance.User.IsProductActivated);
                // The refused key is not stored: the registry value is still empty.
                Assert.Equal("", RegistryManager.Instance.GetStringValue("ActivationKey", null, ""));
            }
            finally
            {
                // Restored even when an assert fails, so later tests again run with an activated
                // user.
                RegistryManager.Instance.writeIntoFile("ActivationKey", key);
                App.Instance.User = activated;
            }
        }
    }
}
