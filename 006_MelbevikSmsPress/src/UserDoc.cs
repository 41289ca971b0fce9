/*
 * Represents one row of the t_user table and carries the SQL around it: login checking, listing
 * and searching users, adding, updating and soft-deleting them, and checking fields before a save.
 * Instance methods such as AddUser, UpdateUser and IsValidUser read the private fields, so callers
 * set the properties, or get an object from LoadUser, first. Static lookups build SQL text with
 * string values passed through Common.Normalize and run it through the shared
 * DatabaseManager.Instance. Deleted users stay in the table with deleted=1, and reads of t_user
 * filter them out with deleted=0.
 */
using System;
using System.Data;
using System.Text;
namespace Melbevik.SmsPress
{
	public class UserDoc
	{
		private String _username;
		private String _password;
		/// <summary>
		/// Kept beside _password so IsValidUser can compare the two; LoadUser copies the stored
		/// password into it so a loaded user passes that check unchanged.
		/// </summary>
		private String _conf_password;
		/// <summary>
		/// Role and privilege ids are written as f_role_id and f_privilege_id; IsValidUser treats 0
		/// as nothing selected.
		/// </summary>
		private int _role;
		private int _privilege;
		private int _id;
		/// <summary>
		/// Filled from the code columns of t_role and t_privilege by LoadUser; AddUser and
		/// UpdateUser do not write them back.
		/// </summary>
		private String _role_code;
		private String _privilege_code;
		/// <summary>
		/// Both LoadUser overloads set this to "sview"; the team below is read only when it holds
		/// "tview".
		/// </summary>
		private String _selected_privilege;
		private int _selected_team;

		public String Username
		{
			get
			{
				return _username;
			}
			set
			{
				_username =  value;
			}
		}

		public String Password
		{
			get
			{
				return _password ;
			}
			set
			{
				_password = value;
			}
		}

		public String ConfirmPassword
		{
			get
			{
				return _conf_password;
			}
			set
			{
				_conf_password = value;
			}
		}

		public int Role
		{
			get
			{
				return _role;
			}
			set
			{
				_role = value;
			}
		}

		public int Privilege
		{
			get
			{
				return _privilege ;
			}
			set
			{
				_privilege = value;
			}
		}

		public int Id
		{
			get
			{
				return _id ;
			}
			set
			{
				_id = value ;
			}
		}

		public String RoleCode
		{
			get
			{
				return _role_code;
			}
			set
			{
				_role_code =  value;
			}
		}

		public String PrivilegeCode
		{
			get
			{
				return _privilege_code;
			}
			set
			{
				_privilege_code =  value;
			}
		}

		public String SelectedPrivilege
		{
			get
			{
				return _selected_privilege;
			}
			set
			{
				_selected_privilege =  value;
			}
		}

		public int SelectedTeam
		{
			get
			{
				return _selected_team;
			}
			set
			{
				_selected_team = value;
			}
		}



		/// <summary>
		/// UserDoc constructor
		/// </summary>
		public UserDoc()
		{
		}

