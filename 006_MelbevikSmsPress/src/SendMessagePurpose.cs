namespace Melbevik.SmsPress
{
	/// <summary>
	/// The rule action SendMessageForm edits when it is opened by the rule editor instead of to send.
	/// </summary>
	public enum SendMessagePurpose
	{
		EditAutoResponse = 0,
		EditUrlAutoResponse = 1,
		EditUrlResponse = 2
	}
}
