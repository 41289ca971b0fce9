namespace Melbevik.SmsPress
{
	/// <summary>
	/// Implemented by a wizard dialog driven by a WizardController.
	/// </summary>
	public interface IWizard
	{
		/// <summary>
		/// Registers the pages through WizardController.AddPageInfo.
		/// </summary>
		void IWizard_InitializePageInfo();

		/// <summary>
		/// Called when a page is shown, before its heading and instructions are written.
		/// </summary>
		void IWizard_OnPageActivated(WizardPageInfo pageInfo);

		/// <summary>
		/// Called when the user leaves a page forwards; false keeps the page.
		/// </summary>
		bool IWizard_ValidateAndStoreActivePageData(WizardPageInfo pageInfo);

		void IWizard_OnFinish();
	}
}
