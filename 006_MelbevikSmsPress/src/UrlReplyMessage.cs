using System.Text.RegularExpressions;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for UrlReplyMessage.
	/// </summary>
	/// 
    // This class stores the message reference in an internal object (from SMS Press rule)
    // Separate string parameters for a general description, and a parameter for dynamic display of the dropdown itself.
    // This allows for 'reply' rules which are 'to customer', 'to team' or 'to team or customer'

    public class UrlReplyMessage
	{
        private string display_text = "";
        public MessageMTDocument mtdoc = null;
        private string _suffix = "";
		
		public UrlReplyMessage(string suffix)
		{
            _suffix = suffix;
        }

        // the display text is used to send to the rule engine when the action text is saved as:
        // "{-}{-}{-}{-}[middle_value]"
        public string DisplayText
        {
            get 
            {
                if (mtdoc == null)
                    return _suffix;


                if(mtdoc.Content.Text.Length > 20)
                {
                    display_text = mtdoc.Content.Text.Substring(0, 20);
                    display_text = "'" + display_text + "...' " + _suffix;
                }
                else
                {
                    display_text = "'" + mtdoc.Content.Text + "' " + _suffix;
                }

               
                return display_text;
            }
        }

        // usually this will be called from the code which populates the rule form
        public void PopulateMessage(string action_text)
        {
            MatchCollection results = RuleManager.Instance.GetMessageXml(action_text);
            string res = "";
            if (results.Count == 1)
            {
                res = results[0].Groups[0].Value;
                mtdoc = RuleManager.Instance.PopulateMessageDoc(res);
            }
        }

        // to be called from rule engine.
        public string GetRawMessage()
        {
            return (RuleManager.Instance.ConvertMTDocToString(mtdoc) + " " + _suffix);
        }

	}
}
