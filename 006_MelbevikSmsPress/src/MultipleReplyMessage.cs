using System.Text.RegularExpressions;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The "reply with message xxx to the first n senders and message yyy to others" rule action.
	/// Its action text is "&lt;messagemt .../&gt; to first n senders and &lt;messagemt .../&gt; to others"
	/// (the message form of RuleManager.ConvertMTDocToString).
	/// </summary>
	public class MultipleReplyMessage
	{
		private const string DefaultText = "Message xxx to first n senders and Message yyy to others";

		/// <summary>
		/// The message sent to the first firstCount senders.
		/// </summary>
		public MessageMTDocument firstMtdoc = null;

		/// <summary>
		/// The message sent to every later sender.
		/// </summary>
		public MessageMTDocument othersMtdoc = null;

		public int firstCount = 0;

		public void PopulateMessage(string action_text)
		{
			MatchCollection messages = RuleManager.Instance.GetMessageXml(action_text);
			Match count = Regex.Match(action_text, @"</messagemt> to first (\d+) senders and <messagemt");
			if (messages.Count == 2 && count.Success)
			{
				firstMtdoc = RuleManager.Instance.PopulateMessageDoc(messages[0].Groups[0].Value);
				othersMtdoc = RuleManager.Instance.PopulateMessageDoc(messages[1].Groups[0].Value);
				firstCount = int.Parse(count.Groups[1].Value);
			}
		}

		public string GetDisplayMessage()
		{
			if (firstMtdoc == null || othersMtdoc == null)
				return DefaultText;
			return Quote(firstMtdoc) + " to first " + firstCount + " senders and " + Quote(othersMtdoc) + " to others";
		}

		public string GetRawMessage()
		{
			if (firstMtdoc == null || othersMtdoc == null)
				return DefaultText;
			return RuleManager.Instance.ConvertMTDocToString(firstMtdoc) + " to first " + firstCount + " senders and "
				+ RuleManager.Instance.ConvertMTDocToString(othersMtdoc) + " to others";
		}

		private static string Quote(MessageMTDocument mtdoc)
		{
			string text = mtdoc.Content.Text;
			if (text.Length > 20)
				return "'" + text.Substring(0, 20) + "...'";
			return "'" + text + "'";
		}
	}
}
