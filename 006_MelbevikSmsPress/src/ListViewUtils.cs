using System;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Class to store funcs and vars associated with operations on the list view
	/// </summary>
	public class ListViewUtils
	{
		public System.Windows.Forms.ListViewItem GetResetSelectedItem ( System.Windows.Forms.ListView listView, int lastSelectedItemIndex )
		{
			System.Windows.Forms.ListViewItem retVal = null;
			
			for(int i=lastSelectedItemIndex; i < listView.Items.Count; i++)
			{
				if(listView.Items[i].Selected == false)
				{
					retVal = listView.Items[i];
					break;
				}
			}

			if ( retVal == null )
			{
				//Retain index - search above the last selected index
				for(int i=Math.Min(lastSelectedItemIndex, listView.Items.Count - 1); i >= 0; i--)
				{
					if(listView.Items[i].Selected == false)
					{
						retVal = listView.Items[i];
						break;
					}
				}
			}

			return retVal;
		}
		
		public static ListViewUtils Instance = new ListViewUtils();
	}
}
