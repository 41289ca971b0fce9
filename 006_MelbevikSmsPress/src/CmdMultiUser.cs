/*
 * Command that shows whatever form it was given as a modal dialog.
 */
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	public class CmdMultiUser : ICmd
	{
		private System.Windows.Forms.Form frm;
		public CmdMultiUser(Form frm) 
		{
			this.frm=frm;
		}

		public void Execute()
		{
			frm.ShowDialog();
		}
	}
}
