/*
 * Command that shows the message rule it was given as a modal dialog.
 */
namespace Melbevik.SmsPress
{
	public class CmdMessageRule : ICmd
	{
		private MessageRule msgrule;
		public CmdMessageRule(MessageRule msgrule)
		{
			this.msgrule=msgrule;
		}
		public void Execute()
		{
			msgrule.ShowDialog();
		}
        

	}
}
