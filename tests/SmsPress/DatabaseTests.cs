/*
 * Checks SQL the program relies on against the standalone database. It covers the schema and its
 * version, reading back an id after an insert, top 1, an update joined to contacts, and the
 * version upgraders. AddContact inserts a contact and returns the largest id, which is the new
 * row's id only while ids grow. Tests that alter the version, network mode or a table put them
 * back in finally, so later tests see a 5.0.0 database.
 */
using System;
using System.Data;
using System.Data.Common;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
	public class DatabaseTests
	{
		readonly DatabaseManager db = TestDatabase.Open();

		int AddContact(string msisdn, bool deleted)
		{
			db.ExecSQLNoRec("insert into t_contact(first_name,msisdn,deleted) values('T','" + msisdn + "'," + db.GetTrueFalseValue(deleted) + ")");
			// The (int) cast unboxes, so ExecuteScalar must hand back a boxed int here.
			return (int)db.ExecuteScalar("select max(id) from t_contact");
		}

		[Fact]
		public void TheDatabaseMadeFromTheSchemaHasTheDiagnosedTablesAtTheProgramsVersion()
		{
			IDbConnection conn = db.CreateDbConnection();
			// The fourth restriction limits the schema rows to plain tables.
			DataTable tables = ((DbConnection)conn).GetSchema("Tables", new string[] { null, null, null, "TABLE" });
			db.CloseDbConnection(conn);
			foreach (string name in new string[] { "t_abbreviation", "t_timestamp", "t_modetails", "t_group" })
				Assert.Single(tables.Select("TABLE_NAME='" + name + "'"));
			Assert.Equal("5.0.0", db.ExecuteScalar("select version from t_version"));
			Assert.Equal(7, (int)db.ExecuteScalar("select count(*) from t_folder where deleted=0 and f_folder_type_id<>6"));
		}

		[Fact]
		public void AnInsertReadsBackItsIdWithIdentityOnItsConnection()
		{
			Abbreviation abbreviations = new Abbreviation();
			abbreviations.AddAbbreviation("tomorrow", "2MORO");
			// AbbreviationId must equal the id the table assigned to the new row, whose
			// replaceword is "tomorrow".
			Assert.Equal(db.ExecuteScalar("select abbreviation_id from t_abbreviation where replaceword='tomorrow'"), abbreviations.AbbreviationId);
		}

		[Fact]
		public void TopGivesTheFirstMatchingRow()
		{
			// The same number is inserted twice, the deleted one first, so the deleted=false
			// filter with top 1 must pick the second.
			AddContact("447700900002", true);
			int id = AddContact("447700900002", false);
			Assert.Equal(id, db.ExecuteScalar("select top 1 id from t_contact where msisdn='447700900002' and deleted=" + db.GetTrueFalseValue(false)));
		}

		[Fact]
		public void TheDeliveryStatusUpdateJoinsTheContactsByNumber()
		{
			int a = AddContact("447700900003", false), b = AddContact("447700900004", false);
			// Both contacts get a status row for message 900 with status 10.
			db.ExecSQLNoRec("insert into t_message_mt_delivery_status(f_message_mt_id,f_contact_id,f_status_id) values(900," + a + ",10)");
			db.ExecSQLNoRec("insert into t_message_mt_delivery_status(f_message_mt_id,f_contact_id,f_status_id) values(900," + b + ",10)");
			string sql = "UPDATE t_message_mt_delivery_status "
				+ " INNER JOIN t_contact c "
				+ " on c.id = t_message_mt_delivery_status.f_contact_id "
				+ " SET t_message_mt_delivery_status.f_status_id={0} "
				+ " where c.msisdn in ({1}) "
				+ " and f_message_mt_id = 900";
			// The update sets status 1 only for contacts whose msisdn is in the list. ExecSQLNoRec
			// returns the affected count 1, and b keeps 10.
			Assert.Equal(1, db.ExecSQLNoRec(string.Format(sql, 1, "'447700900003'")));
			Assert.Equal(1, db.ExecuteScalar("select f_status_id from t_message_mt_delivery_status where f_contact_id=" + a));
			Assert.Equal(10, db.ExecuteScalar("select f_status_id from t_message_mt_delivery_status where f_contact_id=" + b));
		}

		[Fact]
		public void TheStartUpgradesADatabaseOf452To500()
		{
			db.ExecSQLNoRec("update t_version set version='4.5.2'");
			// DoDBUpgrade must carry a database marked 4.5.2 through to 5.0.0.
			new UpgradeVersion().DoDBUpgrade();
			Assert.Equal("5.0.0", db.ExecuteScalar("select version from t_version"));
		}

		[Fact]
		public void TheUpdaterFor500AddsTheLocksOfTheTimedJobsInNetworkModeOnly()
		{
			string count = "select count(*) from t_mutex where mutex=0 and mutexname in ('AutoSendReceive','DeliveryStatus','MasterComm')";
			new VersionUpdaterFor_V500().RunUpdates();
			// Outside network mode the updater adds no mutex rows. With App.nw true it adds the
			// three named locks with mutex=0. nw is reset in finally so later tests do not run in
			// network mode.
			Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar(count)));
			App.nw = true;
			try
			{
				new VersionUpdaterFor_V500().RunUpdates();
			}
			finally
			{
				App.nw = false;
			}
			Assert.Equal(3, Convert.ToInt32(db.ExecuteScalar(count)));
		}

		[Fact]
		public void TheUpdaterFor301AppendsMessageGuidToAnOlderMessageTable()
		{
			// The real table is set aside so that an older-shaped table without messageguid can
			// take its name.
			db.ExecSQLNoRec("alter table t_message_mt rename to t_message_mt_current");
			try
			{
				db.ExecSQLNoRec("create table t_message_mt(id integer primary key autoincrement, f_folder_id int, content memo)");
				db.ExecSQLNoRec("insert into t_message_mt(f_folder_id,content) values(5,'old')");
				db.ExecSQLNoRec("update t_version set version='3.0.0'");
				// The updater must add messageguid with "-1" both to the row already there and to
				// rows inserted afterwards, and must move the version to 3.0.1.
				new VersionUpdaterFor_V301().RunUpdates();
				db.ExecSQLNoRec("insert into t_message_mt(f_folder_id,content) values(5,'new')");
				DataTable messages = db.ExecTable("select content, messageguid from t_message_mt order by id");
				Assert.Equal("-1", messages.Rows[0]["messageguid"]);
				Assert.Equal("-1", messages.Rows[1]["messageguid"]);
				Assert.Equal("3.0.1", db.ExecuteScalar("select version from t_version"));
			}
			finally
			{
				// Restores the real table and the 5.0.0 version whatever the asserts do.
				db.ExecSQLNoRec("drop table t_message_mt");
				db.ExecSQLNoRec("alter table t_message_mt_current rename to t_message_mt");
				db.ExecSQLNoRec("update t_version set version='5.0.0'");
			}
		}
	}
}
