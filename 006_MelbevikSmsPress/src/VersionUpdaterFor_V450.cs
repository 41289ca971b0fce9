/*
 * Upgrades an existing database to version 4.5.0. It runs a SQL Server script when App.nw is true
 * and a Jet/Access script otherwise. Both paths add a recipient key, widen two t_action text
 * columns and add status_date. They also create the delivery-status, import-map,
 * notification-summary and opt-out tables, fill the summary table, insert rule actions and
 * criteria, and add validity and status columns to t_message_mt. Only the Access path adds a STOP
 * opt-out rule and marks existing messages. Each path ends by recording the version.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Collections;
	using ADODB;
	using ADOX;
	public class VersionUpdaterFor_V450: VersionUpdater
	{
		public VersionUpdaterFor_V450()
		{
		}

		public override CurrentVersion RunUpdates()
		{
			// App.nw picks the dialect: IDENTITY/COLLATE syntax in RunMSDEUpdates,
			// AutoIncrement/TEXT(n) syntax in RunAccessUpdates. Each branch calls
			// SetCurrentVersion(4, 5, 0) before recording the version.
			if(App.nw)
			{
				RunMSDEUpdates();
			}
			else
			{
				RunAccessUpdates();
			}

			RunOtherUpdates();
			// The CurrentVersion returned by the chosen branch is discarded; the inherited ver
			// field is returned instead.
			return ver;
		}



		private CurrentVersion RunAccessUpdates()
		{
			Hashtable h = new Hashtable();
			SetCurrentVersion(4, 5, 0);
			string tabname, sql;
			bool ok = false;

			// Adding an AutoIncrement primary key numbers the rows already in
			// t_message_mt_recipient, so existing data needs no separate key fill.
			sql = "ALTER TABLE t_message_mt_recipient ADD COLUMN msg_recip_id AutoIncrement Primary Key";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "ALTER TABLE t_action ALTER COLUMN display_name TEXT(255)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "ALTER TABLE t_action ALTER COLUMN default_text TEXT(255)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "ALTER TABLE t_modetails ADD COLUMN status_date DATE";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "Create Table t_message_mt_delivery_status(id AutoIncrement Primary Key, f_message_mt_id INTEGER, f_contact_id INTEGER, f_status_id INTEGER)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "Create Table t_importmapheader(id AutoIncrement Primary Key, importmapname Text(32),description Text(100))";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "Create Table t_importmapdetail(f_importmapheader_id INTEGER, dbfieldname Text(50),mapfieldname Text(50))";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// id is a plain INTEGER key, not a counter, so every row must carry an explicit id;
			// PopulateNotificationSummary supplies ids 1 to 10.
			sql = "Create Table t_notification_summary(id INTEGER Primary Key, brief_description Text(255))";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			// Must follow the CREATE TABLE above, because the inserts target the table just made.
			PopulateNotificationSummary();

			sql = "Create Table t_optout_criteria(id INTEGER Primary Key, f_notification_summary_id INTEGER, status_count INTEGER)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// Rule actions carry explicit ids, and criteria leave their id to the table.
			InsertNewRuleActions();
			InsertNewCriteria();

			// The two new t_message_mt columns and the template column are added through ADOX
			// rather than SQL, passing a property Hashtable to AddNewColumn.
			ADOX.Catalog c=new CatalogClass();
			ADOX.Catalog c2=new CatalogClass();
			ADOX.Table tab=new TableClass();
			ADOX.Table tab2=new TableClass();
			ADOX.Column col=new ColumnClass();

			ADODB.Connection conn=new ConnectionClass();
			// The catalog can enumerate Tables only after an open ADODB connection is assigned as
			// its ActiveConnection.
			conn.Open(DatabaseManager.Instance.ConnectionString, null, null, 0);
			c.ActiveConnection = conn;
			
			// Every table is visited, but only names matching exactly t_message_mt or
			// t_message_mt_template get columns. If neither exists, no column is added and no
			// error is raised here.
			foreach (Table t in c.Tables)
			{
				tabname = t.Name;
				tab = c.Tables[tabname];
				if (tabname == "t_message_mt")
				{
					// A fresh Hashtable is built per table, each holding a single "Default" entry
					// of 0 that is handed to AddNewColumn for every column added.
					h = new Hashtable();
					h.Add("Default", 0);
					AddNewColumn(t, "validity_period", ADOX.DataTypeEnum.adInteger, 0, h);
					AddNewColumn(t, "transaction_id", ADOX.DataTypeEnum.adInteger, 0, h);
					AddNewColumn(t, "sendemail", ADOX.DataTypeEnum.adUnsignedTinyInt, 0, h);
					AddNewColumn(t, "status_updated_from_server", ADOX.DataTypeEnum.adUnsignedTinyInt, 0, h);
				}
				if (tabname == "t_message_mt_template")
				{
					h = new Hashtable();
					h.Add("Default", 0);
					AddNewColumn(t, "validity_period", ADOX.DataTypeEnum.adInteger, 0, h);
				}
			}
			conn.Close();
			AddStopRule();
			// Depends on the ADOX loop having added status_updated_from_server. Every message
			// already stored gets 255, while the MSDE path leaves this step out.
			DatabaseManager.Instance.ExecSQLNoRec("update t_message_mt set status_updated_from_server=255");

			ok = true;
			if (ok)
			{
				// If any earlier call throws, this line is not reached and 4.5.0 is not written to
				// the version table.
				UpdateVersionTable(ver);
			}
			return ver;

		}
		private CurrentVersion RunMSDEUpdates()
		{
			
			Hashtable h = new Hashtable();
			SetCurrentVersion(4, 5, 0);
			string sql;
			bool ok = false;
			// The IDENTITY(1,1) column numbers existing rows. The primary key is added as a
			// separate statement once the column exists.
			sql = "ALTER TABLE t_message_mt_recipient ADD msg_recip_id int IDENTITY(1,1)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "ALTER TABLE [dbo].[t_message_mt_recipient] WITH NOCHECK ADD \n CONSTRAINT [PK_T_MESSAGE_MT_RECIPIENT] PRIMARY KEY  CLUSTERED \n ( \n [msg_recip_id] \n )  ON [PRIMARY]";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// COLLATE restates the case- and accent-insensitive Latin1 collation so the widened
			// column keeps it.
			sql = "ALTER TABLE t_action ALTER COLUMN display_name varchar (255) COLLATE SQL_Latin1_General_CP1_CI_AI ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "ALTER TABLE t_action ALTER COLUMN default_text varchar (255) COLLATE SQL_Latin1_General_CP1_CI_AI ";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "ALTER TABLE t_modetails ADD status_date DATETIME";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// Table creation and its clustered primary key are sent as one batch string.
			sql = "Create Table dbo.t_message_mt_delivery_status(\n id int IDENTITY(1,1) NOT NULL,\n f_message_mt_id int NOT NULL,\n f_contact_id int NOT NULL,\n f_status_id int not null \n) ON [PRIMARY]";
			sql = sql + "ALTER TABLE [dbo].[t_message_mt_delivery_status] WITH NOCHECK ADD \n CONSTRAINT [PK_T_MESSAGE_MT_DELIVERY_STATUS] PRIMARY KEY  CLUSTERED \n ( \n [id] \n ) ON [PRIMARY]";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			
			sql = "Create Table t_importmapheader(\n id int IDENTITY(1,1) NOT NULL,\n importmapname varchar(32) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL,\n description varchar(100) COLLATE SQL_Latin1_General_CP1_CI_AI NULL \n) ON [PRIMARY]";
			sql = sql + "ALTER TABLE [dbo].[t_importmapheader] WITH NOCHECK ADD \n CONSTRAINT [PK_T_IMPORTMAPHEADER] PRIMARY KEY  CLUSTERED \n ( \n [id] \n ) ON [PRIMARY]";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			
			sql = "Create Table t_importmapdetail(\n f_importmapheader_id int NOT NULL,\n dbfieldname varchar(50) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL,mapfieldname varchar(50) COLLATE SQL_Latin1_General_CP1_CI_AI NULL) ON [PRIMARY]";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "Create Table t_notification_summary(\n id int NOT NULL,\n brief_description varchar(255) COLLATE SQL_Latin1_General_CP1_CI_AI  NOT NULL) ON [PRIMARY]";
			sql = sql + "ALTER TABLE [dbo].[t_notification_summary] WITH NOCHECK ADD \n CONSTRAINT [PK_T_NOTIFICATION_SUMMARY] PRIMARY KEY  CLUSTERED \n ( \n [id] \n ) ON [PRIMARY]";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			PopulateNotificationSummary();


			// Here the opt-out id is an IDENTITY column, whereas the Access script declares it a
			// plain INTEGER key.
			sql = "Create Table t_optout_criteria(\n id int IDENTITY(1,1) NOT NULL, f_notification_summary_id int NOT NULL, status_count int NOT NULL) ON [PRIMARY]";
			sql = sql + "ALTER TABLE [dbo].[t_optout_criteria] WITH NOCHECK ADD \n CONSTRAINT [PK_T_OPTOUT_CRITERIA] PRIMARY KEY  CLUSTERED \n ( \n [id] \n ) ON [PRIMARY]";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// InsertNewRuleActions writes explicit ids into t_action's identity column, which SQL
			// Server accepts only with IDENTITY_INSERT on. It is switched off right after because
			// only one table per session may have it on.
			sql = "SET IDENTITY_INSERT t_action ON";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			InsertNewRuleActions();
			sql = "SET IDENTITY_INSERT t_action OFF";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			// Criteria inserts give no id, so no IDENTITY_INSERT is needed.
			InsertNewCriteria();

			// Four ALTERs are joined with semicolons into one batch. The DEFAULT 0 applies to new
			// rows; rows already present stay NULL because WITH VALUES is absent.
			sql = "ALTER TABLE t_message_mt ADD validity_period int NULL;";
			sql = sql + "ALTER TABLE t_message_mt ADD transaction_id int NULL;";
			sql = sql + "ALTER TABLE t_message_mt ADD sendemail smallint NULL;";
			sql = sql + "ALTER TABLE t_message_mt ADD status_updated_from_server smallint NULL DEFAULT 0;";
			DatabaseManager.Instance.ExecSQLNoRec(sql);

			sql = "ALTER TABLE t_message_mt_template ADD validity_period int NULL;";
			
			ok = true;
			if (ok)
			{
				UpdateVersionTable(ver);
			}
			return ver;
		}
		/// <summary>
		/// Builds one enabled rule that fires when an incoming message equals 'STOP' and attaches a
		/// single action and criterion. The rule is saved, and a copy of its row is queued through
		/// SyncManager.
		/// </summary>
		private void AddStopRule()
		{
			clsRule r = new clsRule();
			// A new GUID is drawn on each call, so running this twice yields two separate rules.
			r.UniqueId = Guid.NewGuid().ToString();
			r.RuleName = "Etxt_system_optout_on_stop";
			r.GlobalCondition = "and";
			r.Enabled = true;
			r.UploadedToServer = "Not Uploaded";
			r.DateCreated = System.DateTime.Now;
			clsRuleAction act = new clsRuleAction();
			act.ActionID = 7;
			act.ActionText = "";
			r.RuleActions.Add(act);
			clsRuleCriteria cri = new clsRuleCriteria();
			cri.CriteriaID = 4; 
			cri.TextToMatch = "is equal to 'STOP'"; 
			cri.Logic = "or";
			cri.NegateCriteria = false;
			r.RuleCriteria.Add(cri);
			// r.ID is read at getNewRuleRow only after SaveRule, and the rule dataset is loaded
			// first so that row can be fetched with RulesDS passed alongside it.
			r.SaveRule();
			RuleManager rm = new RuleManager(true);
			rm.GetRuleDataSet();
			System.Data.DataRow dr = rm.getNewRuleRow(r.ID);
			SyncManager sm = new SyncManager();
			sm.InsertRuleCopyInTransitTable(dr, rm.RulesDS);

		}
		/// <summary>
		/// Seeds ten fixed status descriptions with ids 1 to 10. Because id is the primary key in
		/// both schemas, a second run hits duplicate keys.
		/// </summary>
		private void PopulateNotificationSummary()
		{
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary([id],[brief_description]) values(1,'Delivered to handset')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(2,'Not delivered during validity period')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(3,'Queued for delivery at SMSC')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(4,'Rejected by operator')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(5,'Sent to discontinued/invalid number')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(6,'Sent to handset with full SIM')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(7,'SMSC was not able to send')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(8,'Sent to user with no credit')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(9,'No response from Mobile Operator')");
			DatabaseManager.Instance.ExecSQLNoRec("Insert into t_notification_summary(id,brief_description) values(10,'Waiting for status update')");
		}
		/// <summary>
		/// Inserts four actions with fixed ids 8, 9, 10 and 12, and run_at_server set to -1 or 0.
		/// On SQL Server the caller must wrap this in IDENTITY_INSERT.
		/// </summary>
		private void InsertNewRuleActions()
		{
			string sql;
			sql = "INSERT INTO t_action(id,[action],display_name,default_text,action_pattern,run_at_server) values(8,'REPLY_COUNT','Reply with','Message xxx to first n senders and Message yyy to others','',-1)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "INSERT INTO t_action(id,[action],display_name,default_text,action_pattern,run_at_server) values(9,'UNASSIGN_USER','Remove sender from group as given in the 2nd word of message','','',0)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "INSERT INTO t_action(id,[action],display_name,default_text,action_pattern,run_at_server) values(10,'URL_TEXT','Reply with message returned by executing specified','URL','',-1)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "INSERT INTO t_action(id,[action],display_name,default_text,action_pattern,run_at_server) values(12,'ADD_TO_GROUP','ADD sender to group (1st word of message is groupname, 2nd word is firstname, 3rd word is lastname)','','',0)";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
		}
		/// <summary>
		/// Both criteria rows omit id, leaving numbering to the table.
		/// </summary>
		private void InsertNewCriteria()
		{
			string sql;
			sql = "INSERT INTO t_criteria(display_name, message_part, default_text) values ('Where the Message Body','BODY','is equal to specified text')";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
			sql = "INSERT INTO t_criteria(display_name, message_part, default_text) values ('If Message comes on','FROM','specified Inbound line')";
			DatabaseManager.Instance.ExecSQLNoRec(sql);
		}
		
		private void RunOtherUpdates()
		{
		}
		
	}
}
