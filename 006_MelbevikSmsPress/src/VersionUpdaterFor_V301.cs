/*
 * Upgrades an Access database to version 3.0.1. ADOX adds a messageguid column to t_message_mt,
 * SQL sets it to '-1' on every row, the RPC endpoint setting is rewritten when needed, and the
 * version is recorded. The MSDE path only sets the version number.
 */
namespace Melbevik.SmsPress
{
	using System;
	using System.Collections;
	using System.Configuration;
using System.Data.OleDb;
using ADOX;
using ADODB;
	/// <summary>
	/// Specific code for upgrading to version 3.0.1.
	/// </summary>
	public class VersionUpdaterFor_V301: VersionUpdater
	{
		public VersionUpdaterFor_V301()
		{
		}


		public override CurrentVersion RunUpdates()
		{
			if(App.nw)
				RunMSDEUpdates();
			else
				RunAccessUpdates();

			return this.ver;
		}
		
		private CurrentVersion RunAccessUpdates()
		{
			Hashtable prop = new Hashtable();
			this.SetCurrentVersion(3,0,1);

				ADOX.Catalog catalog = new ADOX.CatalogClass();
				ADOX.Catalog catSave = new ADOX.CatalogClass();
				ADOX.Table tbl = new ADOX.TableClass();
				ADOX.Table tblSave = new ADOX.TableClass();
				ADOX.Column col = new ADOX.ColumnClass();
				ADODB.Connection cn = new ADODB.ConnectionClass();

			cn.Open(DatabaseManager.Instance.ConnectionString,null,null,0);
				catalog.ActiveConnection = cn;

				foreach(ADOX.Table t in catalog.Tables)
				{
					string tblName = t.Name;
					if(tblName == "t_message_mt")
					{
						prop = new Hashtable();
						prop.Add("Default",-1);
						prop.Add("Jet OLEDB:Allow Zero Length",true);
						AddNewColumn(t, "messageguid", ADOX.DataTypeEnum.adVarWChar, 100, prop);	
					}
					
				}
			
			cn.Close();
			// Runs after the ADOX connection has closed and the column exists. Every existing row
			// gets the string '-1'.
			DatabaseManager.Instance.ExecSQLNoRec("UPDATE t_message_mt SET messageguid='-1'");
			RunOtherUpdates();
			UpdateVersionTable(this.ver);
			return this.ver;
		}

		private CurrentVersion RunMSDEUpdates()
		{
			this.SetCurrentVersion(3,0,1);
			return this.ver;
		}

		private void RunOtherUpdates()
		{
			string url = ConfigurationSettings.AppSettings["Rpc\\MessageMtSend\\Endpoint"];
			// The setting is written when it is missing or when /etxt/ is not found past the first
			// character. A match at index 0 therefore also triggers the write.
			if(url == null || url.IndexOf("/etxt/")<=0)
			{
				RegistryManager.Instance.writeIntoFile("Rpc\\MessageMtSend\\Endpoint","http://dmp.sms-gateway.example/SmsPress/etxt/MessageMTSend.aspx");
			}
		}
	}
}
