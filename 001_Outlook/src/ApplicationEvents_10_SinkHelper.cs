/*
 * Receives the ApplicationEvents_10 callbacks and hands each one to the delegate field of the same
 * name, or drops it when that field is null. The constructor starts every field empty, so an event
 * does nothing until outside code assigns its delegate. Assigning a field replaces whatever
 * handler was there before. The class only reads the delegate fields; m_dwCookie is kept here for
 * other code to set and read.
 */
namespace Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM reaches this object
    /// only through the interfaces it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ApplicationEvents_10_SinkHelper : ApplicationEvents_10
    {
        /// <summary>
        /// Set to 0 by the constructor and not read or changed anywhere in this class.
        /// </summary>
        public int m_dwCookie;

        public void ItemSend(object Item, ref bool Cancel)
        {
            // Each callback follows this same pattern: a null delegate means no handler is
            // attached, and the event is ignored without error.
            if (this.m_ItemSendDelegate != null)
            {
                // Cancel is passed on by reference, so if a handler sets it to true, that value
                // goes back to the caller that raised ItemSend.
                this.m_ItemSendDelegate(Item, ref Cancel);
            }
        }

        public void NewMail()
        {
            if (this.m_NewMailDelegate != null)
            {
                this.m_NewMailDelegate();
            }
        }

        public void Reminder(object Item)
        {
            if (this.m_ReminderDelegate != null)
            {
                this.m_ReminderDelegate(Item);
            }
        }

        public void OptionsPagesAdd(PropertyPages Pages)
        {
            if (this.m_OptionsPagesAddDelegate != null)
            {
                this.m_OptionsPagesAddDelegate(Pages);
            }
        }

        public void Startup()
        {
            if (this.m_StartupDelegate != null)
            {
                this.m_StartupDelegate();
            }
        }

        public void Quit()
        {
            if (this.m_QuitDelegate != null)
            {
                this.m_QuitDelegate();
            }
        }

        public void AdvancedSearchComplete(Search SearchObject)
        {
            if (this.m_AdvancedSearchCompleteDelegate != null)
            {
                this.m_AdvancedSearchCompleteDelegate(SearchObject);
            }
        }

        public void AdvancedSearchStopped(Search SearchObject)
        {
            if (this.m_AdvancedSearchStoppedDelegate != null)
            {
                this.m_AdvancedSearchStoppedDelegate(SearchObject);
            }
        }

        public void MAPILogonComplete()
        {
            if (this.m_MAPILogonCompleteDelegate != null)
            {
                this.m_MAPILogonCompleteDelegate();
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink. The explicit zero and nulls
        /// are the same values the fields would have by default.
        /// </summary>
        internal ApplicationEvents_10_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ItemSendDelegate = null;
            this.m_NewMailDelegate = null;
            this.m_ReminderDelegate = null;
            this.m_OptionsPagesAddDelegate = null;
            this.m_StartupDelegate = null;
            this.m_QuitDelegate = null;
            this.m_AdvancedSearchCompleteDelegate = null;
            this.m_AdvancedSearchStoppedDelegate = null;
            this.m_MAPILogonCompleteDelegate = null;
        }

        /// <summary>
        /// Each field is invoked only by the callback with the matching name. Storing a multicast
        /// delegate here runs every handler in it, in order.
        /// </summary>
        public ApplicationEvents_10_ItemSendEventHandler m_ItemSendDelegate;
        public ApplicationEvents_10_NewMailEventHandler m_NewMailDelegate;
        public ApplicationEvents_10_ReminderEventHandler m_ReminderDelegate;
        public ApplicationEvents_10_OptionsPagesAddEventHandler m_OptionsPagesAddDelegate;
        public ApplicationEvents_10_StartupEventHandler m_StartupDelegate;
        public ApplicationEvents_10_QuitEventHandler m_QuitDelegate;
        public ApplicationEvents_10_AdvancedSearchCompleteEventHandler m_AdvancedSearchCompleteDelegate;
        public ApplicationEvents_10_AdvancedSearchStoppedEventHandler m_AdvancedSearchStoppedDelegate;
        public ApplicationEvents_10_MAPILogonCompleteEventHandler m_MAPILogonCompleteDelegate;
    }
}
