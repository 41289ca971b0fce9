/*
 * Converts an auto-reply action string of the form "flash~sendemail#^#'text' Message" (the
 * "~sendemail" part is optional) to and from its parts: the flash value, the send-email value, the
 * message text and a short display label. The constructor hands the string to the RawMessage
 * setter to split it, and the getter joins the parts back together. PopulateMessage builds mtdoc
 * either from that separator format or, when there is no separator, from XML found by RuleManager,
 * and records which path it took in old_format. GetRawMessage then uses old_format to choose how
 * to serialize mtdoc, so it relies on PopulateMessage having set mtdoc first.
 */
using System;

namespace Melbevik.SmsPress
{
    public class AutoReplyMessage
    {
        private string message = "";
        private int flash_message = 0;
        /// <summary>
        /// A negative value means there is no "~sendemail" segment, and the RawMessage getter then
        /// leaves it out.
        /// </summary>
        private int sendemail = -1;
        private string id_separator = "#^#";
        private string display_text = "";
        public MessageMTDocument mtdoc = null;
        /// <summary>
        /// Set by PopulateMessage: true for the "#^#" separator format, false for the XML format.
        /// </summary>
        private bool old_format = true;

        public AutoReplyMessage(string raw_msg)
        {
            RawMessage = raw_msg;
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }
        public int FlashMessage
        {
            get
            {
                return flash_message;
            }
            set
            {
                flash_message = value;
            }
        }
        public int SendEmail
        {
            get
            {
                return sendemail;
            }
            set
            {
                sendemail = value;
            }
        }
        public string DisplayText
        {
            get
            {
                // With no mtdoc a generic label is returned; otherwise the text is cut to 20
                // characters, so a 25-character text becomes "'<first 20>...' Message".
                if (mtdoc == null)
                {
                    return "Message";
                }
                else
                {
                    if (mtdoc.Content.Text.Length > 20)
                    {
                        display_text = mtdoc.Content.Text.Substring(0, 20);
                        display_text = "'" + display_text + "...' Message";
                    }
                    else
                    {
                        display_text = "'" + mtdoc.Content.Text + "' Message";
                    }

                    return display_text;
                }
            }
        }
        public string RawMessage
        {
            get
            {
                // An empty message returns the stored label instead of rebuilding the string.
                if (message == "")
                {
                    return display_text;
                }
                else
                {
                    string raw_msg = "";

                    // With flash 1, sendemail 0 and message "Hi" this gives "1~0#^#'Hi' Message";
                    // with sendemail -1 it gives "1#^#'Hi' Message".
                    if (sendemail >= 0)
                    {
                        raw_msg = flash_message.ToString() + "~" + sendemail.ToString()
                            + id_separator + "'" + message + "' Message";
                    }
                    else
                    {
                        raw_msg = flash_message.ToString() + id_separator
                            + "'" + message + "' Message";
                    }

                    return raw_msg;
                }
            }
            set
            {
                string raw_msg = value;

                // Empty input clears the parts, but sendemail keeps its previous value.
                if (raw_msg == "")
                {
                    message = "";
                    flash_message = 0;
                    display_text = "Message";
                    return;
                }

                int pos = raw_msg.IndexOf(id_separator);

                if (pos >= 0)
                {
                    string prefix = raw_msg.Substring(0, pos);
                    message = raw_msg.Substring(pos + id_separator.Length);
                    // The quote wrapper is removed only when both ends are present, so "'Hi'
                    // Message" becomes "Hi"; any other text is kept as written.
                    if (message.StartsWith("'") && message.EndsWith("' Message"))
                    {
                        message = message.Substring(1);
                        message = message.Substring(0, message.Length - "' Message".Length);
                    }

                    // A prefix of "1~0" gives flash 1 and sendemail 0, and a plain "1" gives
                    // sendemail -1. A non-numeric part makes Int32.Parse throw a FormatException.
                    string[] arr = prefix.Split('~');

                    if (arr.Length == 1)
                    {
                        flash_message = Int32.Parse(prefix);
                        sendemail = -1;
                    }
                    else
                    {
                        flash_message = Int32.Parse(arr[0]);
                        sendemail = Int32.Parse(arr[1]);
                    }

                    if (message.Length > 20)
                    {
                        display_text = message.Substring(0, 20);
                        display_text = "'" + display_text + "...' Message";
                    }
                    else
                    {
                        display_text = "'" + message + "' Message";
                    }

                    return;
                }

                // Text with no separator resets everything and sets sendemail to 0 rather than -1,
                // so the getter then returns the "Message" label.
                message = "";
                flash_message = 0;
                sendemail = 0;
                display_text = "Message";
            }
        }

        public void PopulateMessage(string action_text)
        {
            int pos = action_text.IndexOf(id_separator);

            if (pos >= 0)
            {
                old_format = true;

                string prefix = action_text.Substring(0, pos);
                message = action_text.Substring(pos + id_separator.Length);
                if (message.StartsWith("'") && message.EndsWith("' Message"))
                {
                    message = message.Substring(1);
                    message = message.Substring(0, message.Length - "' Message".Length);
                }

                mtdoc = new MessageMTDocument();
                // Only the value before "~" is used as the SMS class; Byte.Parse throws if it is
                // not a number from 0 to 255.
                mtdoc.SmsClass = new SmsClass(Byte.Parse(prefix.Split('~')[0]));
                mtdoc.Content = new Content(message);
            }
            else
            {
                old_format = false;

                // extract xml from text
                System.Text.RegularExpressions.MatchCollection matches = RuleManager.Instance.GetMessageXml(action_text);

                string xml = "";

                // mtdoc is replaced only when exactly one XML match is found; zero or several
                // matches leave it unchanged.
                if (matches.Count == 1) {
                    xml = matches[0].Groups[0].Value;
                    mtdoc = RuleManager.Instance.PopulateMessageDoc(xml);
                }
            }
        }

        public string GetRawMessage(bool for_display)
        {
            if (old_format)
            {
                // The display form is rebuilt from the SMS class and the text; otherwise the
                // RuleManager serialization is used, the same as for the XML path.
                if (for_display)
                {
                    return mtdoc.SmsClass.Value.ToString() + id_separator + "'" + mtdoc.Content.Text +
                        "' Message";
                }
                else
                {
                    return RuleManager.Instance.ConvertMTDocToString(mtdoc) + " Message";
                }
            }
            else
            {
                return RuleManager.Instance.ConvertMTDocToString(mtdoc) + " Message";
            }
        }
    }
}
