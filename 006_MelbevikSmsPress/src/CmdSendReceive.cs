/*
 * Starts a send/receive run for the calling form. It first requires product activation to succeed,
 * and then requires a detected internet connection. Without a connection, no send is attempted and
 * the user is told to try again later.
 */
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	public class  CmdSendReceive:ICmd
	{
		private SmsPressForm CallingObj;
		private bool IsAuto;
		public CmdSendReceive(SmsPressForm callingObj, bool isAuto)
		{
			this.CallingObj = callingObj;
			this.IsAuto = isAuto;
		}


		public void Execute()
		{
            if (App.Instance.CheckAndDoProductActivation(CallingObj))
            {
                if (InternetConnection.DetermineConnectedState())
                {
                    MessageMTSender.Instance.Send(this.CallingObj, this.IsAuto, 0);
                }
                else
                    App.Instance.UserInfo(null, App.InternetConnectionErrorMessage + "\nTry again later to send/receive messages.");
            }
        }
	}
}
