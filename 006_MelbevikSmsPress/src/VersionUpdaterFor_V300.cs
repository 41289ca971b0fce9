/*
 * Upgrades an Access database to version 3.0.0 if t_country does not yet have a localcheckexpr
 * column. ADOX lowercases table and column names and adds new columns, then SQL resets optout,
 * adds criteria and action rows, trims msisdn values and fills the country validation expressions,
 * then t_timestamp and the version table are created and the version is recorded. The schema check
 * comes first because it decides whether any later step runs. The renames come before the SQL
 * because the statements use lowercase names and the new columns.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Data;
	using System.Collections;
using System.Data.OleDb;
using ADOX;
using ADODB;


	/// <summary>
	/// Specific code for upgrading to version 3.0.0.
	/// </summary>
	public class VersionUpdaterFor_V300: VersionUpdater
	{
		public VersionUpdaterFor_V300()
		{
		}

		/// <summary>
		/// Chooses the path by App.nw and returns the version that either path set through
		/// SetCurrentVersion.
		/// </summary>
		public override CurrentVersion RunUpdates()
		{
			if(App.nw)
				RunMSDEUpdates();
			else
				RunAccessUpdates();

			return this.ver;
		}

		public CurrentVersion RunAccessUpdates()
		{
			// The version is set first, so the run that skips the upgrade still returns 3.0.0.
			this.SetCurrentVersion(3,0,0);
			IDbConnection conn;
			IDbCommand cmd;
			Hashtable prop;

			conn= DatabaseManager.Instance.CreateDbConnection();
			cmd = DatabaseManager.Instance.CreateCommand();

			DataTable dtable;
			OleDbDataReader dreader;

			string sql = "SELECT * FROM t_country";
			cmd.Connection = conn;
			cmd.CommandText = sql;
			// KeyInfo lets the reader supply a schema table. Only column metadata is read from it,
			// and the rows are never fetched.
			dreader = (OleDbDataReader)cmd.ExecuteReader(CommandBehavior.KeyInfo);
			dtable = dreader.GetSchemaTable();

			bool bUpdateLowerCaseRequired = true;
			int iCol;

			// Each schema row describes one t_country column, and every value in it is compared
			// with localcheckexpr, ignoring case. A match means the upgrade has already been
			// applied, and all the steps below are skipped.
			foreach (DataRow drow in dtable.Rows)
			{
				iCol=0;
				foreach (DataColumn dcol in dtable.Columns)
				{
					switch (iCol)
					{
						case 0:
							if(drow[dcol].ToString().ToLower()=="localcheckexpr")
							{
								bUpdateLowerCaseRequired= false;
							}
							break;
					}

				}
			}
			
			conn.Close();

			if(bUpdateLowerCaseRequired)
			{
				ADOX.Catalog catalog = new ADOX.CatalogClass();
				ADOX.Catalog catSave = new ADOX.CatalogClass();
				ADOX.Table tbl = new ADOX.TableClass();
				ADOX.Table tblSave = new ADOX.TableClass();
				ADOX.Column col = new ADOX.ColumnClass();
				ADODB.Connection cn = new ADODB.ConnectionClass();

				cn.Open(DatabaseManager.Instance.ConnectionString,null,null,0);
				try
				{
				catalog.ActiveConnection = cn;

				foreach(ADOX.Table t in catalog.Tables)
				{
					string tblName = t.Name;
					// Only tables whose names start with uppercase T_ are renamed to lowercase.
					if(tblName.Substring(0,2) == "T_")
					{
						t.Name = tblName.ToLower();
					}
				}
				}
				finally
				{
				cn.Close();
				}
			

				// The catalog is attached to a new connection after the table renames, before the
				// columns are processed.
				cn.Open(DatabaseManager.Instance.ConnectionString,null,null,0);
				try
				{
				catalog.ActiveConnection = cn;

				foreach(ADOX.Table t in catalog.Tables)
				{
					string tblName = t.Name;
					if(tblName.Substring(0,2) == "t_")
					{
						tblSave = catalog.Tables[tblName];

						foreach(ADOX.Column c in t.Columns)
						{
							string columnName = c.Name;
							// Each column is renamed twice, for example CountryName to
							// countryname_a and then to countryname. A rename that only changes
							// letter case therefore passes through a distinct name.
							string columnNameTemp = (columnName.ToLower() + "_a");

							col = tblSave.Columns[columnName];
							col.Name = columnNameTemp;
							col.Name = columnName.ToLower();
						}
					}
				}

				foreach(ADOX.Table t in catalog.Tables)
				{
					string tblName = t.Name;
					if(tblName == "t_contact")
					{
						prop = new Hashtable();
						prop.Add("Default",0);
						AddNewColumn(t, "optout", ADOX.DataTypeEnum.adUnsignedTinyInt, 0, prop);	
					}
					if(tblName == "t_country")
					{
						prop = new Hashtable();
						// The Jet default is the expression "", an empty string, and zero-length
						// values are allowed. The same properties apply to all three columns.
						prop.Add("Default","\"\"");
						prop.Add("Jet OLEDB:Allow Zero Length",true);
						AddNewColumn(t, "localcheckexpr", ADOX.DataTypeEnum.adWChar, 100, prop);	
						AddNewColumn(t, "icheckexpr", ADOX.DataTypeEnum.adWChar, 100, prop);	
						AddNewColumn(t, "replaceexpr", ADOX.DataTypeEnum.adWChar, 100, prop);	
					}
				}
			
				}
				finally
				{
				cn.Close();
				}

				// update optout fields
				IDbConnection conn1;
				IDbCommand cmd1;

				conn1= DatabaseManager.Instance.CreateDbConnection();
				cmd1= DatabaseManager.Instance.CreateCommand();
				cmd1.Connection = conn1;
				try
				{

				sql = "UPDATE t_contact SET optout=0";
				cmd1.CommandText =sql;
				cmd1.ExecuteNonQuery();
				sql = "Update t_criteria set default_text='starts with specific words' where id=2";
				// display specific words instead of dates
				cmd1.CommandText =sql;
				cmd1.ExecuteNonQuery();
				
				// after hours criteria.
				sql = "INSERT INTO t_criteria(display_name,message_part,default_text) values('If a message comes outside','Received',' these hours')";
				cmd1.CommandText =sql;
				cmd1.ExecuteNonQuery();

				// OPTOUT Action
				sql = "INSERT INTO t_action(id,[action],display_name,default_text,action_pattern,run_at_server) values(7,'OPT_OUT','OPT-OUT the user','','',0)";
				cmd1.CommandText =sql;
				cmd1.ExecuteNonQuery();

				// update to shorten octets by 1
				sql = "UPDATE t_contact SET msisdn=LEFT(msisdn,14)";
				cmd1.CommandText =sql;
				cmd1.ExecuteNonQuery();

				// uk-related codes

				sql = "update t_country set country_name='UK', country_code=44,mobile_type='',[action]='', help_text='Enter mobile number in local format 07XXXXX…(without spaces)' , localcheckexpr='^07\\d{9}$', icheckexpr='^447\\d{9}$',replaceexpr='^0' where country_name='United Kingdom'";
				cmd1.CommandText =sql;
				cmd1.ExecuteNonQuery();

				// international-related codes

				sql = "update t_country set country_name='International',country_code='',mobile_type='',[action]='', help_text='Enter mobile number in International Format' , localcheckexpr='^[1-9]\\d{7,14}$', icheckexpr='^[1-9]\\d{7,14}$' where country_name='International Format'";
				cmd1.CommandText =sql;
				cmd1.ExecuteNonQuery();


				// Both helpers need conn1 to be open. CreateTimeStampTable does anything only when
				// conn1 is an OleDbConnection.
				CreateTimeStampTable(conn1);

				this.CreateVersionTable(conn1);
				}
				finally
				{
		
				conn1.Close();
				}

				// The version row is written only on the upgrade path. A database that already has
				// localcheckexpr returns without writing it.
				UpdateVersionTable(this.ver);
			}
			
			return this.ver;
		}

		public CurrentVersion RunMSDEUpdates()
		{
			this.SetCurrentVersion(3,0,0);
			return this.ver;
		}

		/// <summary>
		/// Creates t_timestamp only when the OLE DB schema, filtered to TABLE entries, lists no
		/// table of that name, compared ignoring case. For other connection types it does nothing.
		/// </summary>
		private void CreateTimeStampTable(IDbConnection conn)
		{
			bool tableFound=false;
				if(conn.GetType().Name=="OleDbConnection")
				{
					OleDbConnection oledbconn = (OleDbConnection)conn;
					DataTable dt= oledbconn.GetOleDbSchemaTable(
						OleDbSchemaGuid.Tables,new Object[]{null,null,null,"TABLE"});
					for(int i =0; i < dt.Rows.Count; i ++) 
					{
						if(dt.Rows[i]["Table_Name"].ToString().ToLower() == "t_timestamp")
						{
							tableFound = true;
							break;
						}
					}
					if(!tableFound)
					{
						string sql = "Create Table t_timestamp(timestamp_id AutoIncrement Primary Key,timestamp_name Text(50),timestamp_value Text(50))";
						IDbCommand cmd = DatabaseManager.Instance.CreateCommand();
						cmd.Connection = oledbconn;
						cmd.CommandType = CommandType.Text;
						cmd.CommandText = sql;
						cmd.ExecuteNonQuery();
						cmd.Dispose();
					}
				}
		}
	}
}
