/*
 * Records version 4.5.1 in the version table, without schema or data changes.
 */
namespace Melbevik.SmsPress
{
	public class VersionUpdaterFor_V451: VersionUpdater
	{
		public VersionUpdaterFor_V451()
		{
		}

		public override CurrentVersion RunUpdates()
		{
			SetCurrentVersion(4, 5, 1);				
				UpdateVersionTable(ver);				
				return ver;				
		}
	}
}
