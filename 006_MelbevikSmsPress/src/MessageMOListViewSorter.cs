/*
 * Compare casts both rows to DocumentListViewItem and, only when both hold MessageMODocument
 * objects, decides per row pair whether column col is the receipt-time column by matching its text
 * against x's Received string. A match ranks rows by DateTimeSet and then CompareDateTimes.
 * Otherwise String.Compare orders the cell texts. Descending order negates either result.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Melbevik.SmsPress {
   /// The ListViewSorter shall allow a sorted output in a ListView.
   /// If a column shows the received date of the message, it is sorted as a date.
   /// Otherwise, sorting is alphabetic ascending or descending.
   public class MessageMOListViewSorter : IComparer {
      /// <summary>
      /// Zero-based subitem index, which must exist in every row or SubItems[col] throws.
      /// </summary>
      private int col;
      private System.Windows.Forms.SortOrder order;

      /// Creates a ListViewSorter that sorts ascending by the third column
      public MessageMOListViewSorter() {
         col = 2;
         order = System.Windows.Forms.SortOrder.Ascending;
      } // ListViewSorter()

      /// Creates a ListViewSorter that sorts by a given column, ascending or descending.
      /// \param column where the sorting is going to be performed
      /// \param order Ascending or Descending
      public MessageMOListViewSorter(int column,
                                   System.Windows.Forms.SortOrder order) {
         col = column;
         this.order = order;
      } // ListViewSorter()

      /// Compared items in a ListView
      /// \param x left-hand element
      /// \param y right-hand element
      /// \return Zero if equal, positive if x follows y or negative if x precedes y
      public int Compare(object x, object y) {
         int rt = 0;
         // These casts throw InvalidCastException if the ListView holds any other item type.
         DocumentListViewItem dx = (DocumentListViewItem) x;
         DocumentListViewItem dy = (DocumentListViewItem) y;
         if ((dx.Document is MessageMODocument)
            && (dy.Document is MessageMODocument)) {

            MessageMODocument modx = (MessageMODocument) dx.Document;
            MessageMODocument mody = (MessageMODocument) dy.Document;
            SmsDateTime mdateX = modx.Received;
            SmsDateTime mdateY = mody.Received;

            // Any column whose text equals x's received-date string is treated as the date column.
            // The check uses x alone.
            if (mdateX.ToString() == ((ListViewItem) x).SubItems[col].Text) {
               // Column is DateTime
               if (mdateX.DateTimeSet && mdateY.DateTimeSet) {
                  // Both dates are set, so only here is DateTime compared.
                  rt = CompareDateTimes(mdateX, mdateY);
               }
               else if (!mdateX.DateTimeSet && mdateY.DateTimeSet) {
                  // An undated x precedes a dated y: -1 ascending, flipped to +1 when descending.
                  // Undated rows therefore come first ascending and last descending, and two
                  // undated rows stay 0.
                  rt = -1;
               }
               else if (!mdateY.DateTimeSet && mdateX.DateTimeSet) {
                  rt = 1;
               }

               if (order == SortOrder.Descending)
                  rt *= -1;
            }
            else {
               // Column is alphabetical
               rt = String.Compare(((ListViewItem) x).SubItems[col].Text,
                  ((ListViewItem) y).SubItems[col].Text);
               if (order == SortOrder.Descending)
                  rt *= -1;
            }
         }
         // Stays 0 whenever either document is not a MessageMODocument, so such rows count as
         // equal to everything.
         return rt;
      } // Compare()

      /// Compare two DateTime values
      /// \param x left-hand value
      /// \param y right-hand value
      /// \return Zero if equal, positive if x is later than y or negative if x is earlier than y
      private int CompareDateTimes(SmsDateTime x,
                                       SmsDateTime y) {
         // Plain three-way comparison of the DateTime values, returning only -1, 0 or 1.
         if (x.DateTime < y.DateTime)
            return -1;
         else if (x.DateTime > y.DateTime)
            return 1;
         else
            return 0;
      } // CompareDateTimes()

   }
}
