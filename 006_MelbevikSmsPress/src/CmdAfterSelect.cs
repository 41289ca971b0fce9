/*
 * Wraps a tree view selection event so it can run later as a command, forwarding the saved sender
 * and arguments to the main form's selection handler.
 */
using System.Windows.Forms;


namespace Melbevik.SmsPress
{
	public class CmdAfterSelect : ICmd
	{
		private object s;
		private TreeViewEventArgs e;

		
		
		public CmdAfterSelect(object sender, TreeViewEventArgs eventargs)
		{
			this.s = sender;
			this.e=eventargs;
		}

		public void Execute()
		{
			App.Instance.SmsPressForm.foldersTreeView_AfterSelect(this.s ,this.e); 
		}
		
	}
}
