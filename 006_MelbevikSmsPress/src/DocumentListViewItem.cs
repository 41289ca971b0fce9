/*
 * A list-view row that keeps a reference to its document. Update does nothing here, and subclasses
 * override it to refresh their cells.
 */
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DocumentListViewItem.
	/// </summary>
	public class DocumentListViewItem : ListViewItem
	{

		public Document Document 
		{
			get 
			{
				return document;
			}
			set 
			{
				document = value;
			}
		}


        public virtual void Update()
        {
        }

	
        private Document document;

}
}
