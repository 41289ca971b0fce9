/*
 * Checks that ApplicationEvents_10_EventProvider passes the application's NewMail and ItemSend
 * events on to the handlers added to it. A removed handler is no longer called, and the same
 * handler can be added again. The cancel flag an ItemSend handler sets goes back to the raiser
 * until the provider is disposed.
 */
using Outlook;
using Xunit;

namespace Tests.Libraries
{
    // Outlook's events through the event provider, with the Outlook stand-in as the application object.
    public class OutlookTests
    {
        readonly StandInApplication outlook = new StandInApplication();

        [Fact]
        public void HandlerIsCalledUntilRemoved()
        {
            var events = new ApplicationEvents_10_EventProvider(outlook);
            int mails = 0;
            ApplicationEvents_10_NewMailEventHandler handler = () => mails++;

            // The count grows by exactly one per round, because the raise after removal reaches no
            // handler. Round two proves that the handler can be re-added after removal.
            for (int round = 1; round <= 2; round++)
            {
                events.NewMail += handler;
                outlook.RaiseNewMail();
                events.NewMail -= handler;
                outlook.RaiseNewMail();
                Assert.Equal(round, mails);
            }
        }

        [Fact]
        public void ItemSendCancelReachesOutlookUntilDisposed()
        {
            var events = new ApplicationEvents_10_EventProvider(outlook);
            object sent = null;
            events.ItemSend += (object item, ref bool cancel) => { sent = item; cancel = true; };

            // The expected true comes from the handler setting cancel. After Dispose no handler
            // runs, so the raise is expected to give false.
            Assert.True(outlook.RaiseItemSend("mail"));
            Assert.Equal("mail", sent);
            events.Dispose();
            Assert.False(outlook.RaiseItemSend("mail"));
        }
    }
}