		/// <summary>
		/// Method to check the login of a user
		/// </summary>
		/// <returns></returns>
		public bool checkLogin(String userName,string password)
		{
			bool bflag=false;

			int count=0;
			// Counts matching non-deleted rows; any count above zero is a successful login,
			// otherwise the method returns false before touching the activation key.
			string sql="select count(id) from t_user where USER_NAME='{0}' and PASSWORD='{1}' and DELETED=0";

			sql=String.Format(sql,Common.Normalize(userName),Common.Normalize(password));

			count= (int) DatabaseManager.Instance.ExecuteScalar(sql);

			#region Updating activation key

			if(count > 0)
			{
				bflag = true;
			}
			else
			{
				return false;
			}

			// Start empty so that, when no key is configured, the comparison below sees empty
			// strings.
			String activationkeyUser = "";
			String activationkeyPwd = "";
			String activationkeyRole = "";

			string activationkeyFromConfig;
			if (CommonMultiUserUtil.IsActivationKeyInConfig(out activationkeyFromConfig))
			{
				// Fields 0 to 2 of the configured key are compared below with the database key's
				// first field, the login name and the password.
				string[] split = Common.getvaluesfromActivationKey(true);
				activationkeyUser = split[0];
				activationkeyPwd = split[1];
				activationkeyRole = split[2];
			}

			// Convert.ToString turns a null or DBNull scalar into an empty string, so the test
			// below also covers an empty t_activationkey table.
			string actkeyindb = Convert.ToString(DatabaseManager.Instance.ExecuteScalar("select activationkey from t_activationkey"));
			if(actkeyindb != null && actkeyindb.Trim() != "")
			{
				string[] split1 = Common.getvaluesfromActivationKey(actkeyindb, true);
				string db_actkeyuser = split1[0];
				// When any of the three pairs differs, a new key is encoded from the database
				// key's first field, the login name and password, two empty fields and field 5 of
				// the database key, then written under the name ActivationKey.
				if(db_actkeyuser != activationkeyUser || activationkeyPwd != userName || activationkeyRole != password)
				{
					string db_actkeydesc = split1[5];
					string encodedKey = Common.EncodeActivationKey(db_actkeyuser,userName,password , "" , "" , db_actkeydesc);

					RegistryManager.Instance.writeIntoFile("ActivationKey" , encodedKey);
				}
			}

			#endregion Updating activation key

			// Always true here, since a failed login returned early; the key update never changes
			// the result.
			return bflag;
		}

		public static DataTable GetUserDataList()
		{
			DataTable dtValues = new DataTable();

			// One row per non-deleted user, with role and privilege descriptions in place of their
			// ids, sorted by user name.
			dtValues=DatabaseManager.Instance.ExecTable("select u.id,u.user_name,u.password, r.description as role, p.description as privilege from t_user u inner join t_role r on f_role_id=r.id inner join t_privilege p on f_privilege_id=p.id where deleted=0 order by u.user_name");

			return dtValues;

		}

		public int AddUser()
		{
			String sql;
			int count;
			// The id is not generated here; whatever _id holds is inserted as given, and the count
			// reported by ExecSQLNoRec is returned.
			sql = "insert into t_user (id,user_name,password,f_role_id,f_privilege_id) values({0},'{1}','{2}',{3},{4});";
			sql = String.Format(sql,_id,Common.Normalize(_username),Common.Normalize(_password),_role,_privilege);
			count =   DatabaseManager.Instance.ExecSQLNoRec(sql);
			return count;
		}

		public int UpdateUser()
		{
			String sql;
			int count;

			// Also sets deleted=0, so updating the id of a soft-deleted user brings it back.
			sql = "update t_user set user_name='{0}',password='{1}',f_role_id={2},f_privilege_id={3},deleted=0 where id={4}";
			sql = String.Format(sql,Common.Normalize(_username),Common.Normalize(_password),_role,_privilege,_id);
			count = DatabaseManager.Instance.ExecSQLNoRec(sql);
			return count;
		}

		public int DeleteUser(String userIds)
		{
			String sql;
			int count =0;
			StringBuilder ids = new StringBuilder();
			// Keeps only parts that parse as integers, so " 3, x,7" becomes "3,7"; a null argument
			// is treated as an empty list.
			foreach (String part in (userIds ?? "").Split(','))
			{
				int userId;
				if (Int32.TryParse(part.Trim(), out userId))
				{
					if (ids.Length > 0)
					{
						ids.Append(",");
					}
					ids.Append(userId);
				}
			}
			userIds = ids.ToString();
			// Both statements run in one batch: users are flagged deleted rather than removed,
			// while their department memberships are deleted outright.
			sql = "update t_user set deleted = 1 where id in ("+userIds+")";
			sql = sql+ " ;delete from t_department_user where f_user_id in ("+userIds+")";
			count = DatabaseManager.Instance.ExecSQLNoRec(sql);
			return count;
		}
		/// <summary>
		/// Method to check whether user name exist or not
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public static bool IsUserExist(String userName)
		{
			// Any nonzero id, negative ones included, counts as existing; only 0, which GetUserId
			// also returns when nothing matches, means the name is free.
			bool result=true;

			int count=UserDoc.GetUserId(userName);
			if(count == 0)
			{
				result=false;
			}
			else if(count > 0)
			{
				result=true;
			}
			else
				result=true;
			return result;
		}

