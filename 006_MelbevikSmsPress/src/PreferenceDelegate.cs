namespace Melbevik.SmsPress
{
	/// <summary>
	/// Opens a preference dialog; run by CmdPreference under the "Preference" mutex.
	/// </summary>
	public delegate void PreferenceDelegate();
}
