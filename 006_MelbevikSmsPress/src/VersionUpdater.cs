/*
 * Base for the per-version database updaters that UpgradeVersion chains together. Each subclass's
 * RunUpdates applies its schema changes and returns the version it has reached. The helpers here
 * create or stamp the t_version table and add or adjust ADOX columns and their properties.
 */
using ADOX;
using System.Data;

namespace Melbevik.SmsPress
{
	public abstract class VersionUpdater
	{
		protected CurrentVersion ver;
		/// <summary>
		/// this function will do updation of Database.
		/// </summary>
		public abstract CurrentVersion RunUpdates();


		protected void SetCurrentVersion(int ma,int mi,int bi)
		{
			// A new object is made each time, so a version returned earlier is not changed
			// afterwards.
			ver = new CurrentVersion();
			ver.majorVer = ma;
			ver.minorVer = mi;
			ver.buildVer = bi;
		}

		protected void CreateVersionTable(IDbConnection objconn)
		{
			string strsql = "Create Table t_version(version_id AutoIncrement Primary Key,version Text(50))";
			IDbCommand c = DatabaseManager.Instance.CreateCommand();;
			c.Connection = objconn;
			c.CommandType= CommandType.Text;
			c.CommandText = strsql;
			c.ExecuteNonQuery();
			System.Diagnostics.FileVersionInfo versionInfo=System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath);
			
			// The new table starts with one row at "2.0". The version reader turns this two-part
			// value into 2.0.0.
			strsql = "insert into t_version(version) values('" + "2.0" + "')";
			c.CommandText = strsql;
			c.ExecuteNonQuery();
			c.Dispose();
		}

		protected void UpdateVersionTable(CurrentVersion ver)
		{
			string strSQL;
			// The table holds the single row created above, so this update with no WHERE clause
			// rewrites that row, e.g. to '4.5.2'.
			strSQL = "update t_version set version='" + ver.majorVer.ToString() + "." + ver.minorVer.ToString() + "." + ver.buildVer.ToString() + "'";
			DatabaseManager.Instance.ExecSQLNoRec(strSQL);
		}

		protected void AddNewColumn(Table tbl,string colName, DataTypeEnum dataType, int width, System.Collections.Hashtable propTable)
		{
			// The column must be appended before its properties can be set. Each key in propTable
			// names an ADOX column property, and its value is assigned to that property.
			tbl.Columns.Append(colName,dataType,width);
			Column col = tbl.Columns[colName];
			System.Collections.IDictionaryEnumerator enm  = propTable.GetEnumerator();
			while(enm.MoveNext())
				col.Properties[enm.Key].Value = enm.Value;
		}

		protected void SetColumnProperty(Table tbl,string colName, System.Collections.Hashtable propTable)
		{
			// Matches the column name exactly, case included; a name that matches no column leaves
			// the table unchanged.
			foreach(Column col in tbl.Columns)
			{
				if(col.Name == colName)
				{
					System.Collections.IDictionaryEnumerator enm  = propTable.GetEnumerator();
					while(enm.MoveNext())
						col.Properties[enm.Key].Value = enm.Value;
					break;
				}
			}
		}
	}
}
