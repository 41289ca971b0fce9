/*
 * Builds three ordered lists of SQL Server statements when constructed: schema creation, seed
 * rows, and guarded drops. It runs a chosen list against a caller's SqlConnection. Each of the
 * four run methods hands its list to ExecuteScript, which executes the statements one by one
 * inside a single transaction, records every failing statement with its exception in the shared
 * errors table, and commits only when nothing failed. The run method then writes those failures to
 * a log file, if the given report path names an existing directory, and returns true when any
 * failure was recorded. TestInstallation is a separate probe that creates, fills and drops a
 * scratch table inside a transaction it always rolls back. Because errors is cleared at the start
 * of each run, the report and the returned flag describe only the most recent run on the instance.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Holds the statement lists and one failure table per instance. Concurrent runs on the same
	/// instance would clear and refill the same errors table, so each run's report is only
	/// meaningful when runs on one instance follow each other.
	/// </summary>
	public class DatabaseInstall
	{
		/// <summary>
		/// Names the three kinds of run. Only the first value is given, so the values are
		/// CreateObjects 0, InsertData 1 and DropObjects 2, in declaration order.
		/// </summary>
		public enum ActionType
		{
			CreateObjects = 0,
			InsertData,
			DropObjects,
		}

		/// <summary>
		/// Schema statements in the order they must run. Every table is created before any ALTER
		/// TABLE, trigger or procedure that names it, and each element is a whole command sent on
		/// its own.
		/// </summary>
		ArrayList installObjectsScripts = new ArrayList();
		/// <summary>
		/// Seed rows plus the SET IDENTITY_INSERT toggles around them. The toggles sit inside the
		/// list, so moving an INSERT out of its ON/OFF pair makes that insert fail.
		/// </summary>
		ArrayList insertDataScripts = new ArrayList();
		/// <summary>
		/// Drop statements, each wrapped in an existence check against sysobjects. Running this
		/// list on a database that lacks some of the objects therefore records no error for them.
		/// </summary>
		ArrayList dropObjectScripts = new ArrayList();

		/// <summary>
		/// Maps the full text of each failing statement to the exception it raised. Because the key
		/// is the statement text, two identical statements failing in one run leave a single entry.
		/// ExecuteScript clears and fills it; hasErrors and prepareErrorReport read it.
		/// </summary>
		Hashtable errors = new Hashtable();

		/// <summary>
		/// Fills all three lists once, so every later run on this instance reuses the same
		/// statement objects. The three calls fill separate lists and do not depend on each other's
		/// order.
		/// </summary>
		public DatabaseInstall()
		{
			InitializeInstallScripts();
			InitializeDropScripts();
			InitializeInsertDataScripts();
		}

		/// <summary>
		/// Checks that the connection can run DDL and DML by creating a one-column table, inserting
		/// a row and dropping the table in one transaction, then rolling everything back. Returns
		/// true only when all three statements and the final rollback succeed; any exception among
		/// them gives false. A failure to open the connection, or a connection left in a state
		/// other than Open, is not turned into false and reaches the caller. Unlike ExecuteScript,
		/// this method leaves the connection open afterwards.
		/// </summary>
		public bool TestInstallation(SqlConnection conn)
		{
			// The scratch column declares SQL_Latin1_General_CP1_CI_AI, the collation that most
			// install columns use, so the probe also fails when that collation cannot be used.
			string createtablescript = "CREATE TABLE [dbo].[etxttest] (\n";
			createtablescript += " [holder] [char] (1) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL \n";
			createtablescript += " ) ON [PRIMARY]";
			string inserttestrecordscript = "INSERT [dbo].[etxttest](holder) VALUES('a')";
			string templatedestruction = "drop table [dbo].[etxttest]";

			// Only a Closed connection is opened here. An exception from Open is thrown outside
			// the try, so the caller sees it rather than a false result.
			if(conn.State == ConnectionState.Closed)
			{
				conn.Open();
			}
			// Catches states such as Broken or Connecting, where Open was not called, and rejects
			// them with ApplicationException instead of running commands on them.
			if(conn.State != ConnectionState.Open)
			{
				throw new System.ApplicationException("Operation needs a open connection. Supplied connection is not open or cannot be opened");
			}

			// The command is enlisted in this transaction. SqlClient refuses to execute a command
			// on a connection with a pending local transaction unless the command's Transaction
			// property is set to it.
			SqlTransaction transaction = conn.BeginTransaction();
			SqlCommand cmdInsertSql = new SqlCommand("", conn);
			cmdInsertSql.CommandType = CommandType.Text;
			cmdInsertSql.Transaction = transaction;

			try
			{
				// The create, insert and drop run in this order because each needs the one before:
				// the insert needs the table, and the drop removes what the first two made.
				cmdInsertSql.CommandText = createtablescript;
				cmdInsertSql.ExecuteNonQuery();

				cmdInsertSql.CommandText = inserttestrecordscript;
				cmdInsertSql.ExecuteNonQuery();

				cmdInsertSql.CommandText = templatedestruction;
				cmdInsertSql.ExecuteNonQuery();

				// Rolled back even on success, so the probe leaves nothing behind. SQL Server
				// treats CREATE TABLE and DROP TABLE as transactional, so the rollback undoes all
				// three statements together.
				transaction.Rollback();
				return true;
			}
			catch(System.Exception)
			{
				// its ok, it was a test anyway.
				try
				{
					// A second rollback is attempted after a failure. If that rollback throws too,
					// the exception is swallowed so the method still returns false instead of
					// propagating.
					transaction.Rollback();
				}
				catch(System.Exception)
				{
				}
				return false;

			}
		}
		/// <summary>
		/// Runs the schema and seed statements as one list and therefore in one transaction. A
		/// failing seed row also rolls back every table, key and procedure created before it. The
		/// report is requested even when ReportPath is null; Directory.Exists(null) is false, so no
		/// file is written in that case. Returns true when any statement failed.
		/// </summary>
		public bool InstallDatabase(SqlConnection conn, String ReportPath)
		{
			// A fresh list leaves installObjectsScripts and insertDataScripts unchanged for later
			// runs. Schema comes first because every seed row needs its table and the defaults
			// added by the schema statements.
			ArrayList scripts = new ArrayList();
			scripts.AddRange(installObjectsScripts);
			scripts.AddRange(insertDataScripts);
			ExecuteScript(conn, scripts);
			prepareErrorReport(ReportPath,"InstallDatabase");
			return hasErrors();
		}

		/// <summary>
		/// Runs only the schema list. A null ReportPath skips the report; any other path is passed
		/// on and used only if it names an existing directory. Returns true when at least one
		/// statement failed and the whole list was rolled back, and false when everything
		/// committed.
		/// </summary>
		public bool CreateDatabaseObjects(SqlConnection conn, String ReportPath)
		{
			ExecuteScript(conn, installObjectsScripts);
			if(ReportPath != null)
			{
				prepareErrorReport(ReportPath,"CreateObjects");
			}
			return hasErrors();
		}

		/// <summary>
		/// Runs the drop list in one transaction: trigger and procedure drops first, then tables.
		/// Dropping a table also drops its own triggers, keys and default constraints, so
		/// trig_folder and the other triggers created at install go with their tables.
		/// </summary>
		public bool DropDatabaseObjects(SqlConnection conn, String ReportPath)
		{
			ExecuteScript(conn, dropObjectScripts);
			if(ReportPath != null)
			{
				prepareErrorReport(ReportPath,"DropObjects");
			}
			return hasErrors();
		}

		/// <summary>
		/// Runs only the seed list, which needs the tables from the schema list to exist already.
		/// On tables with a primary key, ids already present make those inserts fail, and the whole
		/// seed is rolled back. Tables without one, such as t_country and t_version, accept
		/// duplicate rows.
		/// </summary>
		public bool InsertData(SqlConnection conn, String ReportPath)
		{
			ExecuteScript(conn, insertDataScripts);
			if(ReportPath != null)
			{
				prepareErrorReport(ReportPath,"InsertData");
			}
			return hasErrors();
		}
		/// <summary>
		/// Reflects only the latest ExecuteScript call, because that method clears the table before
		/// running. True means at least one statement failed and the run was rolled back.
		/// </summary>
		private bool hasErrors()
		{
			if(errors.Count > 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Formats one block per recorded failure, giving the exception message followed by the
		/// statement text. Hashtable enumeration order is not defined, so the blocks need not
		/// follow the order in which the statements ran. The text is returned whether or not a file
		/// is written. When nothing failed, the text is empty, and an existing directory still
		/// receives an empty log file.
		/// </summary>
		private string prepareErrorReport(string reportFilePath,string scriptName)
		{
			StringBuilder s = new StringBuilder();
			string errorSQL="";
			Exception objError;

			IDictionaryEnumerator enumerator = errors.GetEnumerator();
			enumerator.Reset();
			while (enumerator.MoveNext())
			{
				errorSQL = enumerator.Key.ToString();
				// Both catch branches in ExecuteScript store an Exception, so this cast holds for
				// every entry the class puts in the table.
				objError = (Exception) enumerator.Value;
				
				s.Append("\n\n-------------------------------------------\n");
				s.Append("Error Message : " + objError.Message + "\n");
				s.Append("SQL : - \n");
				s.Append(errorSQL + "\n");
				s.Append("------------------------------------------------\n");			
			}

			// Directory.Exists returns false for a null, empty or nonexistent path, so each of
			// those quietly produces no file while the text is still returned.
			if(Directory.Exists(reportFilePath))
			{
				// Joins with a backslash. For example, a directory C:\logs with script name
				// CreateObjects gives C:\logs\installlog-CreateObjects.txt, so each kind of run
				// keeps its own log.
				string fileName = reportFilePath + "\\" + "installlog-" + scriptName + ".txt";
				if(File.Exists(fileName))
				{
					// An earlier log for the same kind of run is removed first, so the file holds
					// only the latest run's failures.
					File.Delete(fileName);
				}
				// File.CreateText writes UTF-8 text. The whole report is written in one call and
				// the writer is then closed to flush it to disk.
				StreamWriter sw = File.CreateText(fileName);
				sw.Write(s.ToString());
				sw.Close();

			}
		
			return s.ToString();

		}
		/// <summary>
		/// Runs every statement in list order on one transaction and keeps going after failures, so
		/// a single run collects all of them. A failing statement is recorded and skipped; later
		/// statements still run, even ones that depend on it, and their failures are recorded too.
		/// Afterwards the transaction is rolled back if anything failed and committed otherwise.
		/// The connection is then closed, even if the caller passed it in already open. Exceptions
		/// from Open, BeginTransaction, Commit or Rollback are not caught, and in that case Close
		/// is not reached.
		/// </summary>
		private void ExecuteScript(SqlConnection conn, ArrayList scripts)
		{

			// Same opening rule as TestInstallation: only a Closed connection is opened, and any
			// state other than Open after this point is rejected.
			if(conn.State == ConnectionState.Closed)
			{
				conn.Open();
			}
			if(conn.State != ConnectionState.Open)
			{
				throw new System.ApplicationException("Operation needs a open connection. Supplied connection is not open or cannot be opened");
			}
			// Tracks failure for this run alone. It shadows the hasErrors method inside this body,
			// so the method is not called here.
			bool hasErrors = false;
			SqlTransaction transaction = conn.BeginTransaction();
			string strScript = "";
			// One command object is reused for every statement and only its text changes. Setting
			// the transaction once therefore covers the whole list.
			SqlCommand cmdInsertSql = new SqlCommand("", conn);
			cmdInsertSql.CommandType = CommandType.Text;
			cmdInsertSql.Transaction = transaction;
			
			// clear hash table of errors
			errors.Clear();

			// Example with three statements where the second fails: the errors table gets one
			// entry, the third statement still runs, the flag ends true, and the first and third
			// statements are rolled back along with everything else.
			for (int i = 0; i < scripts.Count; i++)
			{
				// The lists are untyped ArrayLists, hence ToString. Every element this class adds
				// is a string, so the text comes back unchanged.
				strScript = scripts[i].ToString();
				cmdInsertSql.CommandText = strScript;
				try 
				{
					cmdInsertSql.ExecuteNonQuery();
				} 
				catch (SqlException exSql)
				{
					// Both catch branches record the same way. The indexer assignment replaces an
					// entry that has the same statement text, whereas Hashtable.Add would throw on
					// the duplicate key.
					hasErrors = true;
					// collecting SQLs causing errors
					errors[strScript] = exSql;
				}
				catch (Exception exceptionobject) 
				{
					hasErrors = true;
					// collecting SQLs causing errors
					errors[strScript] = exceptionobject;
				}

			}
			// All-or-nothing: one failure undoes every statement that succeeded in this run,
			// including created tables and procedures. The errors table still lists the failures,
			// so the report stays useful after the rollback.
			if(hasErrors)
			{
				transaction.Rollback();
			}
			else
			{
				transaction.Commit();
			}
			// Closing here means a later call with the same connection object reopens it through
			// the Closed branch above. A caller that wants the connection afterwards must open it
			// again.
			conn.Close();
			
		}

		/// <summary>
		/// Appends the schema in dependency order: tables, then primary keys, then default
		/// constraints, then procedures and triggers. Each statement is added as its own command,
		/// which CREATE PROCEDURE and CREATE TRIGGER need because each must be the only statement
		/// in its batch. No foreign keys are declared, so the seed can fill the tables in any
		/// relative order.
		/// </summary>
		private void InitializeInstallScripts()
		{
			// Working buffer for the statements built over several lines. Each new statement
			// starts by assigning to it rather than appending, so no text carries over from the
			// previous one.
			string script = "";

			// Creating Tables
			// ---------------
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_abbreviation] ( \n"
				+"\t[abbreviation_id] [int] IDENTITY (1, 1) NOT NULL ,\n"
				+" [replaceword] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [withword] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+" ) ON [PRIMARY]");


			// run_at_server is NOT NULL, but it receives a default of 0 further down. Inserts that
			// omit it therefore succeed once the constraints are in place.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_action] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL ,\n"
				+" [action] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL , \n"
				+ " [display_name] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [default_text] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [action_pattern] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+"\t[run_at_server] [bit] NOT NULL \n"
				+" ) ON [PRIMARY]");


			// Unlike the other tables, this one has no schema prefix, collation or filegroup
			// clause. It is created in the connection's default schema and takes the database's
			// default collation.
			installObjectsScripts.Add("create table t_activationkey \n"
				+" ( \n"
				+" activationkey varchar(5000) not null \n"
				+" )");

			// LastUpdateTime is a timestamp (rowversion) column that SQL Server changes on every
			// update of the row, and get_timestamps reads it to detect changed contacts. created,
			// modified, deleted, optout and f_country_id receive default constraints later in this
			// list.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_contact] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL ,\n"
				+" [first_name] [varchar] (15) COLLATE Latin1_General_CI_AI NULL , \n"
				+" [last_name] [varchar] (15) COLLATE Latin1_General_CI_AI NULL , \n"
				+" [nick_name] [varchar] (15) COLLATE Latin1_General_CI_AI NULL ,\n"
				+" [msisdn] [varchar] (15) COLLATE Latin1_General_CI_AI NULL ,\n"
				+" [email] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [company] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [notes] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [custom_field_1] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [custom_field_2] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [custom_field_3] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [custom_field_4] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [custom_field_5] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [created] [datetime] NOT NULL ,\n"
				+" [modified] [datetime] NOT NULL ,\n"
				+" \t[deleted] [bit] NOT NULL ,\n"
				+" [f_country_id] [int] NULL, \n"
				+" [optout] [smallint] NULL, \n"
				+" [LastUpdateTime] [timestamp] NULL \n"
				+", \n"
				+" [rbcarrierid] [int] NULL \n"
				+" ) ON [PRIMARY]");

			// is_custom separates the merge fields seeded as custom (1) from those that name a
			// contact column (0).
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_contact_merge_field] ( \n"
				+ " [id] [int] IDENTITY (1, 1) NOT NULL ,\n"
				+" \t[name] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL , \n"
				+" [is_custom] [bit] NOT NULL \n"
				+" ) ON [PRIMARY]");

			// The three expression columns are NOT NULL, and the defaults added below let a
			// country row be inserted without them.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_country] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [country_name] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [country_code] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [mobile_type] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [action] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [help_text] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [localcheckexpr] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL ,\n"
				+" [icheckexpr] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL ,\n"
				+" [replaceexpr] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL \n"
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_criteria] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [display_name] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [message_part] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [default_text] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+" ) ON [PRIMARY]");

			// Stores parent-group and member-group pairs. Its delete trigger below touches the
			// parent groups named in the deleted rows.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_distributiongroup] ( \n"
				+" [distributiongroup_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [parentgroup_id] [int] NULL , \n"
				+" [group_id] [int] NULL \n"
				+" ) ON [PRIMARY]");

			// pe_parent_id links folders into a tree; the seed uses 0 for the root and 1 for
			// folders directly under it. LastUpdateTime is the rowversion that get_timestamps and
			// trig_folder rely on.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_folder] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [f_folder_type_id] [int] NOT NULL , \n"
				+" [pe_parent_id] [int] NULL , \n"
				+" [name] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL ,\n"
				+" [created] [datetime] NOT NULL , \n"
				+" [modified] [datetime] NOT NULL , \n"
				+" [deleted] [bit] NOT NULL \n"
				+" , \n"
				+" [LastUpdateTime] [timestamp] NULL \n"
				+" ) ON [PRIMARY]");

			// id has no IDENTITY here, so the seed supplies folder type ids directly without
			// IDENTITY_INSERT. The same holds for t_message_mt_status, t_recipient_type, t_rule
			// and t_sms_direction.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_folder_type] ( \n"
				+" [id] [int] NOT NULL , \n"
				+" [name] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL \n"
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_from] ( \n"
				+" [from_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [smsfrom] [varchar] (16) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [ismobile] [bit] NULL , \n"
				+" [isdirty] [bit] NULL \n"
				+" ) ON [PRIMARY]");

			// deleted, created and modified are nullable here, unlike in t_folder. The defaults
			// added below fill them when an insert leaves them out, as sp_group's insert does for
			// the two dates.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_group] ( \n"
				+" [group_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [parentgroup_id] [int] NULL , \n"
				+" [groupname] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [deleted] [bit] NULL , \n"
				+" [created] [datetime] NULL , \n"
				+" [modified] [datetime] NULL \n"
				+", [LastUpdateTime] [timestamp] NULL \n"
				+" ) ON [PRIMARY]");

			// Holds one row per group membership. getfoldergroupcontentcount counts these rows per
			// group, and trig_grp_contacts touches the affected groups when rows are deleted.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_groupcontacts] ( \n"
				+" [groupcontact_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [group_id] [int] NULL , \n"
				+" [contact_id] [int] NULL \n"
				+" ) ON [PRIMARY]");

			// content is ntext, so the TEXTIMAGE_ON clause places its storage. messageguid gets an
			// inline default of '-1', and the remaining defaults are added later by ALTER TABLE.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_message_mt] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [f_folder_id] [int] NOT NULL , \n"
				+" [f_message_mt_status_id] [int] NULL , \n"
				+" [sms_type_id] [int] NOT NULL ,\n"
				+" [sms_class] [tinyint] NULL ,\n"
				+" [originator] [varchar] (16) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL ,\n"
				+" [content] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL ,\n"
				+" [deliver_after] [smalldatetime] NULL ,\n"
				+" [sent] [smalldatetime] NULL ,\n"
				+" [send_failure_description] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [created] [datetime] NOT NULL ,\n"
				+" [modified] [datetime] NOT NULL ,\n"
				+" [deleted] [bit] NOT NULL , \n"
				+" [f_sms_direction_id] [int] NULL , \n"
				+" [server_msg_id] [int] NULL ,\n"
				+" [sender_option] [varchar] (50),\n"
				+" [messageguid] [varchar] (100) DEFAULT '-1' COLLATE SQL_Latin1_General_CP1_CI_AI  NULL ,\n"
				+" [recepients_name] [varchar] (200) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+" , [LastUpdateTime] [timestamp] NULL \n"
				+") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");

			// This table gets no primary key in the list below. f_recipient_type_id takes the ids
			// seeded into t_recipient_type.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_message_mt_recipient] ( \n"
				+" [f_message_mt_id] [int] NULL , \n"
				+" [f_recipient_id] [int] NULL , \n"
				+" [f_recipient_type_id] [int] NULL \n"
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_message_mt_status] ( \n"
				+" [id] [int] NOT NULL , \n"
				+" [name] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL \n"
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_message_mt_template] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [name] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL , \n"
				+" [originator] [varchar] (16) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL , \n"
				+" [content] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL , \n"
				+" [created] [smalldatetime] NOT NULL , \n"
				+" [modified] [smalldatetime] NOT NULL , \n"
				+" [deleted] [bit] NOT NULL , \n"
				+" [sender_option] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+" ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");

			// etxtdescription uses varchar(8000), the largest fixed varchar length SQL Server
			// allows.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_modetails] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [motype] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [monumber] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [mokeyword] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [lastmomessagedownloaded] [int] NULL , \n"
				+" [lastmtmessagedownloaded] [int] NULL , \n"
				+" [requestpending] [bit] NULL \n"
				+", [etxtdescription] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL "
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_morequestpending] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [requestpending] [bit] NULL \n"
				+" ) ON [PRIMARY]");

			// Each seeded row names one lock with mutex set to 0. stamp is NOT NULL and defaults
			// to the insert time through the constraint added below.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_mutex] ( \n"
				+" [mutexid] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [mutex] [bit] NULL , \n"
				+" [mutexname] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL ,\n"
				+" [mutexkey] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [message] [varchar] (500) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [stamp] [datetime] NOT NULL \n"
				+" ) ON [PRIMARY]");

			// Values are stored as text next to a datatype tag; for example, Check_After_Minute
			// holds '3' tagged integer. preference_value allows up to 8000 characters.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_preference] ( \n"
				+" [preference_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [preference_name] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [preference_value] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [datatype] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_recipient_type] ( \n"
				+" [id] [int] NOT NULL , \n"
				+" [name] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL \n"
				+" ) ON [PRIMARY]");

			// id has no IDENTITY, so rule ids must come from whoever inserts the rule.
			// uploaded_to_server and date_created get defaults below.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_rule] ( \n"
				+" [id] [int] NOT NULL , \n"
				+" [rule_name] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL , \n"
				+" [global_condition] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL , \n"
				+" [enabled] [bit] NOT NULL , \n"
				+" [uploaded_to_server] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [unique_id] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [date_created] [smalldatetime] NULL \n"
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_rule_action] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [f_rule_id] [int] NOT NULL , \n"
				+" [f_action_id] [int] NOT NULL , \n"
				+" [action_text] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL \n"
				+" ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_rule_criteria] ( \n"
				+" [id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [f_rule_id] [int] NOT NULL , \n"
				+" [f_criteria_id] [int] NOT NULL , \n"
				+" [text_to_match] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [logic] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [negate_criteria] [bit] NULL \n"
				+" ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
			
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_signature] ( \n"
				+" [signature_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [signaturenote] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [senderid] [varchar] (15) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [isappend] [bit] NULL \n"
				+" ) ON [PRIMARY]");


			installObjectsScripts.Add("CREATE TABLE [dbo].[t_sms_direction] ( \n"
				+" [id] [smallint] NOT NULL , \n"
				+" [direction] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL \n"
				+" ) ON [PRIMARY]");

			// data_value and status_value are ntext, hence the TEXTIMAGE_ON clause; the table's
			// key is added below.
			installObjectsScripts.Add("CREATE TABLE [dbo].[t_transit] ( \n"
				+" [transit_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [table_name] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [data_value] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [action_value] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL , \n"
				+" [status_value] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+" ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_timestamp] ( \n"
				+" [timestamp_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [timestamp_name] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL, \n"
				+" [timestamp_value] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+" ) ON [PRIMARY]");

			installObjectsScripts.Add("CREATE TABLE [dbo].[t_version] ( \n"
				+" [version_id] [int] IDENTITY (1, 1) NOT NULL , \n"
				+" [version] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AI  NULL \n"
				+") ON [PRIMARY]");

			// Primary Keys and Constraints
			// ----------------------------
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_abbreviation] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_Abbreviation] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [abbreviation_id] \n"
				+" )  ON [PRIMARY]");

			// t_country receives only defaults for its three NOT NULL expression columns. It gets
			// no primary key, so its ids are not enforced as unique.
			script = "ALTER TABLE [dbo].[t_country] ADD \n";
			script += "CONSTRAINT [DF_t_country_localcheckexpr] DEFAULT ('') FOR [localcheckexpr],\n";
			script += "CONSTRAINT [DF_t_country_icheckexpr] DEFAULT ('') FOR [icheckexpr],\n";
			script += "CONSTRAINT [DF_t_country_replaceexpr] DEFAULT ('') FOR [replaceexpr]\n";

			installObjectsScripts.Add(script);

			// Every primary key in this run of statements is clustered on the table's identity or
			// id column, so rows are stored in key order.
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_action] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_ACTION] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_contact] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_CONTACT] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_contact_merge_field] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_CONTACT_MERGE_FIELD] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_criteria] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_CRITERIA] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_distributiongroup] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_DistributionGroup] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [distributiongroup_id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_folder] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_FOLDER] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_folder_type] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_FOLDER_TYPE] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_from] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_From] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [from_id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_group] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_Group] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [group_id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_groupcontacts] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_GroupContacts] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [groupcontact_id] \n"
				+" \t)  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_message_mt] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_MESSAGE_MT] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_message_mt_status] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_MESSAGE_MT_STATUS] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_message_mt_template] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_MESSAGE_MT_TEMPLATE] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_modetails] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_MODetails] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_morequestpending] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_MORequestPending] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_mutex] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_Mutex] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [mutexid] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_preference] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_PREFERENCE] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [preference_id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_recipient_type] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_RECIPIENT_TYPE] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_rule] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_RULE] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_rule_action] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_RULE_ACTION] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_rule_criteria] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_RULE_CRITERIA] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_signature] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_Signature] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [signature_id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_sms_direction] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_SMS_DIRECTION] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [id] \n"
				+" )  ON [PRIMARY]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_transit] WITH NOCHECK ADD \n"
				+" CONSTRAINT [PK_T_TRANSIT] PRIMARY KEY  CLUSTERED \n"
				+" ( \n"
				+" [transit_id] \n"
				+" )  ON [PRIMARY]");

			// Default constraints come after the keys. getdate() fills created and modified only
			// on insert, so a later update leaves modified as it was unless the statement sets it,
			// as sp_msg_template does.
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_action] ADD CONSTRAINT [DF_T_ACTION_RUN_AT_SERVER] DEFAULT (0) FOR [run_at_server]");
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_contact] ADD \n"
				+ " CONSTRAINT [DF_T_CONTACT_CREATED] DEFAULT (getdate()) FOR [created], \n"
				+ " CONSTRAINT [DF_T_CONTACT_MODIFIED] DEFAULT (getdate()) FOR [modified], \n"
				+ " CONSTRAINT [DF_T_CONTACT_DELETED] DEFAULT (0) FOR [deleted],\n"
				+ " CONSTRAINT [DF_T_CONTACT_OPTOUT] DEFAULT (0) FOR [optout],\n"
				+" CONSTRAINT [DF_T_CONTACT_F_COUNTRY_ID] DEFAULT (0) FOR [f_country_id]");
			// A folder inserted without pe_parent_id defaults to 0, the parent value the seed
			// gives the root folder.
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_folder] ADD \n"
				+ " CONSTRAINT [DF_T_FOLDER_PE_PARENT_ID] DEFAULT (0) FOR [pe_parent_id], \n"
				+ " CONSTRAINT [DF_T_FOLDER_CREATED] DEFAULT (getdate()) FOR [created], \n"
				+ " CONSTRAINT [DF_T_FOLDER_MODIFIED] DEFAULT (getdate()) FOR [modified], \n"
				+ " CONSTRAINT [DF_T_FOLDER_DELETED] DEFAULT (0) FOR [deleted]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_from] ADD \n"
				+ " CONSTRAINT [DF_T_From_IsDirty] DEFAULT (0) FOR [isdirty]");

			// Built in the script buffer because the statement spans several lines. All three
			// constraints go onto t_group in one ALTER TABLE.
			script = "ALTER TABLE [dbo].[t_group] ADD \n";
			script += "CONSTRAINT [DF_t_group_deleted] DEFAULT (0) FOR [deleted], \n";
			script += "CONSTRAINT [DF_T_Group_CREATED] DEFAULT (getdate()) FOR [created], \n";
			script += "CONSTRAINT [DF_T_Group_MODIFIED] DEFAULT (getdate()) FOR [modified] \n";
			installObjectsScripts.Add(script);

			// f_sms_direction_id and server_msg_id default to 0, which is not one of the ids
			// seeded into t_sms_direction (1 and 2).
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_message_mt] ADD \n"
				+ " CONSTRAINT [DF_T_MESSAGE_MT_CREATED] DEFAULT (getdate()) FOR [created], \n"
				+ " CONSTRAINT [DF_T_MESSAGE_MT_MODIFIED] DEFAULT (getdate()) FOR [modified], \n"
				+ " CONSTRAINT [DF_T_MESSAGE_MT_DELETED] DEFAULT (0) FOR [deleted], \n"
				+" CONSTRAINT [DF_T_MESSAGE_MT_F_SMS_DIRECTION_ID] DEFAULT (0) FOR [f_sms_direction_id], \n"
				+" \tCONSTRAINT [DF_T_MESSAGE_MT_SERVER_MSG_ID] DEFAULT (0) FOR [server_msg_id]");
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_message_mt_template] ADD \n"
				+ " CONSTRAINT [DF_T_MESSAGE_MT_TEMPLATE_CREATED] DEFAULT (getdate()) FOR [created], \n"
				+ " CONSTRAINT [DF_T_MESSAGE_MT_TEMPLATE_MODIFIED] DEFAULT (getdate()) FOR [modified], \n"
				+ " CONSTRAINT [DF_T_MESSAGE_MT_TEMPLATE_DELETED] DEFAULT (0) FOR [deleted]");
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_modetails] ADD \n"
				+ " CONSTRAINT [DF_T_MODetails_LastMOMessageDownloaded] DEFAULT (0) FOR [lastmomessagedownloaded], \n"
				+ " CONSTRAINT [DF_T_MODetails_LastMTMessageDownloaded] DEFAULT (0) FOR [lastmtmessagedownloaded], \n"
				+ " CONSTRAINT [DF_T_MODetails_RequestPending] DEFAULT (0) FOR [requestpending]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_mutex] ADD \n"
				+ " CONSTRAINT [DF_T_Mutex_stamp] DEFAULT (getdate()) FOR [stamp]");

			// New rules start with uploaded_to_server set to 'Not Uploaded' and date_created set
			// to the insert time.
			installObjectsScripts.Add("ALTER TABLE [dbo].[t_rule] ADD \n"
				+ " CONSTRAINT [DF_T_RULE_UPLOADED_TO_SERVER] DEFAULT ('Not Uploaded') FOR [uploaded_to_server], \n"
				+ " CONSTRAINT [DF_T_RULE_DATE_CREATED] DEFAULT (getdate()) FOR [date_created]");

			installObjectsScripts.Add("ALTER TABLE [dbo].[t_rule_criteria] ADD \n"
				+ " CONSTRAINT [DF_T_RULE_CRITERIA_F_CRITERIA_ID] DEFAULT (0) FOR [f_criteria_id]");

			// Returns one row per non-deleted folder with its count of non-deleted messages, and
			// one row per group. Group 1 is produced as a fixed row that counts all non-deleted
			// contacts, so the query from t_group skips group_id 1 to avoid listing it twice. For
			// example, a folder holding three non-deleted messages yields ('folder', id, parent,
			// name, 3, type). Sorting by type puts every folder before every group.
			installObjectsScripts.Add("CREATE PROCEDURE getfoldergroupcontentcount AS \n"
				+" select 'folder' as type,id,pe_parent_id as parentid,name as name,(select count(*) from t_message_mt where f_folder_id=t_folder.id and deleted=0) as contentcount,f_folder_type_id as foldertype from t_folder where deleted=0 \n"
				+" union \n"
				+" select 'group' as type,1 as id,0 as parentid,'General Contacts' as name,(select count(*) from t_contact where deleted=0) as contentcount,null as foldertype \n"
				+" union \n"
				+" select 'group' as type,group_id  as id,parentgroup_id  as parentid,groupname as name,(select count(*) from t_groupcontacts where  group_id=t_group.group_id) as contentcount,null as foldertype from t_group where group_id>1 and deleted=0 \n"
				+" order by type,id");

			// Returns one unnamed row of six columns: the latest modified time of folders and of
			// groups, then the non-deleted counts of folders, groups, messages and contacts.
			// Callers must read the columns by position.
			installObjectsScripts.Add("CREATE PROCEDURE getfoldergroupupdates AS \n"
				+" select \n"
				+" (select max(modified) from t_folder), \n"
				+" (select max(modified) from t_group), \n"
				+" (select count(*) from t_folder where deleted=0), \n"
				+" (select count(*) from t_group where deleted=0), \n"
				+" (select count(*) from t_message_mt where deleted=0), \n"
				+" (select count(*) from t_contact where deleted=0)");

			// The update sets name to itself, which changes nothing visible but still updates the
			// rows, giving them new rowversion values. After a hard delete from t_folder, the root
			// folders (type 1) therefore show a change that get_timestamps can detect.
			script = "CREATE TRIGGER trig_folder ON [dbo].[t_folder] \n";
			script += "FOR DELETE  \n";
			script += "AS \n";
			script += "update t_folder set name=name where f_folder_type_id = 1 \n";
			installObjectsScripts.Add(script);

			// Uses the same self-assignment to give every group that lost a membership row a new
			// rowversion, so a removed member shows up as a change to its group.
			script = "CREATE TRIGGER trig_grp_contacts ON [dbo].[t_groupcontacts] \n";
			script += "FOR DELETE \n";
			script += "AS \n";
			script += "update t_group set groupname=groupname where group_id in (select distinct group_id from deleted)\n";
			installObjectsScripts.Add(script);

			// Touches the parent groups of deleted distribution rows, taken from parentgroup_id in
			// the deleted pseudo-table.
			script = "CREATE TRIGGER trig_grp_distribution ON [dbo].[t_distributiongroup] \n";
			script += "FOR DELETE  \n";
			script += "AS \n";
			script += "update t_group set groupname=groupname where group_id in (select distinct parentgroup_id from deleted) \n";
			installObjectsScripts.Add(script);
			
			// Inserts (@id 0 or less) or updates (@id greater than 0) one contact under
			// serializable isolation. It returns -1 and rolls back when another non-deleted
			// contact has the same msisdn or when no row is affected, and returns 1 otherwise,
			// with @nid set to the contact's id. For example, inserting msisdn 447123456789 while
			// a non-deleted contact already holds it returns -1 and inserts nothing. With
			// ANSI_NULLS on, a NULL @msisdn never equals a stored value, so the duplicate check
			// does not block it.
			script = "CREATE PROCEDURE sp_contact \n" ;
			script += "@id int, \n" ;
			script += "@fname varchar(15), \n";
			script += "@lname varchar(15), \n";
			script += "@nname varchar(15), \n";
			script += "@msisdn varchar(15), \n";
			script += "@email varchar(50), \n";
			script += "@company varchar(50), \n";
			script += "@notes varchar(50), \n";
			script += "@cf1 varchar(15), \n";
			script += "@cf2 varchar(15), \n";
			script += "@cf3 varchar(15), \n";
			script += "@cf4 varchar(15), \n";
			script += "@cf5 varchar(15), \n";
			script += "@deleted bit, \n";
			script += "@countryid int, \n";
			script += "@optout int, \n";
			script += "@nid int output \n";
			script += "as \n";
			script += "set nocount on \n";
			script += "\n";
			script += "declare @rowcount int, @idkey int \n";
			script += "\n";
			script += "set transaction isolation level serializable \n";
			script += "begin transaction t1 \n";
			script += "if @id > 0 --do update \n";
			script += "begin \n";
			// updlock with holdlock keeps the matched key range locked until commit. Another
			// session therefore cannot claim the same msisdn between this check and the update.
			script += "select id from t_contact with (updlock holdlock)  where id != @id and msisdn=@msisdn and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if  @rowcount> 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// The update sets every editable column, including deleted, so passing @deleted 1 is
			// how this procedure marks a contact deleted. created and modified are left as they
			// are.
			script += "update t_contact set first_name=@fname, last_name=@lname,nick_name=@nname, msisdn=@msisdn, email=@email, company=@company, notes=@notes, custom_field_1=@cf1, custom_field_2=@cf2, custom_field_3=@cf3, custom_field_4=@cf4, custom_field_5=@cf5, deleted=@deleted, f_country_id=@countryid, optout= @optout  \n";
			script += " where id=@id \n";
			script += "select @rowcount=@@rowcount \n";
			script += "set @nid=@id \n";
			// Zero affected rows means no contact has @id. The update is rolled back and -1 is
			// returned, the same code as a duplicate.
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			script += "end \n";
			script += "else  -- do insert \n";
			script += "begin \n";
			// Under serializable isolation, the shared table lock taken by this read is held until
			// commit. The insert then asks for an exclusive table lock, so no other session can
			// add a matching msisdn between the check and the insert.
			script += "select id from t_contact with (tablock) where msisdn=@msisdn and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if @rowcount > 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// created and modified are not listed, so their getdate() defaults fill them.
			script += "insert  into t_contact with (tablockx) (first_name, last_name, nick_name, msisdn, email, company, notes, custom_field_1, custom_field_2, custom_field_3, custom_field_4, custom_field_5, deleted, f_country_id, optout)  values(@fname, @lname, @nname, @msisdn, @email, @company, @notes, @cf1, @cf2, @cf3, @cf4, @cf5, @deleted, @countryid, @optout) \n";
			// @@identity supplies the new id through @nid. On the update path @nid is simply @id.
			script += "select @rowcount=@@rowcount, @nid=@@identity \n";
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			script += "end \n";
			script += "\n";
			script += "commit transaction t1 \n";
			script += "return 1 \n";
			installObjectsScripts.Add(script);


			// Same insert-or-update pattern as sp_contact, with uniqueness on groupname among
			// non-deleted groups. Returns 1 with @nid set, or -1 after a rollback for a duplicate
			// name or when no row is affected.
			script = "CREATE PROCEDURE sp_group \n";
			script += "@id int, \n";
			script += "@gname varchar(50), \n";
			script += "@pid int, \n";
			script += "@deleted bit, \n";
			script += "@nid int output \n";
			script += "as \n";
			script += "\n";
			script += "set nocount on \n";
			script += "\n";
			script += "declare @rowcount int, @idkey int \n";
			script += "\n";
			script += "set transaction isolation level serializable \n";
			script += "begin transaction t1 \n";
			script += "if @id > 0 --do update \n";
			script += "begin \n";
			// Excluding @id lets a group keep its own name on update; only a different non-deleted
			// group with that name blocks the change.
			script += "select group_id from t_group with (updlock holdlock)  where group_id != @id and groupname=@gname and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if  @rowcount > 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// The update changes only the name and parent; @deleted is used only when inserting.
			script += "update t_group set groupname=@gname, parentgroup_id=@pid where group_id=@id \n";
			script += "select @rowcount=@@rowcount \n";
			script += "set @nid=@id \n";
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			script += "end \n";
			script += "else  -- do insert \n";
			script += "begin \n";
			script += "select group_id from t_group with (tablock) where groupname=@gname and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if @rowcount > 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// created and modified are omitted, so the t_group defaults supply them.
			script += "insert  into t_group with (tablockx) (groupname, parentgroup_id, deleted)  values(@gname, @pid, @deleted) \n";
			script += "select @rowcount=@@rowcount, @nid=@@identity \n";
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			script += "end \n";
			script += "\n";
			script += "commit transaction t1 \n";
			script += "return 1 \n";
			installObjectsScripts.Add(script);

			// For each of folders, messages, contacts and groups, returns the newest rowversion
			// greater than the caller's stamp, or NULL when no row has changed since that stamp.
			// For example, if @fstamp equals the newest folder rowversion, folderstamp comes back
			// NULL; after any folder row is updated, it returns that row's newer value, which the
			// caller can pass in next time.
			script = "CREATE PROCEDURE get_timestamps \n";
			script += "@fstamp timestamp, \n";
			script += "@mstamp timestamp, \n";
			script += "@cstamp timestamp, \n";
			script += "@gstamp timestamp \n";
			script += "as\n";
			script += "\n";
			script += "select\n";
			script += " (select max(lastupdatetime) from t_folder where lastupdatetime > @fstamp) as folderstamp, \n";
			script += " (select max(lastupdatetime) from t_message_mt where lastupdatetime > @mstamp) as messagestamp,\n";
			script += " (select max(lastupdatetime) from t_contact where lastupdatetime > @cstamp) as contactstamp, \n";
			script += " (select max(lastupdatetime) from t_group where lastupdatetime > @gstamp) as groupstamp\n";
			installObjectsScripts.Add(script);

			// Insert-or-update for folders, where names must be unique among non-deleted folders
			// with the same parent. It separates the failures: -1 for a duplicate name, -2 when
			// the update or insert affects no row, and 1 on success with @nid set. For example,
			// @id 0, @fname 'Work' and @pfid 1 return -1 if a non-deleted 'Work' already sits
			// under folder 1; the same name under another parent is allowed.
			script = "CREATE PROCEDURE sp_folder \n";
			script += "@id int, \n";
			script += "@fname varchar(50), \n";
			script += "@pfid int, \n";
			script += "@ftypeid int, \n";
			script += "@nid int output \n";
			script += "as \n";
			script += "\n";
			script += "set nocount on \n";
			script += "\n";
			script += "declare @rowcount int, @idkey int \n";
			script += "\n";
			script += "set transaction isolation level serializable \n";
			script += "begin transaction t1 \n";
			script += "if @id > 0 --do update \n";
			script += "begin \n";
			script += "select id from t_folder with (updlock holdlock)  where id != @id and pe_parent_id=@pfid and name=@fname and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if  @rowcount > 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// The update only renames. @pfid is used in the duplicate check above, but the
			// folder's parent and type are not changed here.
			script += "update t_folder set name=@fname where id=@id \n";
			script += "select @rowcount=@@rowcount \n";
			script += "set @nid=@id \n";
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -2 \n";
			script += "\tend \n";
			script += "end \n";
			script += "else  -- do insert \n";
			script += "begin \n";
			script += "select id from t_folder with (tablock) where name=@fname and pe_parent_id=@pfid and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if @rowcount > 0 \n";
			script += "begin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// New folders are always inserted with deleted 0; created and modified come from the
			// defaults.
			script += "insert into t_folder with (tablockx)(f_folder_type_id,pe_parent_id,name,deleted)  values(@ftypeid, @pfid, @fname, 0) \n";
			script += "select @rowcount=@@rowcount, @nid=@@identity \n";
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -2 \n";
			script += "\tend \n";
			script += "end \n";
			script += "\n";
			script += "commit transaction t1 \n";
			script += "return 1 \n";
			installObjectsScripts.Add(script);

			// Insert-or-update for message templates, with names unique among non-deleted
			// templates. It returns -1 for a duplicate, -2 when no row is affected, and 1 on
			// success with @nid set. @content is nvarchar(4000), so longer text cannot pass
			// through this procedure even though the column is ntext.
			script = "CREATE PROCEDURE sp_msg_template \n";
			script += "@id int, \n";
			script += "@name varchar(15), \n";
			script += "@originator varchar(16), \n";
			script += "@content nvarchar(4000), \n";
			script += "@senderoption varchar(50), \n";
			script += "@nid int output \n";
			script += "as \n";
			script += "\n";
			script += "set nocount on \n";
			script += "\n";
			script += "declare @rowcount int, @idkey int \n";
			script += "\n";
			script += "set transaction isolation level serializable \n";
			script += "begin transaction t1 \n";
			script += "if @id > 0 --do update \n";
			script += "begin \n";
			script += "select id from t_message_mt_template with (updlock holdlock)  where id != @id and name=@name and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if  @rowcount > 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// modified is set explicitly here because the default constraint only covers inserts.
			script += "update t_message_mt_template set name=@name, originator=@originator, content=@content, modified=getdate(), sender_option=@senderoption where id=@id \n";
			script += "select @rowcount=@@rowcount \n";
			script += "set @nid=@id \n";
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -2 \n";
			script += "\tend \n";
			script += "end \n";
			script += "else  -- do insert \n";
			script += "begin \n";
			script += "select id from t_message_mt_template with (tablock) where name=@name and deleted=0 \n";
			script += "select @rowcount=@@rowcount \n";
			script += "if @rowcount > 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -1 \n";
			script += "\tend \n";
			// deleted is not listed, but the template's default of 0 supplies it, as the created
			// and modified defaults supply those columns.
			script += "insert into t_message_mt_template with (tablockx)(name, originator, content, sender_option)  values(@name, @originator, @content, @senderoption) \n";
			script += "select @rowcount=@@rowcount, @nid=@@identity \n";
			script += "if @rowcount = 0 \n";
			script += "\tbegin \n";
			script += "\trollback transaction t1 \n";
			script += "\treturn -2 \n";
			script += "\tend \n";
			script += "end \n";
			script += "\n";
			script += "commit transaction t1 \n";
			script += "return 1 \n";
			installObjectsScripts.Add(script);
		}

		/// <summary>
		/// Builds the drop list. Each statement checks sysobjects for the name and the expected
		/// object kind (trigger, procedure or user table) before dropping, so objects that are
		/// absent are skipped without an error.
		/// </summary>
		private void InitializeDropScripts()
		{
			// Trigger drops come first. Names not present in the database are skipped by the
			// existence check.
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[updContactModified]') and OBJECTPROPERTY(id, N'IsTrigger') = 1) \n"
				+" drop trigger [dbo].[updContactModified]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[updFolderModified]') and OBJECTPROPERTY(id, N'IsTrigger') = 1) \n"
				+" drop trigger [dbo].[updFolderModified]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[updGroupModified]') and OBJECTPROPERTY(id, N'IsTrigger') = 1) \n"
				+" drop trigger [dbo].[updGroupModified]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[updModified]') and OBJECTPROPERTY(id, N'IsTrigger') = 1) \n"
				+" drop trigger [dbo].[updModified]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[UpdateStamp]') and OBJECTPROPERTY(id, N'IsTrigger') = 1) \n"
				+" drop trigger [dbo].[UpdateStamp]");

			// Procedure drops follow, covering the procedures created by the install list along
			// with getnewid.
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[getfoldergroupcontentcount]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[getfoldergroupcontentcount]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[getfoldergroupupdates]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[getfoldergroupupdates]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[getnewid]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[getnewid]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[sp_contact]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[sp_contact]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[sp_group]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[sp_group]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[get_timestamps]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[get_timestamps]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[sp_folder]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[sp_folder]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[sp_msg_template]') and OBJECTPROPERTY(id, N'IsProcedure') = 1) \n"
				+" drop procedure [dbo].[sp_msg_template]");
			// Table drops come last; each one also removes the table's keys, defaults and
			// triggers. No foreign keys exist between these tables, so the order among the tables
			// does not matter.
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_timestamp]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_timestamp]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_version]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_version]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_abbreviation]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_abbreviation]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_action]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_action]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_contact]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_contact]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_contact_merge_field]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_contact_merge_field]");
			// This guarded drop of t_contact_merge_field runs after the identical one above,
			// inside the same transaction. Its check finds the table already gone, so it does
			// nothing and records no error.
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_contact_merge_field]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_contact_merge_field]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_country]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_country]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_criteria]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_criteria]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_distributiongroup]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_distributiongroup]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_folder]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_folder]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_folder_type]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_folder_type]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_from]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_from]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_group]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_group]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_groupcontacts]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_groupcontacts]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_message_mt]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_message_mt]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_message_mt_recipient]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_message_mt_recipient]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_message_mt_status]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_message_mt_status]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_message_mt_template]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_message_mt_template]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_modetails]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_modetails]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_morequestpending]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_morequestpending]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_mutex]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_mutex]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_preference]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_preference]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_recipient_type]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_recipient_type]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_rule]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_rule]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_rule_action]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_rule_action]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_rule_criteria]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_rule_criteria]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_signature]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_signature]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_sms_direction]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_sms_direction]");
			dropObjectScripts.Add("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[t_transit]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) \n"
				+" drop table [dbo].[t_transit]");
		}

		/// <summary>
		/// Builds the seed list. For each table that receives explicit identity values,
		/// IDENTITY_INSERT is turned on, the rows are inserted, and it is turned off before the
		/// next table. Only one table per session may have IDENTITY_INSERT on, and all statements
		/// share one connection, so the setting persists from one command to the next.
		/// </summary>
		private void InitializeInsertDataScripts()
		{
			// The ON here stays in effect for the following commands because ExecuteScript sends
			// them all on the same connection and session.
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_abbreviation ON");
			// Numbers are written as quoted strings, and SQL Server converts them to int and bit
			// on insert. Explicit ids above the current identity value move it forward, so after
			// id 62 the next inserted abbreviation gets 63.
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('1','two','2')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('2','to','2')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('3','too','2')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('4','for','4')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('5','today','2DA')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('6','tonite','2NITE')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('7','forget','4GET')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('8','as soon as possible','ASAP')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('9','be','B')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('10','before','B4 ')");
			// Some withword values keep a trailing space, which varchar stores as part of the
			// value.
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('11','bye-bye','BB ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('12','boyfriend','BF ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('13','big kiss','BK')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('14','be right back','BRB')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('15','been there, done that','BTDT')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('16','by the way','BTW')");
			// replaceword values 'see' and 'sea' both map to C, and later 'laughing out loud' and
			// 'lots of love' both map to LOL. The table has no unique constraint on either column,
			// so these rows coexist.
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('17','see','C')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('18','sea','C')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('19','see you later','CUL')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('20','chat with you later','CWYL ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('21','does','DUZ')");
			// The doubled single quote is SQL's escape for an apostrophe, so the stored
			// replaceword is doesn't.
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('22','doesn''t','DUZNT')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('23','got to go','G2G ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('24','girlfriend','GF ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('25','Great minds think alike','GMTA')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('26','great','GR8 ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('27','angry','GRR')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('28','hope this helps','HTH')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('29','I see','IC ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('30','in my humble opinion ','IMHO')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('31','in my opinion','IMO')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('32','just kidding','JK')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('33','late','L8')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('34','later','L8R')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('35','laughing out loud','LOL')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('36','lots of love','LOL')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('37','empty','MT')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('38','any','NE')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('39','anyone','NE1 ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('40','no one','NO1 ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('41','energy','NRG')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('42','no response necessary','NRN')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('43','oh, I see.','OIC')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('44','okay','OK')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('45','over the top','OTT')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('46','please','PLS ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('47','people','PPL')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('48','are','R')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('49','rolling on the floor laughing','ROFL or ROTFL')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('50','are you okay','RUOK ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('51','speak','SPK ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('52','sorry','SRY')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('53','thanks','THX')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('54','talk to you later','TTYL')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('55','text','TXT')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('56','you','U')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('57','your','UR ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('58','you''re','UR ')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('59','with','W/')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('60','wait','W8')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('61','excellent','XLNT')");
			insertDataScripts.Add("INSERT [dbo].t_abbreviation(abbreviation_id,replaceword,withword) VALUES('62','why','Y')");
			// Turned off before t_action's ON below; otherwise that statement would fail because
			// another table still has IDENTITY_INSERT on.
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_abbreviation OFF");

			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_action ON");
			// Action ids are 1, 4, 5, 6 and 7. run_at_server is 1 for the reply and forward
			// actions and 0 for move and opt-out. The next identity value after this seed is 8.
			insertDataScripts.Add("INSERT [dbo].t_action(id,action,display_name,default_text,action_pattern,run_at_server) VALUES('1','STATIC_TEXT','Reply with','Message','','1')");
			insertDataScripts.Add("INSERT [dbo].t_action(id,action,display_name,default_text,action_pattern,run_at_server) VALUES('4','MOVE_TO_FOLDER','Move it to','specified folder','','0')");
			insertDataScripts.Add("INSERT [dbo].t_action(id,action,display_name,default_text,action_pattern,run_at_server) VALUES('5','FORWARD_AS_EMAIL','Forward it to','specified email address','','1')");
			insertDataScripts.Add("INSERT [dbo].t_action(id,action,display_name,default_text,action_pattern,run_at_server) VALUES('6','FORWARD_AS_SMS','Forward it to','specified mobile number','','1')");
			insertDataScripts.Add("INSERT [dbo].t_action(id,action,display_name,default_text,action_pattern,run_at_server) VALUES('7','OPT_OUT','OPT-OUT the user','','','0')");
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_action OFF");
			insertDataScripts.Add("insert into t_activationkey values ('')");

			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_contact_merge_field ON");
			// Ids 1 to 5 are marked custom (1) and ids 6 to 11 are tied to contact columns (0).
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('1','Time','1')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('2','Subject','1')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('3','Location','1')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('4','Date','1')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('5','Custom field 1','1')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('6','First Name','0')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('7','Last Name','0')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('8','Nickname','0')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('9','Mobile Number','0')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('10','Email Address','0')");
			insertDataScripts.Add("INSERT [dbo].t_contact_merge_field(id,name,is_custom) VALUES('11','Company','0')");
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_contact_merge_field OFF");

			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_country ON");

			
			// The checks are regular expressions, with \\d in C# becoming \d in SQL. The
			// international pattern accepts 8 to 15 digits not starting with 0: [1-9] followed by
			// 7 to 14 digits. For example, 12345678 passes and 01234567 fails.
			insertDataScripts.Add("INSERT [dbo].t_country(id,country_name,country_code,mobile_type,action,help_text,localcheckexpr,icheckexpr,replaceexpr) VALUES('1','International','','','','Enter mobile number in International Format','^[1-9]\\d{7,14}$','^[1-9]\\d{7,14}$','')");
			// UK local form is 07 followed by nine digits, for example 07123456789 with 11 digits.
			// The international form is 447 followed by nine digits, for example 447123456789.
			insertDataScripts.Add("INSERT [dbo].t_country(id,country_name,country_code,mobile_type,action,help_text,localcheckexpr,icheckexpr,replaceexpr) VALUES('2','UK','44','','','Enter mobile number in UK Format 07xxxxxxxxx or 44707xxxxxxxxx','^07\\d{9}$','^447\\d{9}$','^0')");
			// US local form is ten digits not starting with 0; the international form adds a
			// leading 1, for 11 digits in all.
			insertDataScripts.Add("INSERT [dbo].t_country(id,country_name,country_code,mobile_type,action,help_text,localcheckexpr,icheckexpr,replaceexpr) VALUES('3','USA','1','','','Enter mobile number in US Format xxxxxxxxx or 1xxxxxxxxx','^[123456789]\\d{9}$','^1[123456789]\\d{9}$','')");
			insertDataScripts.Add("INSERT [dbo].t_country(id,country_name,country_code,mobile_type,action,help_text,localcheckexpr,icheckexpr,replaceexpr) VALUES('4','India','91','','','Enter mobile number in Indian Format 9xxxxxxxxx or 919xxxxxxxxx','^9\\d{9}$','^919\\d{9}$','')");
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_country OFF");

			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_criteria ON");
			// Seeds the three rule criteria with ids 1 to 3, one each for the FROM, BODY and
			// RECEIVED message parts.
			insertDataScripts.Add("INSERT [dbo].t_criteria(id,display_name,message_part,default_text) VALUES('1','Where the From line','FROM','contain people')");
			insertDataScripts.Add("INSERT [dbo].t_criteria(id,display_name,message_part,default_text) VALUES('2','Where the Message Body','BODY','starts with specific words')");
			insertDataScripts.Add("INSERT [dbo].t_criteria(id,display_name,message_part,default_text) VALUES('3','If a message comes outside','RECEIVED',' these hours')");
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_criteria OFF");
			
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_folder ON");
			// Folder 1 is the root, type 1, and parent 0. Folders 2 to 5 and 7 sit directly under
			// it, each with a type id equal to its own id. Folder ids 6 and 8 are not used.
			insertDataScripts.Add("INSERT [dbo].t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) VALUES('1','1','0','SMS Messages',convert(datetime,'Nov  1 2002  6:44PM'),convert(datetime,'Nov  1 2002  6:44PM'),'0')");
			insertDataScripts.Add("INSERT [dbo].t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) VALUES('2','2','1','Deleted Items',convert(datetime,'Nov  1 2002  6:44PM'),convert(datetime,'Nov  1 2002  6:44PM'),'0')");
			insertDataScripts.Add("INSERT [dbo].t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) VALUES('3','3','1','Drafts',convert(datetime,'Nov  1 2002  6:45PM'),convert(datetime,'Nov  1 2002  6:45PM'),'0')");
			insertDataScripts.Add("INSERT [dbo].t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) VALUES('4','4','1','Outbox',convert(datetime,'Nov  1 2002  6:45PM'),convert(datetime,'Nov  1 2002  6:45PM'),'0')");
			insertDataScripts.Add("INSERT [dbo].t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) VALUES('5','5','1','Sent Items',convert(datetime,'Nov  1 2002  6:45PM'),convert(datetime,'Nov  1 2002  6:45PM'),'0')");
			insertDataScripts.Add("INSERT [dbo].t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) VALUES('7','7','1','Inbox',convert(datetime,'Mar  2 2004  3:30AM'),convert(datetime,'Mar  2 2004  3:30AM'),'0')");
			// Folder 9 has type 8 and sits under folder 5, so it is nested one level below Sent
			// Items. After this seed, the next folder created by sp_folder gets id 10.
			insertDataScripts.Add("INSERT [dbo].t_folder(id,f_folder_type_id,pe_parent_id,name,created,modified,deleted) VALUES('9','8','5','AutoResponse Messages',convert(datetime,'Mar 17 2004 11:23AM'),convert(datetime,'Mar 17 2004 11:23AM'),'0')");
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_folder OFF");

			// t_folder_type has no identity column, so these rows need no IDENTITY_INSERT.
			// Inserting them after the folders works because no foreign key links the two tables.
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('1','Root')");
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('2','Deleted Items')");
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('3','Drafts')");
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('4','Outbox')");
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('5','Sent Items')");
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('6','Custom')");
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('7','Inbox')");
			insertDataScripts.Add("INSERT [dbo].t_folder_type(id,name) VALUES('8','AutoResponse')");

			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_group ON");
			// Group 1 is the one getfoldergroupcontentcount reports as a fixed row counting all
			// contacts, which is why that query skips group_id 1 from t_group. The next group
			// created by sp_group gets id 2.
			insertDataScripts.Add("INSERT [dbo].t_group(group_id,parentgroup_id,groupname,deleted,created,modified) VALUES('1','0','General Contacts','0',convert(datetime,'Aug 27 2004 12:51PM'),convert(datetime,'Aug 27 2004 12:51PM'))");
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_group OFF");

			// Status ids 1 to 6 are inserted directly, since t_message_mt_status has no identity
			// column.
			insertDataScripts.Add("INSERT [dbo].t_message_mt_status(id,name) VALUES('1','New')");
			insertDataScripts.Add("INSERT [dbo].t_message_mt_status(id,name) VALUES('2','Draft')");
			insertDataScripts.Add("INSERT [dbo].t_message_mt_status(id,name) VALUES('3','Ready to Send')");
			insertDataScripts.Add("INSERT [dbo].t_message_mt_status(id,name) VALUES('4','Sent')");
			insertDataScripts.Add("INSERT [dbo].t_message_mt_status(id,name) VALUES('5','Sending Failed')");
			insertDataScripts.Add("INSERT [dbo].t_message_mt_status(id,name) VALUES('6','Read')");

			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_mutex ON");
			// Every named lock starts with mutex 0. mutexkey is left out and stays NULL.
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('1','0','SendReceive','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('2','0','MessageRules','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('3','0','BuyCredits','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('4','0','Import','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('5','0','RuleDialog','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('6','0','Preference','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('7','0','SmsViaEmail','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("INSERT [dbo].t_mutex(mutexid,mutex,mutexname,message,stamp) VALUES('8','0','MergeField','',convert(datetime,'Aug 27 2004  2:17PM'))");
			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_mutex OFF");

			insertDataScripts.Add("SET IDENTITY_INSERT [dbo].t_preference ON");
			// Preference ids run from 241 to 256, so the identity continues at 257 for any
			// preference added later.
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('241','Allow_Msg_160_Char','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('242','Show_Summary_Startup','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('243','Authentication','False','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('244','Show_Folder_Bar','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('245','Show_Status_Bar','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('246','Show_Folder_List','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('247','Show_Tool_Bar','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('248','Show_preview','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('249','Show_Preview_Beside','False','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('250','Show_Preview_Header','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('251','Auto_Abbreviation','False','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('252','Play_Sound_On_New_msg','False','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('253','Receive_msg_Startup','False','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('254','Check_After_Minute','3','integer')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('255','Delete_Msg_From_Server','True','bool')");
			insertDataScripts.Add("INSERT [dbo].t_preference(preference_id,preference_name,preference_value,datatype) VALUES('256','proxy_internet',' ','text')");
			// This OFF names the table without the dbo prefix, unlike its ON above. Both refer to
			// the same table when the connection's default schema is dbo.
			insertDataScripts.Add("SET IDENTITY_INSERT t_preference OFF");

			// Recipient type 1 is Contact and 2 is Distribution; these are the ids that
			// f_recipient_type_id in t_message_mt_recipient refers to.
			insertDataScripts.Add("INSERT [dbo].t_recipient_type(id,name) VALUES('1','Contact')");
			insertDataScripts.Add("INSERT [dbo].t_recipient_type(id,name) VALUES('2','Distribution')");
			// Direction ids are 1 (MT) and 2 (MO). The t_message_mt default of 0 for
			// f_sms_direction_id matches neither.
			insertDataScripts.Add("INSERT [dbo].t_sms_direction(id,direction) VALUES('1','MT')");
			insertDataScripts.Add("INSERT [dbo].t_sms_direction(id,direction) VALUES('2','MO')");
			// No IDENTITY_INSERT is used here, so on a freshly created table this row gets
			// version_id 1.
			insertDataScripts.Add("INSERT [dbo].t_version(version) VALUES('3.0')");
		}
	}
}
