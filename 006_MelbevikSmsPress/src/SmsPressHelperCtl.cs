using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// A helper control of the main window, made when the window loads. Its one caller shows no
	/// more of its role than that it belongs to the window, so it only attaches itself, hidden.
	/// </summary>
	public class SmsPressHelperCtl : Control
	{
		public SmsPressHelperCtl(SmsPressForm form)
		{
			Visible = false;
			form.Controls.Add(this);
		}
	}
}
