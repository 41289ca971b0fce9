/*
 * Prints one SMS message: the set SmsDocument's sender, recipients and text, wrapped inside the
 * page margins in Font (a 10 point Arial when Font is null). Text that does not fit goes on to
 * further pages. File > Print in the main window and the message view window set SmsDocument and
 * call Print after the print dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// PrintDocument for one SMS Document.
	/// </summary>
	public class SmsPrintDocument : PrintDocument
	{
		private Font font;
		private Document smsDocument;
		private string remaining;

		public SmsPrintDocument()
		{
		}

		public SmsPrintDocument(IContainer container)
		{
			container.Add(this);
		}

		public Font Font
		{
			get { return font; }
			set { font = value; }
		}

		public Document SmsDocument
		{
			get { return smsDocument; }
			set { smsDocument = value; }
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			remaining = null;
			if (smsDocument == null)
				return;
			string from = smsDocument.Originator == null ? "" : smsDocument.Originator.Text;
			string content = smsDocument.Content == null ? "" : smsDocument.Content.Text;
			remaining = "From: " + from + "\r\n"
				+ "To: " + smsDocument.RecipientsDisplayText + "\r\n\r\n"
				+ content;
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			if (remaining == null)
				return;
			Font printFont = font != null ? font : new Font("Arial", 10);
			try
			{
				RectangleF area = e.MarginBounds;
				StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
				int chars, lines;
				e.Graphics.MeasureString(remaining, printFont, area.Size, format, out chars, out lines);
				e.Graphics.DrawString(remaining.Substring(0, chars), printFont, Brushes.Black, area, format);
				remaining = remaining.Substring(chars);
				e.HasMorePages = chars > 0 && remaining.Length > 0;
			}
			finally
			{
				if (printFont != font)
					printFont.Dispose();
			}
		}
	}
}
