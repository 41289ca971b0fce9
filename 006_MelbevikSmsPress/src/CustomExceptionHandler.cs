using System.Threading;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Reports an exception left unhandled on the UI thread instead of ending the program.
	/// </summary>
	public class CustomExceptionHandler
	{
		public void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			App.Instance.UserError(App.Instance.SmsPressForm, e.Exception.Message);
		}
	}
}
