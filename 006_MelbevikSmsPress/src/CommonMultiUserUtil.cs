/*
 * Builds the message-list SQL and view menus from the network user's selected view privilege
 * (self, team or all), syncs the local user table from a remote service, and stores departments
 * and their members. App.Instance.NetworkUser is the shared state: the menu handlers write
 * SelectedPrivilege and SelectedTeam, and the SQL builders read them when the list is reloaded.
 * User sync takes a database mutex, runs the service call and waits for it, then frees the mutex.
 * DepartmentDoc builds each change as one SQL batch from concatenated statements.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Data.Odbc;
using System.Data.Common;

using TD.SandBar;
using Microsoft.Win32;
using Melbevik.Common;

namespace Melbevik.SmsPress
{
	public class CommonMultiUserUtil
	{
		public CommonMultiUserUtil()
		{
		}


		/// <summary>
		/// Each appended clause starts with " and", so both follow the folder filter. An sview user
		/// sees only their own rows, a tview user sees the members of SelectedTeam, and aview, any
		/// other code or no network user adds no filter. For example, folder 5, direction 2 and an
		/// sview user with id 7 give "... where f_folder_id=5 and f_sms_direction_id = 2  and
		/// f_user_id in (7) order by t_message_mt.created desc".
		/// </summary>
		public static string GetNetworkViewSQL(int folderid,int smsdirection)
		{
			string userClause = "" ;
            string smsdirectionClause = "";

			if(App.Instance.NetworkUser !=null)
			{
				string privilegecode = App.Instance.NetworkUser.SelectedPrivilege ;
				switch(privilegecode)
				{
					case "sview":
						userClause= " and f_user_id in (" +App.Instance.NetworkUser.Id.ToString() + ")"; 
						break ;
					case "tview":
						userClause= " and f_user_id in ( select du.f_user_id from t_department_user du where f_department_id = " + App.Instance.NetworkUser.SelectedTeam.ToString() + ")"; 
						break ;
					case "aview":
						userClause= ""; 
						break ;
				}
			}
            
            // The direction filter is never applied to the Inbox, and only for a positive
            // direction.
            if (folderid != (int)Folder.FolderType.Inbox && smsdirection > 0)
            {
                smsdirectionClause = " and f_sms_direction_id = " + smsdirection.ToString() + " ";
            }

			string sql = "select t_message_mt.*,t_user.user_name from t_message_mt left outer join t_user on t_message_mt.f_user_id=t_user.id where f_folder_id=" + folderid.ToString() + smsdirectionClause + userClause ;
            sql += " order by t_message_mt.created desc";
			return sql;
		}

		/// <summary>
		/// Uses the same privilege switch as GetNetworkViewSQL, so a change to one must be made in
		/// the other. The result is meant to be appended to a caller's existing where clause.
		/// </summary>
		public static string GetUserClause()
		{
			if(App.Instance.NetworkUser==null)
				return "";
			string userClause = "" ;
			string privilegecode = App.Instance.NetworkUser.SelectedPrivilege ;
			switch(privilegecode)
			{
				case "sview":
					userClause= " and f_user_id in (" +App.Instance.NetworkUser.Id.ToString() + ")"; 
					break ;
				case "tview":
					userClause= " and f_user_id in ( select du.f_user_id from t_department_user du where f_department_id = " + App.Instance.NetworkUser.SelectedTeam.ToString() + ")"; 
					break ;
				case "aview":
					userClause= ""; 
					break ;
			}				

			return userClause;
		}

		/// <summary>
		/// The parameter is only hidden or left alone. Enabling and checking go to the form's own
		/// menu items. The query returns every privilege whose plevel is at or below the level of
		/// the user's own privilege code. Items are only enabled or checked here, never disabled or
		/// unchecked, so any item missing from the result keeps its earlier state.
		/// </summary>
		public static void AddMessageViewItems(MenuButtonItem mnuMessageView)
		{
			if(!App.nw || App.Instance.NetworkUser==null)
			{
				mnuMessageView.Visible = false;
				return ;
			}
			string sql = "select * from t_privilege where plevel <= (select plevel from t_privilege where code='" + Common.Normalize(App.Instance.NetworkUser.PrivilegeCode) + "')";
			System.Data.DataTable dt = DatabaseManager.Instance.ExecTable(sql);
			for(int i =0 ;i < dt.Rows.Count;i++)
			{
				string privilege = dt.Rows[i]["code"].ToString() ;
				switch(privilege)
				{
					case "aview":
						App.Instance.SmsPressForm.mnuAllView.Enabled = true ;
						if(App.Instance.NetworkUser.SelectedPrivilege == dt.Rows[i]["code"].ToString())
							App.Instance.SmsPressForm.mnuAllView.Checked = true ;
						break ;
					case "tview":
						App.Instance.SmsPressForm.mnuTeamView.Enabled = true ;
						// The team item is not checked here; AddTeamMenus checks the item of the
						// selected team.
						AddTeamMenus(App.Instance.SmsPressForm.mnuTeamView);
						break ;
					case "sview":
						App.Instance.SmsPressForm.mnuSelfView.Enabled = true ;
						if(App.Instance.NetworkUser.SelectedPrivilege == dt.Rows[i]["code"].ToString())
							App.Instance.SmsPressForm.mnuSelfView.Checked = true ;
						break ;
				}

			}
		}

		/// <summary>
		/// Rebuilds the team submenu from the departments the user belongs to. Each Tag holds the
		/// department id as a string, which btnitem_Activate parses back. With tview selected and
		/// no team chosen yet (SelectedTeam 0), the first returned team becomes the selection.
		/// </summary>
		private static void AddTeamMenus(MenuButtonItem mnuTeamView)
		{
			mnuTeamView.MenuItems.Clear();
			string sql ;
			sql = "select d.id, name from t_department d inner join t_department_user du on d.id = du.f_department_id and du.f_user_id =" + App.Instance.NetworkUser.Id.ToString();
			System.Data.DataTable dt = DatabaseManager.Instance.ExecTable(sql);
			// With no memberships, one disabled placeholder is added, so the submenu is never
			// empty.
			if(dt.Rows.Count<=0)
			{
				MenuButtonItem btnitem = new MenuButtonItem();
				btnitem.Tag= 0;
				btnitem.Text="Not Assigned to any Team";
				btnitem.Enabled = false;
				mnuTeamView.MenuItems.Add(btnitem);
				return ;
			}
			for(int i=0 ;i < dt.Rows.Count ;i++)
			{
				MenuButtonItem btnitem = new MenuButtonItem();
				btnitem.Tag= dt.Rows[i]["id"].ToString();
				btnitem.Text=dt.Rows[i]["name"].ToString();
				if(App.Instance.NetworkUser.SelectedPrivilege == "tview")
				{
					if(App.Instance.NetworkUser.SelectedTeam == 0)
					{
						// The direct (int) cast unboxes the id column, so that column must come
						// back as a 32-bit integer or an InvalidCastException is thrown.
						App.Instance.NetworkUser.SelectedTeam = (int) dt.Rows[i]["id"];
					}
					if(App.Instance.NetworkUser.SelectedTeam == (int) dt.Rows[i]["id"])
						btnitem.Checked = true ;
				}	
				btnitem.Activate += new MenuButtonItem.ActivateEventHandler(btnitem_Activate);
				mnuTeamView.MenuItems.Add(btnitem);
			}
		}
		

		/// <summary>
		/// Unchecks the self and all views and every team item before checking the clicked one.
		/// Doing it in this order keeps the loop from clearing the new check. The handler then
		/// switches to tview for that team and reloads the list so the new user clause takes
		/// effect.
		/// </summary>
		private static void btnitem_Activate(object sender ,System.EventArgs e)
		{
			App.Instance.SmsPressForm.mnuSelfView.Checked = false;
			App.Instance.SmsPressForm.mnuAllView.Checked = false;
			for(int i=0;i<App.Instance.SmsPressForm.mnuTeamView.MenuItems.Count;i++)
			{
				App.Instance.SmsPressForm.mnuTeamView.MenuItems[i].Checked = false;
			}
			int i2 = int.Parse(((MenuItemBase)sender).Tag.ToString());
			App.Instance.NetworkUser.SelectedTeam = i2;
			App.Instance.NetworkUser.SelectedPrivilege = "tview";
			((ButtonItemBase)sender).Checked = true;
			PopulateDocumentsListView();
		}

		/// <summary>
		/// Compares the exact runtime type name, so only a FolderTreeNode, not a subclass of it,
		/// triggers a reload.
		/// </summary>
		public static void PopulateDocumentsListView()
		{
			if(App.Instance.SmsPressForm.foldersTreeView.SelectedNode.GetType().Name=="FolderTreeNode")
				App.Instance.SmsPressForm.LoadFolderDocuments(((FolderTreeNode)App.Instance.SmsPressForm.foldersTreeView.SelectedNode).Folder );
		}


		/// <summary>
		/// Without network mode every delete is allowed. Users with role "msg" may delete only
		/// their own messages, and every other role may delete any message.
		/// </summary>
		public static bool AllowedToDeleteMessage(Document doc)
		{
			if(! App.nw)
				return true;
			if(App.Instance.NetworkUser.RoleCode=="msg")
			{
				if(App.Instance.NetworkUser.Id==doc.MsgUserId)
					return true ;

				return false;
			}
			return true;
		}

		#region "User Synchronization"

		/// <summary>
		/// Signature of DoNetworkUserSync, so that the sync can be started through BeginInvoke.
		/// </summary>
		public delegate void NetworkUsersSyncDelegate();

		NetworkUsersSyncDelegate m_NetworkUsersSyncDelegate ;

		/// <summary>
		/// Returns without syncing outside network mode, for an unactivated product, or when the
		/// MasterComm mutex cannot be obtained. Once the mutex is held, the finally block releases
		/// it on every path.
		/// </summary>
		public void SyncNetworkUsers()
		{
			if(! App.nw)
				return ;

			if(! App.Instance.User.IsProductActivated)
				return ;

			if (! LibManageNWInternetOperation.GetMutexDBTMutexWithModalMessage(DatabaseManager.Instance,"MasterComm",App.Instance.mutex_MasterComm_Key, false, "User Shync in progress at another terminal : "+App.Instance.MachineName, 360)) 
			{
				return;
			}

			m_NetworkUsersSyncDelegate = new NetworkUsersSyncDelegate(DoNetworkUserSync) ;

			try
			{
				// EndInvoke right after BeginInvoke blocks until the sync completes and rethrows
				// any exception from it. The empty catch then swallows that exception.
				IAsyncResult ar = m_NetworkUsersSyncDelegate.BeginInvoke(null,null) ;
				m_NetworkUsersSyncDelegate.EndInvoke(ar) ;
			}
			catch(Exception)
			{
			}
			finally
			{
				LibManageNWInternetOperation.FreeMutex(DatabaseManager.Instance,"MasterComm",App.Instance.mutex_MasterComm_Key);
			}
		}

		/// <summary>
		/// Sends the stored user name, password and product key, in that order, to the service
		/// operation. The base URL comes from the "baseURL" registry value, with a fallback. The
		/// local users are replaced only when the response is non-empty, no error string comes back
		/// and it holds exactly one table; every other outcome leaves t_user untouched without
		/// notice.
		/// </summary>
		private void DoNetworkUserSync()
		{
			ArrayList nickvalues = new ArrayList() ;
			nickvalues.Add(App.Instance.User.UserName) ;
			nickvalues.Add(App.Instance.User.Password);
			nickvalues.Add(App.Instance.User.ProductKey);
			string returnXmlString ;
			returnXmlString = NetworkUtil.CallServiceEndPoint(nickvalues,"GetNetworkUserList",RegistryManager.Instance.GetStringValue("baseURL","https://dmp.sms-gateway.example/","")+"services/ServiceEndPoint.aspx");
			string errStr = "";

			if(returnXmlString!="")
			{
				DataSet retDS = (DataSet) NetworkUtil.ProcessResult(returnXmlString,out errStr);
				if(errStr == "")
				{
					if(retDS.Tables.Count ==1)
					{
						UpdateNetworkUsers(retDS);
					}
				}
			}
		}


		/// <summary>
		/// Only one insert command is attached, so the adapter can insert the service's rows only
		/// if they are in the Added state. On failure the transaction is rolled back and the
		/// exception text is shown, and the objects are disposed either way.
		/// </summary>
		private void UpdateNetworkUsers(DataSet ds)
		{
			IDbConnection m_dbUpdate = DatabaseManager.Instance.CreateDbConnection();
			// The old users are deleted in the same transaction as the new ones are written, so a
			// failed update leaves them in place.
			IDbTransaction transaction = m_dbUpdate.BeginTransaction();
			IDbCommand deleteCommand = DatabaseManager.Instance.CreateCommand("Delete from t_user",m_dbUpdate);
			deleteCommand.Transaction = transaction;
			DbDataAdapter dataadapter;
			dataadapter = DatabaseManager.Instance.CreateDataAdapter("select * from t_user",m_dbUpdate);
			dataadapter.SelectCommand.Transaction = (DbTransaction)transaction;
			DbCommandBuilder custCB = (DbCommandBuilder)DatabaseManager.Instance.CreateCommandBuilder(dataadapter) ;
			try
			{
				deleteCommand.ExecuteNonQuery();
				// The insert command is derived from the "select * from t_user" schema, so the
				// service columns must match t_user's columns.
				dataadapter.InsertCommand = custCB.GetInsertCommand();
				dataadapter.InsertCommand.Transaction = (DbTransaction)transaction;
				dataadapter.Update(ds);
				transaction.Commit();
			}
			catch(Exception ex)
			{
				transaction.Rollback();
				App.Instance.UserInfo(null,ex.ToString());
			}
			deleteCommand.Dispose();
			dataadapter.Dispose();
			dataadapter = null;
			m_dbUpdate.Dispose();
		}

		#endregion user synchronization

		/// <summary>
		/// Resolves the user's id from the service list. The id stays 0 when the user is missing,
		/// the call returns nothing or an error comes back. If the local login check fails, a local
		/// user is created with that id, role 1 and privilege 3. The user is then loaded as
		/// NetworkUser, and any exception is shown without changing NetworkUser.
		/// </summary>
		public static void UpdateNetworkUserData(string username, string password, string productkey)
		{
			ArrayList nickvalues = new ArrayList() ;
			nickvalues.Add(username) ;
			nickvalues.Add(password);
			nickvalues.Add(productkey);
			try
			{
				int user_id=0 ;
				string returnXmlString ;
				returnXmlString = NetworkUtil.CallServiceEndPoint(nickvalues,"GetNetworkUserList",RegistryManager.Instance.GetStringValue("baseURL","https://dmp.sms-gateway.example/","")+"services/ServiceEndPoint.aspx");
				string errStr = "";

				if(returnXmlString!="")
				{
					DataSet retDS = (DataSet) NetworkUtil.ProcessResult(returnXmlString,out errStr);
					if(errStr == "")
					{
						if(retDS.Tables.Count ==1)
						{
							DataRow[] foundrows ;
							// A DataTable.Select filter expression; the name is passed through
							// Common.Normalize before it is quoted.
							foundrows = retDS.Tables[0].Select("user_name='" +Common.Normalize(username) + "'");
							if(foundrows.Length>0)
							{
								user_id = int.Parse(foundrows[0]["id"].ToString()); 
							}
						}
					}
				}
				UserDoc ud = new UserDoc();
				if(! ud.checkLogin(username,password))
				{
					ud.Id = user_id ;
					ud.Username = username ;
					ud.Password = password ;
					ud.Role = 1 ;
					ud.Privilege = 3;
					ud.AddUser();
				}
				App.Instance.NetworkUser = UserDoc.LoadUser(username);

			}
			catch(Exception ex)
			{
				App.Instance.UserInfo(null,ex.ToString());
			}
		}	

		/// <summary>
		/// The out value is always set, even when it is empty and false is returned.
		/// </summary>
		public static bool IsActivationKeyInConfig(out string act_key)
		{
			act_key = RegistryManager.Instance.GetStringValue("ActivationKey","","");
			if(act_key !="")
				return true ;
			return false;
		}

		#region DepartmentLogic
		
	}

	/// <summary>
	/// Reads and writes t_Department and its t_department_user links; listings and lookups ignore
	/// rows flagged deleted.
	/// </summary>
	public class DepartmentDoc
	{
        public DepartmentDoc() { }

        public DataTable GetDepartmentDataList()
        {
            DataTable dt = new DataTable();
            string sqlText = "select * from t_Department where deleted=0 Order By name";
            dt = DatabaseManager.Instance.ExecTable(sqlText);
            return dt;
        }

        public int AddDepartment(string DeptName, string DeptDesc, string userIds)
        {
            int retStatus = -1;

            string sqlText = "insert into t_Department (name,description,deleted ) values('" + Common.Normalize(DeptName) + "','" + Common.Normalize(DeptDesc) + "',0)";

            if (userIds.Trim().Length > 0)
            {
                sqlText += " ;declare @deptId int  set @deptId=@@identity ";
                string[] userIDArr = userIds.Split(",".ToCharArray());
                foreach (string user_id in userIDArr)
                {
                    int userId;
                    if (!int.TryParse(user_id.Trim(), out userId))
                        continue;
                    sqlText += "  insert into t_department_user (f_department_id,f_user_id) values(@deptId," + userId + ")";
                }

            }

            retStatus = DatabaseManager.Instance.ExecSQLNoRec(sqlText);

            return retStatus;
        }

        /// <summary>
        /// Also clears the deleted flag and replaces every membership. An empty or fully
        /// unparseable userIds therefore leaves the department with no members.
        /// </summary>
        public int UpdateDepartment(int DeptId, string DeptName, string DeptDesc, string userIds)
        {
            int retStatus = -1;
            string sqlText = "update t_Department set NAME='" + Common.Normalize(DeptName) + "',description='" + Common.Normalize(DeptDesc) + "',deleted=0 where id=" + DeptId ;

            sqlText += " ;delete from t_department_user where f_department_id=" + DeptId ;
            string[] userIDArr = userIds.Split(",".ToCharArray());

            foreach (string user_id in userIDArr)
            {
                int userId;
                if(int.TryParse(user_id.Trim(), out userId))
                {
                    sqlText += " ; insert into t_department_user (f_department_id,f_user_id) values(" + DeptId + "," + userId + ")" ;
                }
            }
            retStatus = DatabaseManager.Instance.ExecSQLNoRec(sqlText);

            return retStatus;
            
        }

        //To Delete department(s)
		public int	DeleteDepartment(string DepartmentIds)
		{
			int retStatus = -1;
			string idList = ToIdList(DepartmentIds);
			string sqlText="delete from t_Department where ID in ("+idList+")";

			sqlText+=" ; delete from t_department_user where f_department_id in  ("+idList+")";
			retStatus = DatabaseManager.Instance.ExecSQLNoRec(sqlText);

			return retStatus;
		}

		/// <summary>
		/// Keeps only entries that parse as integers; "4, a ,9" becomes "4,9", and null gives "".
		/// </summary>
		private static string ToIdList(string ids)
		{
			if (ids == null)
				return "";
			ArrayList list = new ArrayList();
			foreach (string id in ids.Split(",".ToCharArray()))
			{
				int value;
				if (int.TryParse(id.Trim(), out value))
					list.Add(value.ToString());
			}
			return string.Join(",", (string[])list.ToArray(typeof(string)));
		}

        //To check the department existance only
		public bool  IsDepartmentExist(string DepartmentName)
		{
            // Only an id of 0, which GetDepartmentId returns when no row is found, counts as not
            // existing. Positive and negative ids both count as existing.
            bool retStatus = true;

            int deptId = GetDepartmentId(DepartmentName);

            if (deptId == 0)
                retStatus = false;
            else if (deptId > 0)
                retStatus = true;
            else
                retStatus = true;

			return retStatus;
		}

		/// <summary>
		/// True when a different non-deleted department (id not equal to DepartmentId) already has
		/// this name. The database does the match, and the C# comparison then confirms it ignoring
		/// case.
		/// </summary>
		public bool IsDuplicateDepartment(string DepartmentName,int DepartmentId)
		{
			bool	retStatus=true;

            string department = GetDepartmentName(DepartmentId, DepartmentName);

			if(department!=null &&  department.Length>0 && department.Equals(DepartmentName, StringComparison.OrdinalIgnoreCase))
			{
					retStatus = true;
			}
			else
			{
				retStatus = false;
			}


			System.Diagnostics.Debug.WriteLine("retStatus IsDuplicateDepartment >>"+retStatus);
			return retStatus;
		}

		///<summary> Returns department Id for a given department name</summary>
		public int GetDepartmentId(string DepartmentName)
		{
			object   o = -1;
            string sqlText = "select isnull(id,0) from t_Department where NAME='" + Common.Normalize(DepartmentName) + "' and deleted=0";

			o = DatabaseManager.Instance.ExecuteScalar(sqlText);
            // A null scalar, meaning no matching row, is returned as 0.
            if(o == null)
            {
                return 0;
            }
            return int.Parse(o.ToString());
		}

        /// <summary>
        /// The caller's DepartmentId is excluded, so a department does not count as a duplicate of
        /// itself. Returns "" when nothing matches.
        /// </summary>
        public string GetDepartmentName(int DepartmentId, string DepartmentName)
        {
            object o = "";
            string sqlText = "select isnull(NAME,'') from t_Department where ID!=" + DepartmentId + " and NAME='" + Common.Normalize(DepartmentName) + "' and deleted=0";
            o = DatabaseManager.Instance.ExecuteScalar(sqlText);
            if (o == null)
                return "";

            return o.ToString();
        }

        public DataTable GetDepartmentData(int DepartmentId)
        {
            DataTable dt = new DataTable();

            // The left joins give one row per member, or a single row with null user columns for a
            // department with no members.
            string sqlText = "select d.name dept_name,d.description description,du.f_user_id user_id,u.user_name user_name from t_department d left outer join t_department_user du " +
                                " on d.id=du.f_department_id left outer join t_user u " +
                                " on du.f_user_id=u.id where d.id=" + DepartmentId + " and d.deleted=0";

            dt = DatabaseManager.Instance.ExecTable(sqlText);
            return dt;
        }

		#endregion

	}
}
