/*
 * The message body box of the compose and template dialogs. A merge field stands in the text as
 * one {...} range, which MergeFieldManager marks protected. A key that would type into such a
 * range, or delete part of it, is swallowed; the caret goes to the range's opening brace and
 * Protected is raised, whose handler (MergeFieldManager.DeleteMergeFieldFromRichTextBox) then
 * removes the whole field. The box does this itself, as a RichTextBox that keeps no protection
 * marks would otherwise let the field be edited.
 */
using System;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// RichTextBox for message content with protected merge-field ranges.
	/// </summary>
	public class ContentTextBox : RichTextBox
	{
		public ContentTextBox()
		{
		}

		/// <summary>
		/// Backspace and Delete on a field, or on a selection that reaches into one.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
			{
				int start = SelectionStart;
				int length = SelectionLength;
				if (length == 0)
				{
					if (e.KeyCode == Keys.Back)
						start--;
					length = 1;
				}
				if (ProtectField(start, length))
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					return;
				}
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// A typed character replacing a selection that reaches into a field, or landing between
		/// a field's braces.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!Char.IsControl(e.KeyChar) && ProtectField(SelectionStart, SelectionLength))
			{
				e.Handled = true;
				return;
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Finds the first field that the range start..start+length-1 touches (for a length of 0,
		/// the field the caret sits inside). If there is one, puts the caret on its opening brace,
		/// raises Protected and returns true.
		/// </summary>
		private bool ProtectField(int start, int length)
		{
			string text = Text;
			string left = MergeFieldManager.MergeFieldDisplayLeftDelimiter;
			string right = MergeFieldManager.MergeFieldDisplayRightDelimiter;
			int open = text.IndexOf(left);
			while (open >= 0)
			{
				int close = text.IndexOf(right, open + 1);
				if (close < 0)
					break;
				int next = text.IndexOf(left, open + 1);
				if (next >= 0 && next < close)
				{
					open = next;
					continue;
				}
				bool touched = length > 0
					? start <= close && start + length - 1 >= open
					: start > open && start <= close;
				if (touched)
				{
					Select(open, 0);
					OnProtected(EventArgs.Empty);
					return true;
				}
				open = text.IndexOf(left, close + 1);
			}
			return false;
		}
	}
}
