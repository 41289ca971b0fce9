/*
 * Drives WizardController through a two-page form that implements IWizard and hands the controller
 * its heading, instructions and three buttons. The pages come from IWizard_InitializePageInfo,
 * page changes go through IWizard_ValidateAndStoreActivePageData and IWizard_OnPageActivated, and
 * finishing goes through IWizard_OnFinish. The test calls OnLoad, OnNext and OnFinish in turn and
 * checks the labels, panels and buttons after each call.
 */
using System.Windows.Forms;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    public class WizardControllerTests
    {
        private class TwoPageWizard : Form, IWizard
        {
            public Panel KeyPanel = new Panel();
            public Panel DetailsPanel = new Panel();
            public Label Heading = new Label();
            public Label Instructions = new Label();
            public Button Back = new Button();
            public Button Next = new Button();
            public Button Finish = new Button();
            public WizardController Controller;
            public bool KeyAccepted;
            public bool Finished;

            public TwoPageWizard()
            {
                Controller = new WizardController(this, Heading, Instructions, Back, Next, Finish);
                Controller.InitializePageInfo();
            }

            public void IWizard_InitializePageInfo()
            {
                // Page 2 starts with empty instructions. They are filled in only when the page is
                // activated.
                Controller.AddPageInfo(1, KeyPanel, "Enter Product Key", "Type the key.");
                Controller.AddPageInfo(2, DetailsPanel, "Your Details", "");
            }

            public void IWizard_OnPageActivated(WizardPageInfo pageInfo)
            {
                if (pageInfo.ID == 2)
                    pageInfo.Instructions = "Check your details.";
            }

            public bool IWizard_ValidateAndStoreActivePageData(WizardPageInfo pageInfo)
            {
                // Only page 1 can be refused, and only while KeyAccepted is false.
                return pageInfo.ID != 1 || KeyAccepted;
            }

            public void IWizard_OnFinish()
            {
                Finished = true;
            }
        }

        [Fact]
        public void WizardMovesOnOnlyPastValidPagesAndFinishesOnTheLast()
        {
            using (TwoPageWizard wizard = new TwoPageWizard())
            {
                wizard.Controller.OnLoad();
                Assert.Equal("Enter Product Key", wizard.Heading.Text);
                Assert.Equal("Type the key.", wizard.Instructions.Text);
                Assert.True(wizard.KeyPanel.Visible);
                Assert.False(wizard.DetailsPanel.Visible);
                Assert.False(wizard.Back.Enabled);
                Assert.False(wizard.Finish.Visible);

                // The key is not yet accepted, so OnNext stays on page 1.
                wizard.Controller.OnNext();
                Assert.Equal("Enter Product Key", wizard.Heading.Text);

                wizard.KeyAccepted = true;
                wizard.Controller.OnNext();
                Assert.Equal("Your Details", wizard.Heading.Text);
                // The instructions set in IWizard_OnPageActivated reach the label, so activation
                // runs before the text is shown.
                Assert.Equal("Check your details.", wizard.Instructions.Text);
                Assert.False(wizard.KeyPanel.Visible);
                Assert.True(wizard.DetailsPanel.Visible);
                Assert.True(wizard.Back.Enabled);
                // On the last page Next is hidden and Finish is shown in its place.
                Assert.False(wizard.Next.Visible);
                Assert.True(wizard.Finish.Visible);

                wizard.Controller.OnFinish();
                Assert.True(wizard.Finished);
                // OnFinish calls IWizard_OnFinish and sets the form's result to OK.
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
            }
        }
    }
}
