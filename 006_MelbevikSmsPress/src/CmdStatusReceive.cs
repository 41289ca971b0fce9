/*
 * Command that triggers the calling form's status receive when executed.
 */
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	public class CmdStatusReceive : ICmd
	{
		private SmsPressForm CallingObj;
		public CmdStatusReceive(SmsPressForm form)
		{
			this.CallingObj =form;
		}

		public void Execute()
		{
			this.CallingObj.DoStatusReceive(); 
		}
	}
}
