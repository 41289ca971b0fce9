using System;
using System.Collections;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	///     This class is an implementation of the 'IComparer' interface.
    ///     It is passed to the sort method of the ListView control.
	/// </summary>
	/// 
    public class ColumnSorter : IComparer
    {
        private SortHelper.SortData sd;

        public int CurrentColumn
        {
            get
            { 
                return sd.sortcolumn;
            }
            set
            { 
                sd.sortcolumn = value;
                SortHelper.Instance.SetSortData("contacts", sd);
            }
        }

        public int SortingOrder
        {
            get
            {
                return (int)sd.sortorder - 1;
            }
            set
            {
                sd.sortorder = (System.Windows.Forms.SortOrder)(value + 1);
                SortHelper.Instance.SetSortData("contacts", sd);
            }
        }

		/// <summary>
		///     This method is inherited from the IComparer interface.  
        ///     It compares the text of the current column of the two
        ///     items passed.
		/// </summary>
		/// <param name="x">First object to be compared</param>
		/// <param name="y">Second object to be compared</param>
		/// <returns>The result of the comparison. "0" if equal,
		/// negative if 'x' is less than 'y' and
		/// positive if 'x' is greater than 'y'</returns>
		public int Compare(object x, object y)
		{
            // The distribution list items must always appear first in the sorting order.  To achieve this, distribution lists
            // are returned as being less than contacts
            if (x.GetType().Name == "ContactRecipientListViewItem" && y.GetType().Name == "DistributionListViewItem") 
                return 1; 
            else if (x.GetType().Name == "DistributionListViewItem" && y.GetType().Name == "ContactRecipientListViewItem") 
                return -1; 
        
			int compareResult; 
            ListViewItem listviewX, listviewY;

			// Type cast the objects to ListViewItems to 
			// perform the correct comparison
			listviewX = (ListViewItem)x; 
			listviewY = (ListViewItem)y; 

			// Perform the comparison on the text of the current column
            if (this.SortingOrder == 0)
            {
                try
                {
                    string X = listviewX.SubItems[this.CurrentColumn].Text;
                    string Y = listviewY.SubItems[this.CurrentColumn].Text;
                    if (X.Trim() == "") X = "zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz";
                    if (Y.Trim() == "") Y = "zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz";
                    compareResult = System.String.Compare(
                                        X,
                                        Y
                                        );
                }
                catch
                {
                    compareResult = 1;
                }
            }
            else
            {
                try
                {
                    compareResult = System.String.Compare(
                                         listviewY.SubItems[this.CurrentColumn].Text,
                                         listviewX.SubItems[this.CurrentColumn].Text
                                         );
                }
                catch
                {
                    compareResult = 1;
                }
            } 
			// Return the result
			return compareResult;    
		}

        public ColumnSorter()
        {
            this.sd = SortHelper.Instance.GetSortData("contacts");
        }
    }
}
