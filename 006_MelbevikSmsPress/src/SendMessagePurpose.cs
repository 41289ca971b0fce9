namespace Melbevik.SmsPress
{
	/// <summary>
	/// The rule action SendMessageForm edits when it is opened by the rule editor instead of to send;
	/// a form opened to send keeps the default 0, which is none of them.
	/// </summary>
	public enum SendMessagePurpose
	{
		EditAutoResponse = 1,
		EditUrlAutoResponse = 2,
		EditUrlResponse = 3
	}
}
