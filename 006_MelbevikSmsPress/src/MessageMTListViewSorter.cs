/*
 * Orders list rows that hold outgoing messages. Compare first decides whether the sorted column is
 * the sent-time column by matching the row's sent-time text against that column's cell. If it is,
 * rows are ordered by dates through CompareDateTimes; otherwise they are ordered by the cells'
 * text. Any exception leaves the result at its current value, and descending order negates
 * whatever was reached.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	public class MessageMTListViewSorter : IComparer
	{
		#region "Constructors/Destructors"

		/// <summary>
		/// Defaults to column index 2 in ascending order.
		/// </summary>
		public MessageMTListViewSorter()
		{
			this.col = 2;
			this.order = SortOrder.Ascending;
		}

		public MessageMTListViewSorter(int column, SortOrder order)
		{
			this.col   = column;
			this.order = order;
		}

		#endregion

		#region "IComparer"

		/// <summary>
		/// Returns 0 when the two rows' documents are not both MessageMTDocument.
		/// </summary>
		public int Compare(Object x, Object y)
		{
			int compareResult = 0;

			try
			{
				DocumentListViewItem xLvi = (DocumentListViewItem) x;
				DocumentListViewItem yLvi = (DocumentListViewItem) y;
				if ((xLvi.Document is MessageMTDocument) && (yLvi.Document is MessageMTDocument))
				{
					MessageMTDocument xMessage = (MessageMTDocument) xLvi.Document ;
					MessageMTDocument yMessage = (MessageMTDocument) yLvi.Document ;
					// Only x is checked: if x's sent-time text, trimmed, equals its trimmed cell
					// in column col, the column is treated as the date column.
					SmsDateTime xSent = xMessage.Sent;
					SmsDateTime ySent = yMessage.Sent;
					
					// See if we are trying to sort by datetimes
					if (xSent.ToString().Trim() == ((ListViewItem) x).SubItems[col].Text.Trim())
					{
						SmsDateTime xModified = xMessage.Modified;
						SmsDateTime yModified = yMessage.Modified;
						// In ascending order a row without a sent time sorts before every row with
						// one, and two such rows are ordered by modified time.
						if (xSent.DateTimeSet && ySent.DateTimeSet)
						{
							// Compare by the Sent property		
							compareResult = CompareDateTimes(xSent, ySent);
						}
						else if (!xSent.DateTimeSet && !ySent.DateTimeSet)
						{
							// Neither contains a Sent date,
							// Compare by the Modified property							
							compareResult = CompareDateTimes(xModified, yModified);
						}
						else if (!xSent.DateTimeSet)
						{
							// x has no Sent date, y does 
							// therefore x comes before y
							compareResult = -1;
						}
						else if (!ySent.DateTimeSet)
						{
							// y has no Sent date, x does
							// therefore y comes before x
							compareResult = 1;
						}
					}
					else
					{	
						compareResult = String.Compare(((ListViewItem) x).SubItems[col].Text, 
													   ((ListViewItem) y).SubItems[col].Text);
					}
				}
			}
			catch (Exception)
			{
				// Prevent all exceptions	
			}	
			
			// For example, a result of 1 becomes -1.
			if (order == SortOrder.Descending)
			{
				compareResult *= -1; // Invert the comparison result
			}

			return compareResult;
		}

		#endregion

		#region "Methods"

		/// <summary>
		/// Returns 1 when x is earlier, so ascending order lists later times first; for example,
		/// 09:00 against 10:00 gives 1.
		/// </summary>
		private int CompareDateTimes(SmsDateTime x, SmsDateTime y)
		{
			if (x.DateTime < y.DateTime)
			{
				return 1;
			}
			else if (x.DateTime > y.DateTime)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}

		#endregion

		#region "Member Variables"

		int col;
		SortOrder order;

		#endregion
	}
}
