using System.Collections;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Remembers, per view ("contacts" or a folder class name), the column and order the user
	/// last sorted by.
	/// </summary>
	public sealed class SortHelper
	{
		public static SortHelper Instance = new SortHelper();

		public struct SortData
		{
			public int sortcolumn;
			public SortOrder sortorder;
		}

		private SortHelper()
		{
		}

		/// <summary>
		/// A view not sorted yet is sorted by its first column, ascending.
		/// </summary>
		public SortData GetSortData(string key)
		{
			if (sortDataTable.ContainsKey(key))
				return (SortData)sortDataTable[key];

			SortData d = new SortData();
			d.sortcolumn = 0;
			d.sortorder = SortOrder.Ascending;
			return d;
		}

		public void SetSortData(string key, SortData d)
		{
			sortDataTable[key] = d;
		}

		private Hashtable sortDataTable = Hashtable.Synchronized(new Hashtable());
	}
}
