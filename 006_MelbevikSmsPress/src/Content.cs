/*
 * Holds an SMS text and provides static checks that run on a RichTextBox before sending. Validate
 * rejects empty text, and text over 160 characters unless long messages are allowed or splitting
 * is requested. It also rejects text whose non-merge-field part falls outside the GSM 03.38 set,
 * colouring the offending characters red before throwing. CalculateSmsLengthFromDisplayText
 * estimates the sent length with each merge field counted at its maximum value length.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Represents the text message that will be sent to recipients.
	/// </summary>
	public class Content
	{
		/// <summary>
		/// Anchored regex built from the GSM 03.38 characters as a bracket class. The + means an
		/// empty string never matches, so callers check that length is non-zero first.
		/// </summary>
		private static readonly string ContentValidationString = "^[" + 
			GSM0338.Instance.GSM0338Characters + "]+$";

		private static readonly Color IllegalCharacterHighlightColor = Color.Red;
		private static readonly Color DefaultCharacterColor = Color.Black;

		private string text;

		public string Text 
		{
			get { return text; }
			set { text = value; }
		}
		
		public Content(string text)
		{
			this.Text = text;
		}

		/// <summary>
		/// Checks if text contains any illegal characters and throws an applied exception if it does.
		/// </summary>
		public static void Validate(RichTextBox textBox, bool split)
		{
			string text = textBox.Text;
			if (text.Length == 0)
			{
				throw new ContentZeroLengthException();
			}
			else
			{
				// The 160-character limit applies only when the preference forbids longer messages
				// and no split was requested.
				if (!App.Pref.Allow_Message_Greater_160_Charecter &&
					!split)
				{
					if ( text.Length > 160 )
					{
						throw new ContentMaxLengthException();
					}
				}
				// Merge fields are stripped before the character check, so their placeholders are
				// not judged, and text made only of merge fields skips the check entirely.
				if (MergeFieldManager.Instance.StripMergeFieldsFromText(text).Length > 0
)
				{
					Match match = Regex.Match(MergeFieldManager.Instance.StripMergeFieldsFromText
(text), 
						ContentValidationString);
					if (!match.Success)
					{
						Content.HighlightIllegalCharacters(textBox, true);
						throw new ContentInvalidException();
					}
				}
			}
		}

		/// <summary>
		/// Changes character color in textbox to indicate whether they are illegal or not.
		/// </summary>
		/// <param name="textBox"></param>
		/// <param name="show"></param>
		public static void HighlightIllegalCharacters(RichTextBox textBox, bool show)
		{
			string text = textBox.Text;

			int origCursorPosition;
			int origSelectionLength;

			origCursorPosition = textBox.SelectionStart;
			origSelectionLength = textBox.SelectionLength;

			if (show == true)
			{
				for (int i = 0; i < text.Length; i++)
				{
					textBox.SelectionStart = i;
					textBox.SelectionLength = 1;
					
					// Each character is matched on its own, and protected selections are never
					// recoloured.
					Match match = Regex.Match(text.Substring(i, 1), ContentValidationString);
					if (!match.Success && !textBox.SelectionProtected)
					{
						textBox.SelectionColor = Content.IllegalCharacterHighlightColor;
					}
				}
			}
			else
			{
				for (int i = 0; i < text.Length; i++)
				{
					textBox.SelectionStart = i;
					textBox.SelectionLength = 1;
					// Hiding resets only characters that are currently red to black; other colours
					// are left alone.
					if (textBox.SelectionColor == Content.IllegalCharacterHighlightColor)
					{
						textBox.SelectionColor = Content.DefaultCharacterColor;
					}
				}
			}

			// Both loops move the selection across every character, so the caret and selection
			// saved above are put back here.
			if (origSelectionLength >= 0)
			{
				textBox.SelectionStart = origCursorPosition;
				textBox.SelectionLength = origSelectionLength;
			}
		}

		/// <summary>
		/// sum of length of characters and numbers of words in display text 
		/// and actual text from database
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static int CalculateSmsLengthFromDisplayText(string text)
		{
			int length = text.Length;
			MatchCollection matches = Regex.Matches(text, MergeFieldManager.MergeFieldDisplayMatchPattern);
			foreach(Match match in matches)
			{
				// Each display match counts as MergeFieldValueMaxLength instead of its own length:
				// a 20-character text holding one 8-character field, with a maximum of 30, gives
				// 20 + 30 - 8 = 42.
				length += MergeFieldManager.MergeFieldValueMaxLength - match.Value.Length;
			}
			return length;
		}	}

	public class ContentZeroLengthException : ApplicationException
	{
		private static readonly string Msg = "The message text cannot be empty.";
		public ContentZeroLengthException() : base(Msg){}
	}

	public class ContentMaxLengthException : ApplicationException
	{
		private static readonly string Msg = "The length of the message text cannot be greater than " +
			"160 characters.";
		public ContentMaxLengthException() : base(Msg){}
	}

	public class ContentInvalidException : ApplicationException
	{
		private static readonly string Msg = "The message text contains disallowed characters, " + 
			"which are highlighted in red.";
		public ContentInvalidException() : base(Msg){}
	}

}
