/*
 * Brings the application database up to the current schema. It reads the stored version, which
 * stays 0.0.0 when none is recorded, makes a one-time backup copy of the database file, then runs
 * a chain of VersionUpdater steps in order. Each check tests the version returned by the step
 * before it, so one run can pass through several steps. The config file upgrade is a separate call
 * keyed on a registry version string.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.IO;
namespace Melbevik.SmsPress
{
	public class UpgradeVersion
	{
		/// <summary>
		/// Version the upgrade chain works from. It starts at 0.0.0 and is replaced by the value
		/// each updater returns.
		/// </summary>
		private CurrentVersion curr_ver;
		public UpgradeVersion()
		{
			curr_ver = new CurrentVersion();//cureently by default set to previous version.
		}

		public  void DoDBUpgrade()
		{
			VersionUpdater updater;
			try
			{
				GetCurrentVersionFromDb();
				CopyCurrentDB();
				// Example: a stored "4.5.1" gives 4, 5, 1. Every check before the V452 one fails
				// (the V451 check needs build 0), the V452 check holds, and the V500 check then
				// tests whatever V452 returned.
				if(curr_ver.majorVer <= 2)
				{
					updater = new VersionUpdaterFor_V300();
					curr_ver = updater.RunUpdates();
				}
                if (curr_ver.majorVer <= 3 && curr_ver.minorVer <= 0 && curr_ver.buildVer <= 0)
                {
                    updater = new VersionUpdaterFor_V301();
                    curr_ver = updater.RunUpdates();
                }

                if (curr_ver.majorVer <= 3 && curr_ver.minorVer <= 0 && curr_ver.buildVer <= 4)
                {
                    updater = new VersionUpdaterFor_V400();
                    curr_ver = updater.RunUpdates();
                }

                if (curr_ver.majorVer <= 4 && curr_ver.minorVer <= 0 && curr_ver.buildVer <= 0)
                {
                    updater = new VersionUpdaterFor_V450();
                    curr_ver = updater.RunUpdates();
                }

                if (curr_ver.majorVer <= 4 && curr_ver.minorVer <= 5 && curr_ver.buildVer <= 0)
                {
                    updater = new VersionUpdaterFor_V451();
                    curr_ver = updater.RunUpdates();
                }

                if (curr_ver.majorVer <= 4 && curr_ver.minorVer <= 5 && curr_ver.buildVer <= 1)
                {
                    updater = new VersionUpdaterFor_V452();
                    curr_ver = updater.RunUpdates();
                }

                if (curr_ver.majorVer <= 4 && curr_ver.minorVer <= 5 && curr_ver.buildVer <= 2)
                {
                    updater = new VersionUpdaterFor_V500();
                    curr_ver = updater.RunUpdates();
                }
            }
			catch(Exception ex)
			{
				// Any failure while reading the version, backing up or running an updater is shown
				// to the user, and then the application exits.
				App.Instance.UserError(null,ex.ToString());
				App.Instance.UserError(null,"Error occured while DB Upgrade. You will not be able to run e-txt. Please contact support@vendor.example");
				System.Windows.Forms.Application.Exit();
			}
		}

		
		public void DoConfigUpgrade()
		{
		    string Version = RegistryManager.Instance.GetStringValue("AppVersion","0.0.0","");
		    string Version2 = Helper.GetAppFileVersion();
		    {
			    // Plain string comparison, so the missing-setting default "0.0.0", or a value such
			    // as "4.5.2", sorts before "5.0.0" and triggers the config upgrade.
			    if(Version.CompareTo("5.0.0")<0)
				    Version = VersionUpdaterFor_V500.UpgradeConfigFile() ;
		    }
		    
		}
		

		/*Check whether db contain version table
		 if there is no descover what version it is.
        If a table exist get the version from it
		  */
		private void GetCurrentVersionFromDb()
		{
			bool isVersionTableExist = false;
			string versionNumber;
			// Without App.nw, the table list comes from the connection's schema; with it, the
			// sysobjects catalog is queried for t_version by name.
			if(!App.nw)
			{
				IDbConnection objcon = DatabaseManager.Instance.CreateDbConnection();
				DataTable tblSchema = ((DbConnection)objcon).GetSchema("Tables", new string[] {null,null,null, "TABLE"});
				DatabaseManager.Instance.CloseDbConnection(objcon);
				for (int i = 0; i < tblSchema.Rows.Count; i++) 
				{
					if (tblSchema.Rows[i]["Table_Name"].ToString().ToLower() == "t_version") 
					{
						isVersionTableExist = true;
						break; 
					}
				}
				objcon.Close();
			}
			else
			{
				object obj=DatabaseManager.Instance.ExecuteScalar("select id from sysobjects where name='t_version'");
				if(obj!=null)
				{
					isVersionTableExist=true;
				}
			}
			if(isVersionTableExist)
			{
				versionNumber = GetVersionNumber();
				if(versionNumber != "")
				{
					// A two-part value such as "2.0" sets major and minor and leaves build at 0. A
					// missing table or empty value leaves 0.0.0, so the first updater runs.
					string[] ver = versionNumber.Split('.');
					curr_ver.majorVer = int.Parse(ver[0]);
					curr_ver.minorVer = int.Parse(ver[1]);
					if (ver.Length>2) curr_ver.buildVer = int.Parse(ver[2]);
				}
			}	
		}
		//retrive version number from version table
		private string GetVersionNumber()
		{
			string strSQL = "select version from t_version";
			object obj = DatabaseManager.Instance.ExecuteScalar(strSQL);
			if(obj != null && obj.ToString().Trim() != "")
			{
				return obj.ToString();
			}
			else
				return "";
		}

		private void CopyCurrentDB()
		{
			try
			{
				string path = "";
				// The backup name includes the short date, with slashes turned into underscores so
				// that it forms a valid file name.
				path =  ".\\Data\\e-txt_" + DateTime.Now.ToShortDateString() + ".spd";
				path = path.Replace("/","_");
				
				FileInfo fin;
				fin= new FileInfo(path);
				string[] filenames;
				filenames = Directory.GetFiles(".\\Data\\", "e-txt_*.spd");
				
				// A copy is made only when no e-txt_*.spd file exists yet, so the first backup is
				// kept and later runs add none. Any copy error is ignored and the upgrade goes on.
				if (filenames.Length == 0)
				{
					File.Copy(".\\Data\\e-txt.spd",path);
				}
			}
			catch(Exception )
			{
				
			}

		}


	}

	
	/// <summary>
	/// Holds a three-part version whose parts all start at zero.
	/// </summary>
	public class CurrentVersion
	{
		public int majorVer;
		public int minorVer;
		public int buildVer;

		public CurrentVersion()
		{
			majorVer = 0;
			minorVer = 0;
			buildVer = 0;
		}
	}
}
