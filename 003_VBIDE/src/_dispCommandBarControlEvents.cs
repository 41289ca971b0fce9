/*
 * Describes the dispatch-only event interface through which a command bar control reports clicks.
 */
namespace VBIDE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("0002E131-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _dispCommandBarControlEvents
    {
        /// <summary>
        /// Click receives the control as IDispatch and two flags by reference, handled and
        /// CancelDefault.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Click([In, MarshalAs(UnmanagedType.IDispatch)] object CommandBarControl, [In] ref bool handled, [In] ref bool CancelDefault);
    }
}
