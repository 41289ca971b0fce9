using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Implemented by the users of InternetConnection: gives the window that owns its dialogs.
	/// </summary>
	public interface IInternetConnectionClient
	{
		IWin32Window IInternetConnectionClient_Owner
		{
			get;
		}
	}
}
