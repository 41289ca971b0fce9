/*
 * Fills a combo box with all non-deleted groups ordered by parent id, using group_id as the value
 * and groupname as the text shown.
 */
using System.Data;
using System.Windows.Forms;


namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for FindManager.
	/// </summary>
	public class FindManager
	{
		public FindManager()
		{
		}

		public void FillListBox(ComboBox CBox)
		{
			IDbConnection dbConnection;
			DataSet myDataSet = new DataSet();
            System.Data.Common.DbDataAdapter myDataAdapter;
            dbConnection = DatabaseManager.Instance.CreateDbConnection();
            myDataAdapter = DatabaseManager.Instance.CreateDataAdapter("select * from t_group where deleted=0 order by parentgroup_id", dbConnection);
			myDataAdapter.Fill(myDataSet,"Group");
			myDataAdapter.Dispose();

			int iRec = myDataSet.Tables["Group"].Rows.Count;
			for(int i=0;i<iRec;i++)
			{
				// Groups whose parent id is not 0 get "----" before their name in the loaded table
				// only. For example, parent 3 and name Sales show as "----Sales", and the database
				// is unchanged.
				if( int.Parse(myDataSet.Tables["Group"].Rows[i]["parentgroup_id"].ToString()) != 0 )
				{
					myDataSet.Tables["Group"].Rows[i]["groupname"] = "----" + myDataSet.Tables["Group"].Rows[i]["GroupName"];
				}
			}

			CBox.DataSource = myDataSet.Tables["Group"];
			CBox.ValueMember = "group_id";
			CBox.DisplayMember = "groupname";
			DatabaseManager.Instance.CloseDbConnection(dbConnection);
		}
	}
}
