namespace Outlook {
    using System.Runtime.InteropServices;

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.ItemSend event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_ItemSendEventHandler([In(), MarshalAs(UnmanagedType.IDispatch)] object Item, [In(), Out()] ref bool Cancel);

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.NewMail event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_NewMailEventHandler();

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.Reminder event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_ReminderEventHandler([In(), MarshalAs(UnmanagedType.IDispatch)] object Item);

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.OptionsPagesAdd event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_OptionsPagesAddEventHandler([In(), MarshalAs(UnmanagedType.Interface)] Outlook.PropertyPages Pages);

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.Quit event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_QuitEventHandler();

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.AdvancedSearchComplete event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_AdvancedSearchCompleteEventHandler([In(), MarshalAs(UnmanagedType.Interface)] Outlook.Search SearchObject);

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.AdvancedSearchStopped event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_AdvancedSearchStoppedEventHandler([In(), MarshalAs(UnmanagedType.Interface)] Outlook.Search SearchObject);

    /// <summary>
    /// This delegate is called for the ApplicationEvents_10_Event.MAPILogonComplete event.
    /// </summary>
    [ComVisible(false)]
    public delegate void ApplicationEvents_10_MAPILogonCompleteEventHandler();
}
