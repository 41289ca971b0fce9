/*
 * Command that calls the preference delegate passed to its constructor every time it is executed.
 */
namespace Melbevik.SmsPress
{
    public class CmdPreference : ICmd
    {
        private PreferenceDelegate pd;
        public CmdPreference(PreferenceDelegate pd)
        {
            this.pd = pd;
        }
        public void Execute()
        {
            this.pd();
        }
    }
}