		/// <summary>
		/// Method to validate whether given userName already exist
		/// </summary>
		/// <param name="userName">User Name to be edited</param>
		/// <param name="userId">ID associated with given User</param>
		/// <returns></returns>
		public static bool IsDuplicateUser(String userName,int userId)
		{
			bool bFlag=true;

			// GetUserName looks only at other users (id other than userId), so saving a user under
			// its own name is not a duplicate.
			String dbUserName=UserDoc.GetUserName(userId,userName);

			if(dbUserName != null && dbUserName.Length>0)
				bFlag=true;
			else
				bFlag=false;
			return bFlag;
		}

		/// <summary>
		/// Method to return user id
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public static int GetUserId(String userName)
		{
			// isnull covers a null id; if the scalar itself comes back null, 0 is returned.
			String sql="select isnull(id,0) as id from t_user where user_name='{0}' and deleted=0";
			sql=String.Format(sql,Common.Normalize(userName));
			Object count;
			count = DatabaseManager.Instance.ExecuteScalar(sql);
			if(count != null)
			{
				return (int)count;
			}
			return 0;
		}

		/// <summary>
		/// Method to return user name based on id
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="userName"></param>
		/// <returns></returns>
		public static String GetUserName(int userId,String userName)
		{
			DataTable dtValues=new DataTable();
			Object count="";
			// Excludes userId itself; a null scalar gives "", otherwise the matching name is
			// returned as text.
			String sql="select isnull(user_name,'') as user_name from t_user where id!={0} and user_name='{1}' and deleted=0";
			sql=String.Format(sql,userId,Common.Normalize(userName));
			count = DatabaseManager.Instance.ExecuteScalar(sql);
			if(count == null)
			{
				return "";
			}
			else return count.ToString();
		}

		public static UserDoc LoadUser(int userId)
		{
			UserDoc objUD=null;

			String sql="select u.*,p.code as privilege_code, r.code as role_code from t_user u inner join t_privilege p on u.f_privilege_id = p.id inner join t_role r on u.f_role_id=r.id where u.id="+userId.ToString()+" and deleted=0";

			IDbConnection dbcon = DatabaseManager.Instance.CreateDbConnection();
			IDataReader dbreader = DatabaseManager.Instance.ExecSQL(sql, dbcon);
			// Each row replaces objUD, so the last row read wins; with no row the method returns
			// null.
			while(dbreader.Read())
			{
				objUD=new UserDoc();
				objUD.Id=(int)dbreader["id"];
				objUD.Username=dbreader["user_name"].ToString();
				objUD.Password=dbreader["password"].ToString();
				objUD.ConfirmPassword=objUD.Password;
				objUD.Role=(int)dbreader["f_role_id"];
				objUD.Privilege=(int)dbreader["f_privilege_id"];
				objUD.PrivilegeCode=dbreader["privilege_code"].ToString();
				objUD.RoleCode = dbreader["role_code"].ToString();
				objUD.SelectedPrivilege="sview";

			}

			// Reader and connection are closed after the loop, so the returned object holds no
			// open database resources.
			dbreader.Close();
			dbcon.Close();

			return objUD;
		}

