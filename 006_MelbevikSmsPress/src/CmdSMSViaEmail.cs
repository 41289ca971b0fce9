/*
 * Command that opens the main form's SMS-via-email view when executed.
 */
namespace Melbevik.SmsPress
{
	public class CmdSMSViaEmail : ICmd
	{
		private SmsPressForm mainForm;
		public CmdSMSViaEmail(SmsPressForm thisForm)
		{
			this.mainForm = thisForm;
		}

		public void Execute()
		{
			this.mainForm.ShowSMSViaEmail();
		}
	}
}
