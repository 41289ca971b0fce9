/*
 * Top of the folder tree, holding no messages of its own. Loading shows nothing, and when the root
 * is selected the main form is told the count does not apply instead of being given a number.
 */
using System.Windows.Forms;
using System.Data;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for RootFolder.
	/// </summary>
	public class RootFolder : Folder
	{
		public RootFolder(int id, Folder.FolderType type, int parentID, string name)
			: base(id, type, parentID, name)
		{
		}

		#region UI

		/// <summary>
		/// Because every base path ends in OnFolderDocumentCountChanged, this override makes all of
		/// them report "not applicable" for the root.
		/// </summary>
		protected override void OnFolderDocumentCountChanged(ListView listView)
		{
			if(Node.IsSelected)
				FolderManager.Instance.SmsPressForm.OnFolderDocumentCountNotApplicable();
		}

		#endregion

		public override void LoadDocuments(ListView listView)
		{
			OnFolderDocumentCountChanged(listView);
		}

		/// <summary>
		/// The root has no document type, so this returns null.
		/// </summary>
		protected override Document CreateDocument(IDataReader dataReader)
		{
			return null;
		}

		protected override void AddListViewColumnHeaders(ListView listView)
		{
			OnFolderDocumentCountChanged(listView);
		}
	}
}
