namespace Melbevik.SmsPress
{
    public class VersionUpdaterFor_V520 : VersionUpdater
    {

        /// <summary>
        /// This code updates e-txt version from v5.1.x to v.5.2.0.
        /// </summary>
        /// <returns></returns>
        public override CurrentVersion RunUpdates()
        {
            SetCurrentVersion(5, 2, 0);
            UpdateVersionTable(ver);
            return ver;
        }

    }
}
