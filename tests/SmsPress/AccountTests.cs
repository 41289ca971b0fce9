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
            main = fixture.MainWindow();
        }

        static Control Find(Control parent, string name)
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

        static void Press(Control parent, string button)
        {
            ((Button)Find(parent, button)).PerformClick();
        }

        static void Type(Control parent, string textBox, string text)
        {
            Find(parent, textBox).Text = text;
        }

        static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                    continue;
                if (menuItem.Text.Replace("&", "") == text)
                    return menuItem;
                menuItem = MenuItem(menuItem.DropDownItems, text);
                if (menuItem != null)
                    return menuItem;
            }
            return null;
        }

        // Clicks the item of the main window's menu bar that bears the text.
        void Menu(string text)
        {
            Stack<Control> controls = new Stack<Control>();
            controls.Push(main);
            while (controls.Count > 0)
            {
                Control control = controls.Pop();
                ToolStrip strip = control as ToolStrip;
                ToolStripMenuItem item = strip == null ? null : MenuItem(strip.Items, text);
                if (item != null)
                {
                    item.PerformClick();
                    return;
                }
                foreach (Control child in control.Controls)
                    controls.Push(child);
            }
            throw new ArgumentException("No menu item " + text);
        }

        // Runs show, which shows windows modally, while user plays each window once it shows; user
        // answers false for a window that is not ready yet, to have it again. Message boxes have a
        // timer of their own, as they come up while the user is busy in another window.
        static void Play(Action show, Func<Form, bool> user)
        {
            List<Form> played = new List<Form>();
            Timer windows = new Timer(), boxes = new Timer();
            foreach (Timer timer in new Timer[] { windows, boxes })
            {
                bool forBoxes = timer == boxes;
                timer.Interval = 150;
                timer.Tick += delegate
                {
                    List<Form> open = new List<Form>();
                    foreach (Form form in Application.OpenForms)
                        open.Add(form);
                    foreach (Form form in open)
                    {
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
                show();
            }
            finally
            {
                windows.Stop();
                boxes.Stop();
            }
        }

        static string MessageText(Form form)
        {
            if (form.GetType().Name != "MessageBoxForm")
                return null;
            return (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static int Count(string sql)
        {
            return Convert.ToInt32(DatabaseManager.Instance.ExecuteScalar(sql));
        }

        int Credits
        {
            get { return fixture.Server.Store.Find(ServerFixture.UserName).Credits; }
        }

        [Fact]
        public void CheckMessageCreditsShowsTheBalanceTheServerHolds()
        {
            string shown = null;
            Play(delegate { Menu("Check Message Credits Online..."); }, delegate (Form form)
            {
                if (!(form is ShowSummary) || !Find(form, "lblCredits").Text.StartsWith("You"))
                    return false;
                shown = Find(form, "lblCredits").Text;
                Press(form, "btnOK");
                return true;
            });

            Assert.Equal("You currently have " + Credits + " message credits left.", shown);
        }

        [Fact]
        public void BuyingCreditsIsDeclinedAndLeavesTheBalance()
        {
            int before = Credits;
            List<string> told = new List<string>();
            Play(delegate { Menu("Buy Message Credits Online..."); }, delegate (Form form)
            {
                if (MessageText(form) != null)
                {
                    told.Add(MessageText(form));
                    form.DialogResult = told.Count == 1 ? DialogResult.OK : DialogResult.Yes;
                }
                else if (form is BuyCreditsWizardDialog)
                {
                    Press(form, "nextButton");
                    Type(form, "cardNumberTextBox", "4111111111111111");
                    Type(form, "txtCCV", "123");
                    Type(form, "cardCustomerNameTextBox", "Ann Lee");
                    ((ComboBox)Find(form, "cardExpiryMonthComboBox")).SelectedIndex = 5;
                    ComboBox year = (ComboBox)Find(form, "cardExpiryYearComboBox");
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
        public void ActivationReportsTheRefusedProductKeyAndLeavesTheProductUnactivated()
        {
            User activated = App.Instance.User;
            string key = RegistryManager.Instance.GetStringValue("ActivationKey", "", "");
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
                        form.DialogResult = told.Count == 1 ? DialogResult.OK : DialogResult.Yes;
                    }
                    else if (form is ProductActivationWizardDialog)
                    {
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
                Assert.Equal("", RegistryManager.Instance.GetStringValue("ActivationKey", null, ""));
            }
            finally
            {
                RegistryManager.Instance.writeIntoFile("ActivationKey", key);
                App.Instance.User = activated;
            }
        }
    }
}
