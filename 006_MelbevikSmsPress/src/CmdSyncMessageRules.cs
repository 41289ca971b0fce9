/*
 * Syncs message rules only when the user is activated, online, and no other sync is in progress.
 * Two app-wide flags guard the sync so that runs cannot overlap.
 */
using System;

namespace Melbevik.SmsPress
{
	public class CmdSyncMessageRules : ICmd
	{
		private bool direction;
		public CmdSyncMessageRules(bool Direction)
		{
			this.direction = Direction;
		}
		public void Execute()
		{
			//see if user is registered. Only then we will sync rules
			if (App.Instance.User.IsProductActivated  && InternetConnection.DetermineConnectedState() && !App.ruleUpdatelock && !App.Instance.RuleSyncStart)
			{
				// Both flags are set before the sync starts and cleared in finally, so a failed
				// upload does not block later syncs. Exceptions from the sync are swallowed.
				App.ruleUpdatelock = true;
				App.Instance.RuleSyncStart = true;
                SyncManager syncManager;
                try
				{
                    // direction only chooses which SyncManager constructor is used; StartUpload is
                    // called either way.
                    if (direction)
                    {
                        syncManager = new SyncManager(true);
                    }
                    else
                        syncManager = new SyncManager();
                    syncManager.StartUpload();
				}
				catch (Exception)
				{
					
				}
				finally
				{
					App.Instance.RuleSyncStart = false;
					App.ruleUpdatelock = false;
				}
			}
		}
	}
}
