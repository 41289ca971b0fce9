/*
 * Fills a WinForms TreeView with the non-deleted contact groups from t_group, nesting each group
 * under its parent and adding its contact count in parentheses. PopulateTree reads all groups in
 * one query, then walks the rows in name order. A Hashtable maps each group_id string to its
 * TreeNode so that later rows can find their parent. One IDbCommand is reused for every count
 * taken by GetContactCount.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;


namespace Melbevik.SmsPress
{
	public class CTreeView
	{
		/// <summary>
		/// This function populates a given winform tree view with 
		/// the contact groups read from the database.
		/// </summary>
		/// <param name="oTv">Tree view to populate</param>
		public void PopulateTree(System.Windows.Forms.TreeView oTv)
		{
			IDbConnection oConn = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand cmd = DatabaseManager.Instance.CreateCommand();
			cmd.Connection =oConn;
			cmd.CommandType = System.Data.CommandType.Text;

			System.Data.DataTable oTable=new DataTable() ;

			string strQuery;

			Hashtable oTable1=new Hashtable() ;

			oTv.Nodes.Clear();

			// Group 1 gets a leading space in its name, which puts it ahead of the other groups in
			// the name ordering; top-level names are trimmed again before they are shown.
			strQuery="select group_id,groupname,parentgroup_id,deleted from t_group ";
			strQuery+="where deleted=0 and group_id<>1 ";
			strQuery+="union  ";
			strQuery+="select group_id,' '+groupname,parentgroup_id,deleted from t_group ";
			strQuery+="where deleted=0 and group_id=1 ";
			strQuery+=" order by groupname";
            cmd.CommandText = strQuery;

			TreeNode oNode;
			TreeNode oNode1;

            System.Data.Common.DbDataAdapter da = DatabaseManager.Instance.CreateDataAdapter(strQuery, oConn);
            da.Fill(oTable);
            da.Dispose();

			string strGrName="";
			


			//Add the first node
			//This is regardless of the parentGroup_id
			//The function will add the first node containing all member registered 	

			for (int i=0; i<oTable.Rows.Count; i++)
			{
				// A parent id of 0 marks a top-level node: its count covers all non-deleted
				// contacts, and its Tag is "0" rather than its group id.
				if (int.Parse(oTable.Rows[i]["parentgroup_id"].ToString())==0)
				{
					//Get the group name
					strGrName=oTable.Rows[i]["groupname"].ToString().Trim();

					int intCount=GetContactCount(cmd,0);
					
					if (intCount>0)
					{
						strGrName=strGrName+" ("+intCount+")";
					}
					
					oNode=oTv.Nodes.Add(strGrName);
					oNode.Tag="0";

					try
					{
						oTable1.Add(oTable.Rows[i]["group_id"].ToString(),oNode);
					}
					catch(Exception exp)
					{
						MessageBox.Show(exp.Message);
						continue;
					}
				}
				
				else
				{
					
					try
					{
						// If a child row comes before its parent, the parent node is null, so the
						// Add throws, the message is shown and the group is left out.
						oNode1=(TreeNode)oTable1[oTable.Rows[i]["parentgroup_id"].ToString()];
						strGrName=oTable.Rows[i]["groupname"].ToString();
						int intCount=GetContactCount(cmd,(int)oTable.Rows[i]["group_id"]);
						
						if (intCount>0)
						{
							strGrName=strGrName+" ("+intCount+")";
						}
						
						oNode=oNode1.Nodes.Add(strGrName);
						oNode.Tag=oTable.Rows[i]["group_id"].ToString();
						oTable1.Add(oTable.Rows[i]["group_id"].ToString(),oNode);
					}
					catch(Exception exp)
					{
						MessageBox.Show(exp.Message);
						continue;
					}
				}
				
			}

			
			oTable.Dispose();
			oTable=null;

            da.Dispose();
			
			cmd.Dispose();

            DatabaseManager.Instance.CloseDbConnection(oConn);
			
			oTable1=null;
			// Only the first top-level node is expanded, with all its descendants.
			oTv.Nodes[0].ExpandAll();

		}

		int GetContactCount(IDbCommand cmd, int gr_id)
		{
			string strSql="";

			// Any other id counts the group's non-deleted contacts joined through t_groupcontacts.
			if (gr_id==0)
			{
                strSql = "select count(id) as con_count from t_contact where deleted=0";	
			}
			else
			{
                strSql = "select count(id) as con_count from t_contact inner join t_groupcontacts";
                strSql += " on t_contact.id=t_groupcontacts.contact_id";
                strSql += " where group_id=" + gr_id + " and deleted=0";	
			}
			
			cmd.CommandText=strSql;
			object o = cmd.ExecuteScalar();
			return (int)o;
		}

		public CTreeView()
		{
		}

		public void Initialize()
		{

		}
	}
}
