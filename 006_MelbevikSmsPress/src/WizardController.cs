using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Shows the pages of an IWizard one at a time, in the order they were added, and keeps the
	/// heading, instructions and Back/Next/Finish buttons in step with the active page.
	/// </summary>
	public class WizardController
	{
		public WizardController(IWizard wizard, Label panelNameLabel, Label panelInstructionsLabel,
			Button backButton, Button nextButton, Button finishButton)
		{
			this.wizard = wizard;
			this.panelNameLabel = panelNameLabel;
			this.panelInstructionsLabel = panelInstructionsLabel;
			this.backButton = backButton;
			this.nextButton = nextButton;
			this.finishButton = finishButton;
		}

		public void InitializePageInfo()
		{
			pages.Clear();
			wizard.IWizard_InitializePageInfo();
		}

		public void AddPageInfo(int id, Panel panel, string name, string instructions)
		{
			panel.Visible = false;
			pages.Add(new WizardPageInfo(id, panel, name, instructions));
		}

		public void OnLoad()
		{
			if (pages.Count > 0)
				ActivatePage(0);
		}

		public void OnBack()
		{
			if (activeIndex > 0)
				ActivatePage(activeIndex - 1);
		}

		/// <summary>
		/// Moves to the next page only when the wizard accepts the active page's data.
		/// </summary>
		public void OnNext()
		{
			if (activeIndex < 0 || activeIndex >= pages.Count - 1)
				return;
			if (wizard.IWizard_ValidateAndStoreActivePageData(ActivePage))
				ActivatePage(activeIndex + 1);
		}

		public void OnFinish()
		{
			if (activeIndex < 0 || !wizard.IWizard_ValidateAndStoreActivePageData(ActivePage))
				return;
			finished = true;
			wizard.IWizard_OnFinish();
			((Form)wizard).DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Leaving the wizard part-way (after the first page and before the last) needs the
		/// user's confirmation; No cancels the close.
		/// </summary>
		public void OnClosing(CancelEventArgs e)
		{
			if (finished || activeIndex <= 0 || activeIndex == pages.Count - 1)
				return;
			if (App.Instance.UserYesNo((Form)wizard, "Are you sure you want to leave the Wizard?") == DialogResult.No)
				e.Cancel = true;
		}

		public void EnableBackButton(bool enable)
		{
			backButton.Enabled = enable;
		}

		private WizardPageInfo ActivePage
		{
			get
			{
				return (WizardPageInfo)pages[activeIndex];
			}
		}

		private void ActivatePage(int index)
		{
			if (activeIndex >= 0)
				ActivePage.Panel.Visible = false;
			activeIndex = index;
			WizardPageInfo page = ActivePage;

			backButton.Enabled = index > 0;
			// Next and Finish share one place: the last page shows Finish.
			nextButton.Visible = index < pages.Count - 1;
			finishButton.Visible = index == pages.Count - 1;
			page.Panel.Visible = true;

			// The wizard may change the instructions and the Back button here.
			wizard.IWizard_OnPageActivated(page);
			panelNameLabel.Text = page.Name;
			panelInstructionsLabel.Text = page.Instructions;
		}

		private IWizard wizard;
		private Label panelNameLabel;
		private Label panelInstructionsLabel;
		private Button backButton;
		private Button nextButton;
		private Button finishButton;
		private ArrayList pages = new ArrayList();
		private int activeIndex = -1;
		private bool finished = false;
	}
}
