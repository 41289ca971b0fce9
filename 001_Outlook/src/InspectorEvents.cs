/*
 * Declares the COM event contracts an inspector raises, in an older three-event form and a newer
 * form that adds four Before events. It also declares one managed delegate type per event for
 * subscribers. Both interfaces are dispatch-only, so the source invokes a sink through IDispatch
 * and each call arrives by its DispId.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 2 marks the interface as dispatch-only, so it has no vtable methods of its own
    /// beyond IDispatch.
    /// </summary>
    [ComImport]
    [TypeLibType((short) 0x1000)]
    [Guid("0006307D-0000-0000-C000-000000000046")]
    [InterfaceType((short) 2)]
    public interface InspectorEvents
    {
        [DispId(0xf001), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Activate();
        [DispId(0xf006), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Deactivate();
        [DispId(0xf008), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Close();
    }

    /// <summary>
    /// The newer contract keeps the three older events and adds the four Before events, each of
    /// which takes a Cancel flag.
    /// </summary>
    [Guid("0006302A-0000-0000-C000-000000000046")]
    [TypeLibType((short) 0x1000)]
    [InterfaceType((short) 2)]
    [ComImport]
    public interface InspectorEvents_10
    {
        /// <summary>
        /// Activate, Deactivate and Close use the same DispIds as in InspectorEvents, so a sink
        /// built on either interface receives these three events under the same ids.
        /// </summary>
        [DispId(0xf001), MethodImpl(MethodImplOptions.InternalCall)]
        void Activate();
        [DispId(0xf006), MethodImpl(MethodImplOptions.InternalCall)]
        void Deactivate();
        [DispId(0xf008), MethodImpl(MethodImplOptions.InternalCall)]
        void Close();
        /// <summary>
        /// Cancel is passed by reference, in and out, so a value a handler assigns is returned to
        /// the event source after the handler finishes.
        /// </summary>
        [DispId(0xfa11), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMaximize([In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa12)]
        void BeforeMinimize([In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa13)]
        void BeforeMove([In, Out] ref bool Cancel);
        [DispId(0xfa14), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeSize([In, Out] ref bool Cancel);
    }

    /// <summary>
    /// The delegates are hidden from COM and serve only as managed handler types. Each one matches
    /// the signature of one event method, including the ref Cancel parameter of the Before events.
    /// </summary>
    [ComVisible(false)]
    public delegate void InspectorEvents_10_ActivateEventHandler();

    [ComVisible(false)]
    public delegate void InspectorEvents_10_BeforeMaximizeEventHandler([In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void InspectorEvents_10_BeforeMinimizeEventHandler([In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void InspectorEvents_10_BeforeMoveEventHandler([In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void InspectorEvents_10_BeforeSizeEventHandler([In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void InspectorEvents_10_CloseEventHandler();

    [ComVisible(false)]
    public delegate void InspectorEvents_10_DeactivateEventHandler();

    [ComVisible(false)]
    public delegate void InspectorEvents_ActivateEventHandler();

    [ComVisible(false)]
    public delegate void InspectorEvents_CloseEventHandler();

    [ComVisible(false)]
    public delegate void InspectorEvents_DeactivateEventHandler();
}
