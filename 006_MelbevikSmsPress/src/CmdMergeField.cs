/*
 * Command that asks the main form to rename its custom merge fields when executed.
 */
namespace Melbevik.SmsPress
{
	public class CmdMergeField : ICmd
	{
		private SmsPressForm frmSmsPressForm;
		public CmdMergeField(SmsPressForm SmsPressForm1)
		{
			this.frmSmsPressForm = SmsPressForm1;
		}
		public void Execute()
		{
			this.frmSmsPressForm.OnRenameCustomMergeFields();
		}
	}
}