		public static UserDoc LoadUser(String uname)
		{
			UserDoc objUD=null;


			// Same mapping as the id overload, matched on the normalized user name instead of the
			// id.
			String sql="select u.id, u.user_name, u.password,u.f_role_id, u.f_privilege_id, r.code as role_code, p.code as privilege_code from t_user u inner join t_role r on f_role_id=r.id inner join t_privilege p on f_privilege_id= p.id where user_name='"+Common.Normalize(uname)+"' and deleted=0";

			IDbConnection dbcon = DatabaseManager.Instance.CreateDbConnection();
			IDataReader dbreader = DatabaseManager.Instance.ExecSQL(sql, dbcon);

			while(dbreader.Read())
			{
				objUD=new UserDoc();
				objUD.Id=(int)dbreader["id"];
				objUD.Username=dbreader["user_name"].ToString();
				objUD.Password=dbreader["password"].ToString() ;
				objUD.ConfirmPassword=objUD.Password;
				objUD.Role=(int)dbreader["f_role_id"];
				objUD.Privilege=(int)dbreader["f_privilege_id"];
				objUD.RoleCode = dbreader["role_code"].ToString();
				objUD.PrivilegeCode=dbreader["privilege_code"].ToString();
				objUD.SelectedPrivilege="sview" ;
			}

			dbreader.Close();
			dbcon.Close();

			if (objUD != null)
			{
				if(objUD.SelectedPrivilege == "tview")
				{
					// Takes one department id for the user from t_department_user; a null result
					// leaves SelectedTeam at 0.
					Object val = DatabaseManager.Instance.ExecuteScalar("Select top 1 f_department_id id from t_department_user where f_user_id =" + objUD.Id.ToString());
					if (val != null)
					{
						objUD.SelectedTeam = (int)val;
					}
				}
			}

			return objUD;
		}

		public DataTable GetDeptUser(string DeptName)
		{
			DataTable dtValues=new DataTable();
			String sql="";
			// A non-empty name limits the list to members of that non-deleted department; an empty
			// name lists every non-deleted user.
			if(DeptName.Length >0)
			{
				sql = "select u.id,u.user_name,u.password, r.description as role, p.description as privilege from t_user u inner join t_role r on f_role_id=r.id inner join t_privilege p on f_privilege_id=p.id ";
				sql+= " inner join t_department_user du on u.id=du.f_user_id inner join t_department d on du.f_department_id=d.id ";
				sql+= " where d.name='{0}' and u.deleted=0 and d.deleted=0";
				sql=String.Format(sql,Common.Normalize(DeptName));
			}
			else
			{
				sql="select u.id,u.user_name,u.password, r.description as role, p.description as privilege from t_user u inner join t_role r on f_role_id=r.id inner join t_privilege p on f_privilege_id=p.id where deleted=0";
			}
			dtValues = DatabaseManager.Instance.ExecTable(sql);
			return dtValues;
		}

		public DataTable GetDeptUser(string DeptName,string fildName,string fildValue)
		{
			DataTable dtValues=new DataTable();
			String sql="";

			// sql holds only the extra filter clause; for example "AnyField" with value "ab"
			// matches ab anywhere in the user name, role description or privilege description.
			if(fildName.Equals("AnyField"))
			{
				sql = " and ( u.user_name like '%"+Common.Normalize(fildValue)+"%' or r.description like '%"+Common.Normalize(fildValue)+"%' or p.description like '%"+Common.Normalize(fildValue)+"%' ) " ;
			}
			else
			{
				// Any other field name is bracket-quoted by QuoteColumnName before it is used as a
				// column.
				sql=" and "+QuoteColumnName(fildName)+" like '%"+Common.Normalize(fildValue)+"%' ";
			}
			String sql1="";
			if(DeptName.Length >0)
			{
				// "All" keeps the left outer joins but adds no department condition, so users in
				// no department still appear, and a user in several departments appears once per
				// membership.
				if(DeptName.Equals("All"))
				{
					sql1= "select u.*,p.description as privilege, r.description as role from t_user u left outer join t_department_user du on u.id=du.f_user_id left outer join t_department d on du.f_department_id=d.id inner join t_role r on u.f_role_id=r.id inner join t_privilege p on u.f_privilege_id=p.id where 1=1 "+sql +" and u.deleted=0 ";
				}
				else
				{
					sql1 = "select u.*,p.description as privilege, r.description as role from t_user u left outer join t_department_user du on u.id=du.f_user_id left outer join t_department d on du.f_department_id=d.id inner join t_role r on u.f_role_id=r.id inner join t_privilege p on u.f_privilege_id=p.id "+
						" where d.name='"+Common.Normalize(DeptName)+"' "+sql+" and u.deleted=0 and d.deleted=0" ;
				}
			}
			else
			{
				// An empty department name drops the department joins entirely and applies only
				// the filter clause to non-deleted users.
				sql1="select u.*,p.description as privilege, r.description as role from t_user u inner join t_role r on r.id = u.f_role_id inner join t_privilege p on u.f_privilege_id=p.id where u.deleted=0"+sql;
			}
			dtValues = DatabaseManager.Instance.ExecTable(sql1);
			return dtValues;
		}

