/*
 * Declares two COM event interfaces that the application raises and .NET sinks receive.
 * ApplicationEvents declares six events. ApplicationEvents_10 repeats those six under the same
 * DispIds and adds three more. Because events are matched by DispId, each number has to keep
 * naming the same event in both interfaces. ItemSend passes Cancel by reference both in and out,
 * so a handler's choice travels back to the sender.
 */
namespace Outlook {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Every event in this interface is marked PreserveSig, so its native signature is taken
    /// exactly as declared, with no hidden HRESULT return added.
    /// </summary>
    [ComImport()]
    [TypeLibType(((short)4096))]
    [Guid("0006304E-0000-0000-C000-000000000046")]
    [InterfaceType(((short)2))]
    public interface ApplicationEvents {

        /// <summary>
        /// Cancel is [In, Out] by ref: the handler sees the current value, and whatever it sets is
        /// returned to the COM caller.
        /// </summary>
        [DispId(((int)(61442)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ItemSend([In(), MarshalAs(UnmanagedType.IDispatch)] object Item, [In(), Out()] ref bool Cancel);

        [DispId(((int)(61443)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewMail();

        [DispId(((int)(61444)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Reminder([In(), MarshalAs(UnmanagedType.IDispatch)] object Item);

        [DispId(((int)(61445)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OptionsPagesAdd([In(), MarshalAs(UnmanagedType.Interface)] Outlook.PropertyPages Pages);

        [DispId(((int)(61446)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Startup();

        [DispId(((int)(61447)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Quit();
    }

    [ComImport()]
    [TypeLibType(((short)4096))]
    [Guid("0006300E-0000-0000-C000-000000000046")]
    [InterfaceType(((short)2))]
    public interface ApplicationEvents_10 {

        /// <summary>
        /// Unlike in ApplicationEvents, the six events repeated here lack PreserveSig. Only the
        /// three added events, from AdvancedSearchComplete on, keep it.
        /// </summary>
        [DispId(((int)(61442)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ItemSend([In(), MarshalAs(UnmanagedType.IDispatch)] object Item, [In(), Out()] ref bool Cancel);

        [DispId(((int)(61443)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void NewMail();

        [DispId(((int)(61444)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Reminder([In(), MarshalAs(UnmanagedType.IDispatch)] object Item);

        [DispId(((int)(61445)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OptionsPagesAdd([In(), MarshalAs(UnmanagedType.Interface)] Outlook.PropertyPages Pages);

        [DispId(((int)(61446)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Startup();

        [DispId(((int)(61447)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Quit();

        /// <summary>
        /// AdvancedSearchComplete and AdvancedSearchStopped each receive a Search, the type that
        /// ApplicationClass.AdvancedSearch returns.
        /// </summary>
        [DispId(((int)(64106)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AdvancedSearchComplete([In(), MarshalAs(UnmanagedType.Interface)] Outlook.Search SearchObject);

        [DispId(((int)(64107)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AdvancedSearchStopped([In(), MarshalAs(UnmanagedType.Interface)] Outlook.Search SearchObject);

        /// <summary>
        /// MAPILogonComplete takes no arguments and, like the other two added events, is marked
        /// PreserveSig.
        /// </summary>
        [DispId(((int)(64144)))]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MAPILogonComplete();
    }
}
