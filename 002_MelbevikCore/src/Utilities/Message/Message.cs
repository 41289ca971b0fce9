using System.Text.RegularExpressions;

namespace Melbevik.Core.Utilities.Message
{
    internal class Message
    {
        /// <summary>
        /// This function will work out how many characters
        /// the message content will be. Default character sets and Unicode
        /// will be taken into account, including extra characters from the
        /// extended character set.
        /// </summary>
        /// <param name="messageContent">Message content to check</param>
        /// <param name="charsUsed">Number of characters that will be used to send message</param>
        /// <param name="msgCount">Number of SMS required to send message</param>
        /// <param name="bIsUnicode">Is the message required to be encoded in Unicode</param>
        public static void GetMessageCount(
            string messageContent,
            out int charsUsed,
            out int msgCount,
            out bool bIsUnicode)
        {
            int extChars = 0;

            // Fetch string that contain characters from the standard character set and the escape characters
            string fullstandard =
                @"^[@£$\xA5\xE8\xE9\xF9\xEC\xF2\xC7\x0A\xD8\xF8\x0D\xC5\xE5\x5F\xC6\xE6\xDF\xC9 !\x22#\xA4%&\x27\xA1\xC4\xD6\xD1\xDC\xA7\xBF" +
                @"()*+,-./0123456789:;<=>?ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz\xE4\xF6\xF1\xFC\xE0]+$";
            string standardExtentions = @"^[\x5B\x5C\x5D\x5E~|€{}]+$";

            bIsUnicode = false;

            // Does this message fall within the standard or escape characters?
            Match match = Regex.Match(messageContent, fullstandard);

            if (!match.Success)
            {
                // Split each character into a char array
                char[] chars = messageContent.ToCharArray();

                for (int i = 0; !bIsUnicode && i < chars.Length; i++)
                {
                    /*
                    * Where the message parts doesn't fall into the standard / extended character set
                    * we know the type of message (Unicode)
                    */
                    if (!Regex.Match(chars[i].ToString(), fullstandard).Success)
                    {
                        // Is this part of the message an extended character
                        if (Regex.Match(chars[i].ToString(), standardExtentions).Success)
                            extChars++;
                        else
                        {
                            bIsUnicode = true;
                        }
                    }
                }
            }

            if (bIsUnicode)  // we have some unicode chars
            {
                msgCount = messageContent.Length;

                if (msgCount <= 70)
                {
                    msgCount = 1;
                }
                else
                {
                    msgCount += 66;
                    msgCount = msgCount - (msgCount % 67);
                    msgCount = msgCount / 67;
                }

                charsUsed = messageContent.Length;
                return;
            }  // not unicode

            msgCount = messageContent.Length + extChars;

            if (msgCount <= 160)
            {
                msgCount = 1;
            }
            else
            {
                // add the difference of the last segment
                msgCount += 152;

                // get rid of remainder
                msgCount = msgCount - (msgCount % 153);

                //div by 153 characters to get a count
                msgCount = msgCount / 153;
            }

            charsUsed = messageContent.Length + extChars;
        }
    }
}
