using System.Collections;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for ListViewHelper.
	/// </summary>
	public class ListViewHelper
	{
		public ListViewHelper()
		{
		}

		public static void AddRange(System.Windows.Forms.ListView LstView, System.Windows.Forms.ListViewItem[] LstViewItemArray)
		{
			IComparer lvSorter = LstView.ListViewItemSorter;
			LstView.ListViewItemSorter = null; //to avoid the sorting when inserting items !
			SortOrder sortOrder =LstView.Sorting; // To avoid sorting when added items
			LstView.Sorting=SortOrder.None; //To avoid sorting when added items
			bool autoarrange=LstView.AutoArrange;
			LstView.AutoArrange=false;
			View lstviewView = LstView.View;
			LstView.View=System.Windows.Forms.View.Details;
			LstView.SuspendLayout();
			LstView.BeginUpdate();
			LstView.Invalidate(true);
			ListViewHelper.ClearItems(LstView );
			LstView.Items.AddRange(LstViewItemArray);
			LstView.View=lstviewView;
			LstView.EndUpdate();
			LstView.ResumeLayout();
			LstView.Sorting=sortOrder;
			LstView.ListViewItemSorter = lvSorter;
			LstView.AutoArrange=autoarrange;
		}
		public static void ClearItems ( ListView LstView )
		{
			for ( int i = LstView.Items.Count - 1; i >= 0; i-- )
			{
				LstView.Items.RemoveAt ( i );
			}
		}	        
	}
}
