/*
 * Brings the database to version 4.5.2. On the SQL Server path (App.nw true) it adds f_user_id
 * columns and creates the department, privilege, role and user tables. It then rewrites
 * sp_msg_template to carry validity_period. Next it seeds roles, privileges, a UserDialog mutex
 * and a first user taken from the activation key. The Access path only records the version.
 */
namespace Melbevik.SmsPress
{
	using System;
	public class VersionUpdaterFor_V452: VersionUpdater
	{
		public VersionUpdaterFor_V452()
		{}

		public override CurrentVersion RunUpdates()
		{
			if(App.nw)
			{
				// Here the version is set before the updates; the Access branch sets it inside
				// RunAccessUpdates.
				SetCurrentVersion(4, 5, 2);

				try
				{
					RunMSDEUpdates();
				}
				catch (Exception ex)
				{
					// Any failure is rethrown with the full inner ex.ToString() text, so
					// UpdateVersionTable below is skipped and the version stays unrecorded.
					throw new Exception("DB Initialization failed. Error description - " + ex.ToString());
				}
				UpdateVersionTable(ver);				
			}
			else
			{
				RunAccessUpdates();
			}
			return ver;
		}

		private CurrentVersion RunAccessUpdates()
		{
			SetCurrentVersion(4, 5, 2);				
			UpdateVersionTable(ver);				
			return ver;
		}
		private void RunMSDEUpdates()
		{
			System.Collections.Hashtable h = new System.Collections.Hashtable();
			
			string sql;
			
			sql = "alter table t_message_mt add  f_user_id int constraint df_t_message_mt_f_user_id default (0)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "alter table t_modetails add  f_user_id int";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			
			sql = "alter table t_preference add f_user_id int";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "create table t_department(id int not null identity, name varchar(50) collate Danish_Norwegian_CI_AS not null, description varchar(50) collate Danish_Norwegian_CI_AS,  deleted bit not null constraint DF_t_department_deleted default (0))";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "create table t_department_user(id int not null identity, f_department_id int not null,f_user_id int not null)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);


			sql = "create table t_privilege(id smallint not null identity constraint PK_t_privilege primary key,code varchar(5) not null,description varchar(50) not null,plevel tinyint not null)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "create table t_role(id smallint not null identity constraint PK_t_role primary key,code varchar(10) not null,description varchar(50) not null)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			// t_user.id has no IDENTITY, so MigrateUserData must supply it (it uses 0). created
			// defaults to getdate() and deleted defaults to 0.
			sql = "create table t_user(id int not null,user_name varchar(50) collate Danish_Norwegian_CI_AS not null,password varchar(50) collate Danish_Norwegian_CI_AS not null,f_role_id int not null,f_privilege_id int not null,deleted bit not null constraint DF_t_user_DELETED default (0),created datetime not null constraint DF_t_user_CREATED default (getdate()))";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			// The column is added before the ALTER PROCEDURE below, whose UPDATE and INSERT
			// reference validity_period.
			sql = "alter table t_message_mt_template add validity_period int";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			// With @id > 0 the procedure updates that template, and otherwise it inserts one. It
			// returns -1 when another non-deleted template has the same name, -2 when no row was
			// affected, and 1 on success. The serializable level with updlock/holdlock or tablock
			// holds the name check until commit. Example: @id=0 with a live template named 'X'
			// already present rolls back and returns -1. On success @nid gets @id or @@identity.
			sql = "\r\nALTER PROCEDURE sp_msg_template \r\n@id int, \r\n@name varchar(15), \r\n@originator varchar(16), \r\n@content nvarchar(4000), \r\n@senderoption varchar(50), \r\n@validity_period int,\r\n@nid int output \r\nas \r\n\r\nset nocount on \r\n\r\ndeclare @rowcount int, @idkey int \r\n\r\nset transaction isolation level serializable \r\nbegin transaction t1 \r\nif @id > 0 --do update \r\nbegin \r\nselect id from t_message_mt_template with (updlock holdlock)  where id != @id and name=@name and deleted=0 \r\nselect @rowcount=@@rowcount \r\nif  @rowcount > 0 \r\n\tbegin \r\n\trollback transaction t1 \r\n\treturn -1 \r\n\tend \r\nupdate t_message_mt_template set name=@name, originator=@originator, content=@content, modified=getdate(), sender_option=@senderoption, validity_period=@validity_period where id=@id \r\nselect @rowcount=@@rowcount \r\nset @nid=@id \r\nif @rowcount = 0 \r\n\tbegin \r\n\trollback transaction t1 \r\n\treturn -2 \r\n\tend \r\nend \r\nelse  -- do insert \r\nbegin \r\nselect id from t_message_mt_template with (tablock) where name=@name and deleted=0 \r\nselect @rowcount=@@rowcount \r\nif @rowcount > 0 \r\n\tbegin \r\n\trollback transaction t1 \r\n\treturn -1 \r\n\tend \r\ninsert into t_message_mt_template with (tablockx)(name, originator, content, sender_option, validity_period)  values(@name, @originator, @content, @senderoption, @validity_period) \r\nselect @rowcount=@@rowcount, @nid=@@identity \r\nif @rowcount = 0 \r\n\tbegin \r\n\trollback transaction t1 \r\n\treturn -2 \r\n\tend \r\nend \r\n\r\ncommit transaction t1 \r\nreturn 1\r\n";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// Order matters: roles and privileges must exist before MigrateUserData inserts a user
			// pointing at role 1 and privilege 3.
			RunInitScripts();
			AddUserMutex();
			MigrateUserData();
		}
		private void RunInitScripts()
		{
			string sql;
			// On the freshly created identity tables numbering starts at 1, so roles become adm=1,
			// msg=2, admmsg=3. Privileges below become sview=1, tview=2, aview=3.
			sql = "Insert into t_role \t( code,description )  values  ( 'adm','Admin User' ) ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "Insert into t_role \t( code,description )  values  ( 'msg','Messaging User' ) ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "Insert into t_role \t( code,description )  values  ( 'admmsg','Admin Messaging User' ) ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// plevel is passed as quoted text and converted by SQL Server to tinyint.
			sql = "Insert into t_privilege \t( code,description,plevel )  values  ( 'sview','Self View','1' ) ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "Insert into t_privilege \t( code,description,plevel )  values  ( 'tview','Team View','2' ) ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "Insert into t_privilege \t( code,description,plevel )  values  ( 'aview','All View','3' ) ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
		}
		private void AddUserMutex()
		{
			string sql;
			sql = "Insert into t_mutex \t(mutex,mutexname)  values  ( 0,'UserDialog' ) ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
		}
		private void MigrateUserData()
		{
			// Convert.ToString turns a null or DBNull result into an empty string. In practice the
			// Trim check is what skips migration when no key is stored.
			string actkey = Convert.ToString(DatabaseManager.Instance.ExecuteScalar("select activationkey from t_activationkey"));
			if (actkey != null && actkey.Trim()!="")
			{
				string[] vals = Common.getvaluesfromActivationKey(actkey, true);
				string username = vals[1];
				string pass = vals[2];
				// Creates user id 0 from vals[1] and vals[2] of the key. Role 1 and privilege 3
				// match 'adm' and 'aview' as seeded by RunInitScripts.
				string sql = "insert into t_user (id,user_name,password,f_role_id,f_privilege_id) values(0,'" + Common.Normalize(username) + "','" + Common.Normalize(pass) + "',1,3)";
				DatabaseManager.Instance.ExecSQLNoRec(sql);
			}
		}
	}
}
