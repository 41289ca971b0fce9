/*
 * Bridges the COM connection-point protocol to nine .NET events of the application event
 * interface. Adding a handler to any event looks up the source's connection point if needed,
 * creates a new sink helper that holds that one delegate, advises it and stores it with its cookie
 * in a shared list. Removing a handler finds the first helper whose field for that event equals
 * the handler, unadvises it and, if it was the last helper of any event, releases the connection
 * point so the next add starts over. Dispose unadvises every remaining helper the same way. Every
 * add, remove and Dispose path locks on this instance, so these paths never run at the same time
 * on the shared fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Security.Permissions;

namespace Outlook
{
    /// <summary>
    /// ApplicationEvents_10_EventProvider.
    /// </summary>
    internal sealed partial class ApplicationEvents_10_EventProvider : ApplicationEvents_10_Event, System.IDisposable
    {
        #region Member variables

        /// <summary>
        /// The connection point container for this coclass.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer
            m_ConnectionPointContainer;

        /// <summary>
        /// Array to hold the event sink helper objects.
        /// </summary>
        ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// The connection point for this coclass.
        /// </summary>
        System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the ApplicationEvents_10_EventProvider object.
        /// </summary>
        public ApplicationEvents_10_EventProvider(
            object RCWConnectionPointContainer)
        {
            // Only stores the container: no connection point is looked up and nothing is advised
            // until the first handler is added. The cast throws InvalidCastException if the object
            // does not expose the container interface, so a bad argument fails here and not at the
            // first subscription.
            m_ConnectionPointContainer =
            (System.Runtime.InteropServices.UCOMIConnectionPointContainer)
            RCWConnectionPointContainer;
        }

        #endregion // end Constructor

        #region Internal functions

        /// <summary>
        /// Initializes event provider.
        /// </summary>
        private void Init()
        {
            // Called from each add accessor whenever m_ConnectionPoint is null. That is the case
            // at the first subscription and again after the last handler was removed or Dispose
            // ran, so Init may run many times over the object's life. It takes no lock itself and
            // depends on those locked callers.
            System.Runtime.InteropServices.UCOMIConnectionPoint
                RCWConnectionPoint = null;
            // Interface ID of the outgoing event interface this provider listens to.
            // FindConnectionPoint uses it to pick the matching connection point among those the
            // container exposes.
            System.Guid aGUID = new System.Guid("0006300E-0000-0000-C000-000000000046");
            // If the container has no connection point for that ID, the call fails with an
            // exception. That exception leaves the add accessor that called Init, and the
            // accessor's finally block still releases the lock.
            m_ConnectionPointContainer.FindConnectionPoint(ref aGUID, out RCWConnectionPoint);

            m_ConnectionPoint = (System.Runtime.InteropServices.UCOMIConnectionPoint)RCWConnectionPoint;

            // A new list is created each time because the previous one was set to null when the
            // connection point was released. It holds one sink helper per Advise call, in
            // subscription order, for all nine events together.
            m_aEventSinkHelpers = new ArrayList();
        }

        #endregion // end Internal functions

        #region IDisposable Members

        /// <summary>
        /// Dispose all events and event sink helpers for this object.
        /// </summary>
        public void Dispose()
        {
            // Takes the same lock as the add and remove accessors, so no subscription can change
            // the list or the connection point while they are torn down.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means nothing was ever subscribed, or everything was
                // already removed or disposed, so a second Dispose call does no COM work. The
                // container field is kept, so adding a handler after Dispose runs Init again and
                // reconnects.
                if (m_ConnectionPoint != null)
                {
                    // The count comes from the shared list, so it covers subscribers of every
                    // event. With three helpers in the list there are three Unadvise calls before
                    // the single release below.
                    int nCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];
                        // Each helper holds the cookie returned by its own Advise call, so
                        // unadvising by that cookie ends exactly that connection and no other.
                        m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                    }

                    // Release generated Runtime Callable
                    // Wrapper(RCW) from memory.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(
                        m_ConnectionPoint);
                    // Clearing both fields returns the object to its state before any
                    // subscription. The remove accessors then see a count of zero and do nothing,
                    // and the next add calls Init.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }

            // Runs after the lock is released and on every call, including calls where nothing was
            // connected.
            System.GC.SuppressFinalize(this);
        }

        #endregion // end IDisposable Members

        #region ApplicationEvents_10_Event Members

        #region MAPILogonComplete

        /// <summary>
        /// ApplicationEvents_10_Event.MAPILogonComplete Event.
        /// </summary>
        public event ApplicationEvents_10_MAPILogonCompleteEventHandler
            MAPILogonComplete
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to the
            /// MAPILogonComplete event.</param>
            add
            {
                // Every add runs under the instance lock, so the lazy Init and the list append
                // cannot interleave with another add, a remove or Dispose.
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The connection point is null both before the first subscription and after
                    // the last handler was removed. This check therefore also reconnects after a
                    // full unsubscribe.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    // Each handler gets its own sink helper and its own COM connection instead of
                    // sharing one. Adding two handlers advises twice and yields two cookies. Only
                    // this event's delegate field is set on the new helper.
                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    // Advise hands the helper to the event source as the sink and returns a
                    // cookie. That cookie is the only handle later needed to Unadvise this
                    // connection.
                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_MAPILogonCompleteDelegate = value;

                    // The helper is appended only after Advise returned. If Init or Advise throws,
                    // the list is unchanged, so it holds only helpers that were advised, each with
                    // its cookie.
                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function
            /// from the MAPILogonComplete event.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The list is null before the first add and after the last removal or Dispose.
                    // Treating that as zero helpers makes removing a handler that was never added
                    // do nothing. nCount is read once, before any removal.
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        // Helpers created for other events have this field null and are skipped.
                        // Delegate equality compares target and method, so a new delegate built
                        // from the same method matches an earlier subscription. Only the first
                        // match is removed, so a handler added twice needs two removals.
                        if (null != aSinkHelper.m_MAPILogonCompleteDelegate &&
                            value.Equals(aSinkHelper.m_MAPILogonCompleteDelegate))
                        {
                            // RemoveAt shifts later items down by one. That is why the loop breaks
                            // right after this match instead of going on with an index and count
                            // that no longer fit the list.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            // nCount is the size before RemoveAt, so a value of 1 means the helper
                            // just removed was the last one. With one subscriber, nCount is 1, the
                            // list becomes empty and the connection point is released. With three
                            // subscribers, nCount is 3 and the connection stays open.
                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                // Nulling the fields makes the next add call Init again and gives
                                // later remove calls a count of zero.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end MAPILogonComplete event

        #region AdvancedSearchStopped

        /// <summary>
        /// ApplicationEvents_10_Event.AdvancedSearchStopped
        /// event.
        /// </summary>
        public event ApplicationEvents_10_AdvancedSearchStoppedEventHandler
            AdvancedSearchStopped
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to
            /// the AdvancedSearchStopped event.</param>
            add
            {
                // Same subscription steps as MAPILogonComplete, but the handler goes into the
                // helper's AdvancedSearchStopped field. All events share the one list and
                // connection point, so helpers for different events sit side by side in it.
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_AdvancedSearchStoppedDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The count covers helpers of every event, not just AdvancedSearchStopped
                    // ones, because the list is shared.
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        if ((
                            aSinkHelper.m_AdvancedSearchStoppedDelegate != null
                            && value.Equals(
                            aSinkHelper.m_AdvancedSearchStoppedDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            // Because the count includes every event's helpers, the connection
                            // point is released only when the last subscriber of any event leaves.
                            // Removing the only AdvancedSearchStopped handler while one Quit
                            // handler remains gives nCount 2, so the connection stays open.
                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end AdvancedSearchStopped event

        #region AdvancedSearchComplete

        /// <summary>
        /// ApplicationEvents_10_Event.AdvancedSearchComplete
        /// event.
        /// </summary>
        public event ApplicationEvents_10_AdvancedSearchCompleteEventHandler
            AdvancedSearchComplete
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to the
            /// AdvancedSearchComplete event.</param>
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Whichever event is subscribed first triggers Init; later adds for any of the
                    // nine events reuse the same connection point.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    // Only the AdvancedSearchComplete field is assigned here; this helper's other
                    // delegate fields are not set by this accessor.
                    aSinkHelper.m_AdvancedSearchCompleteDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        // A helper matches only if it was created for this event, meaning its
                        // field is non-null, and its delegate equals the one passed in. Helpers of
                        // other events are left alone.
                        if ((
                            aSinkHelper.m_AdvancedSearchCompleteDelegate != null
                            && value.Equals(
                            aSinkHelper.m_AdvancedSearchCompleteDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end AdvancedSearchComplete event

        #region Quit

        /// <summary>
        /// ApplicationEvents_10_Event.Quit Event.
        /// </summary>
        public event ApplicationEvents_10_QuitEventHandler
            Quit
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to the
            /// Quit event.</param>
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // If Init or Advise throws, the finally block still releases the lock and no
                    // helper is added to the list.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    // The cookie comes back through the out parameter, so it can only be stored on
                    // the helper after this call returns.
                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_QuitDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function
            /// from the Quit event.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        // With helpers [Quit A, Startup B, Quit A] in the list, removing A matches
                        // index 0 only. The second A stays connected until another removal.
                        if (null != aSinkHelper.m_QuitDelegate &&
                            value.Equals(aSinkHelper.m_QuitDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie stored at add time and tells the source to
                            // stop calling this helper. By this point the helper is already out of
                            // the list.
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end Quit event

        #region Startup

        /// <summary>
        /// ApplicationEvents_10_Event.Startup Event.
        /// </summary>
        public event ApplicationEvents_10_StartupEventHandler
            Startup
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to the
            /// Startup event.</param>
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // As in every add accessor, a null connection point here means either no
                    // subscriber so far or a full unsubscribe earlier, and both cases reconnect
                    // through Init.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_StartupDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function
            /// from the Startup event.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Same null handling as the other remove accessors: with no list, the loop
                    // body never runs and the connection point is not touched.
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        if (null != aSinkHelper.m_StartupDelegate &&
                            value.Equals(aSinkHelper.m_StartupDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            // The release and the clearing of both fields happen only on this path
                            // and in Dispose. A remove that finds no match changes neither.
                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end Startup event

        #region OptionsPagesAdd

        /// <summary>
        /// ApplicationEvents_10_Event.OptionsPagesAdd
        /// event.
        /// </summary>
        public event ApplicationEvents_10_OptionsPagesAddEventHandler
            OptionsPagesAdd
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to
            /// the OptionsPagesAdd event.</param>
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The lock, lazy Init, Advise and append steps are repeated in each event's
                    // add accessor and differ only in which delegate field is set.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_OptionsPagesAddDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        // Only helpers whose OptionsPagesAdd field holds a delegate can match
                        // here.
                        if ((
                            aSinkHelper.m_OptionsPagesAddDelegate != null
                            && value.Equals(
                            aSinkHelper.m_OptionsPagesAddDelegate)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise runs after the helper was taken out of the list, so the
                            // list no longer refers to it whatever Unadvise does.
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end OptionsPagesAdd event

        #region Reminder

        /// <summary>
        /// ApplicationEvents_10_Event.Reminder Event.
        /// </summary>
        public event ApplicationEvents_10_ReminderEventHandler
            Reminder
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to the
            /// Reminder event.</param>
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // A Reminder subscription reuses the connection point opened by any earlier
                    // subscription of another event.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_ReminderDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function
            /// from the Reminder event.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The count includes every helper in the shared list, so a Reminder removal
                    // also scans helpers of other events and skips them by their null Reminder
                    // field.
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        if (null != aSinkHelper.m_ReminderDelegate &&
                            value.Equals(aSinkHelper.m_ReminderDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            // Releasing here happens only if this Reminder helper was the sole
                            // helper left of all events.
                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end Reminder event

        #region NewMail

        /// <summary>
        /// ApplicationEvents_10_Event.NewMail Event.
        /// </summary>
        public event ApplicationEvents_10_NewMailEventHandler
            NewMail
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to the
            /// NewMail event.</param>
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // NewMail subscriptions follow the same order: lock, connect if needed, new
                    // helper, Advise, store cookie and delegate, append.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_NewMailDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function
            /// from the NewMail event.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        // The first NewMail helper equal to the given handler is chosen, and
                        // helpers added earlier are checked first.
                        if (null != aSinkHelper.m_NewMailDelegate &&
                            value.Equals(aSinkHelper.m_NewMailDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            // One NewMail subscriber and nothing else means nCount is 1, so this
                            // removal also releases the connection point.
                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end NewMail event

        #region ItemSend

        /// <summary>
        /// ApplicationEvents_10_Event.ItemSend Event.
        /// </summary>
        public event ApplicationEvents_10_ItemSendEventHandler
            ItemSend
        {
            /// <summary>
            /// This function adds a new sink.
            /// </summary>
            /// <param name="value">Your sink function added to the
            /// ItemSend event.</param>
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The first add of any event after Dispose also passes through here and
                    // reconnects, because Dispose leaves the connection point null.
                    if (this.m_ConnectionPoint == null)
                    {
                        // Initialize event provider.
                        Init();
                    }

                    ApplicationEvents_10_SinkHelper aSinkHelper = new
                        ApplicationEvents_10_SinkHelper();

                    int aCookie = 0;

                    // Each ItemSend handler gets its own cookie, so two ItemSend handlers mean two
                    // separate connections to the source.
                    m_ConnectionPoint.Advise(aSinkHelper, out aCookie);

                    aSinkHelper.m_dwCookie = aCookie;
                    aSinkHelper.m_ItemSendDelegate = value;

                    m_aEventSinkHelpers.Add(aSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }

            /// <summary>
            /// This function removes an existing sink function
            /// from the ItemSend event.
            /// </summary>
            /// <param name="value">Sink function to remove.</param>
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int nCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        ApplicationEvents_10_SinkHelper aSinkHelper =
                            (ApplicationEvents_10_SinkHelper)m_aEventSinkHelpers[i];

                        // Helpers for other events have a null ItemSend field and cannot match.
                        if (null != aSinkHelper.m_ItemSendDelegate &&
                            value.Equals(aSinkHelper.m_ItemSendDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);

                            // nCount was taken before RemoveAt, so it still counts the helper just
                            // removed; a value of 1 means the list is now empty.
                            if (nCount <= 1)
                            {
                                // Release generated Runtime Callable
                                // Wrapper(RCW) from memory.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(
                                    m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        #endregion // end ItemSend event
        #endregion // end ApplicationEvents_10_Event Members

    } // end class ApplicationEvents_10_EventProvider
}