		private static string QuoteColumnName(string name)
		{
			// Wraps each dot-separated part in brackets and doubles any ], so "u.user_name"
			// becomes "[u].[user_name]" and "a]b" becomes "[a]]b]"; null gives "[]".
			string[] parts = (name ?? "").Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = "[" + parts[i].Trim().Replace("]", "]]") + "]";
			}
			return String.Join(".", parts);
		}

		/// <summary>
		/// Method to validate properties of User Object
		/// </summary>
		/// <param name="errMsg"></param>
		/// <returns></returns>
		public bool IsValidUser(out string errMsg)
		{
			StringBuilder errStr=new StringBuilder();
			errMsg="";
			bool bflag=false;
			// Every check runs even when an earlier one fails, so errMsg lists each problem on its
			// own line; the format checks report through the message of the exception they throw.
			try
			{
				User.ValidateUserNameFormat(_username);
			}
			catch(Exception ex)
			{
				errStr.Append(ex.Message+"\n");
			}

			try
			{
				User.ValidatePasswordFormat(_password);
			}
			catch(Exception ex)
			{
				errStr.Append(ex.Message+"\n");
			}

			if(_conf_password.Length <1 )
			{
				errStr.Append("Confirm Password cannot be blank.\n");
			}

			// The mismatch message is added only when both values are non-empty, so a blank
			// confirmation reports just the blank error.
			if(_password.Length >0 && _conf_password.Length >0 && _password != _conf_password)
			{
				errStr.Append("Password and Confirm Password values do not mactch.\n");
			}

			if(_role == 0)
			{
				errStr.Append("Select a valid Role.\n");
			}

			if(_privilege == 0)
			{
				errStr.Append("Select a valid Privilege.\n");
			}

			// Valid only when no message was collected; errMsg then stays "".
			if(errStr.ToString().Length == 0 )
			{
				bflag=true;
			}
			else
			{
				errMsg=errStr.ToString();
			}

			return bflag;
		}

		public static bool IsAdminUserPresentInSystem(int userId,int userRole)
		{
			// Lists every non-deleted user whose role has the code adm.
			string sql = "Select u.id, f_role_id from t_user u inner join t_role r on u.f_role_id=r.id where r.code='adm' and u.deleted=0";
			DataTable dt = DatabaseManager.Instance.ExecTable(sql);
			// With exactly one such user, false means userId is that user and userRole differs
			// from its current role; for example a sole admin with id 4 and role 1, checked with
			// (4, 2), gives false, while (4, 1) or (5, 2) give true.
			if(dt.Rows.Count == 1)
			{
				if((int)dt.Rows[0]["id"] == userId && (int)dt.Rows[0]["f_role_id"] != userRole)
				{
					return false;
				}
				return true;
			}
			else if(dt.Rows.Count > 1)
			{
				return true;
			}
			else
			{
				// With no admin user at all the method returns false.
				return false;
			}
		}
	}
}
