/*
 * Describes the dispatch-only event interface that reports references being added to or removed
 * from a references collection.
 */
namespace VBIDE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Being IDispatch-only, its calls arrive through Invoke by DispId, so ItemAdded must keep 1
    /// and ItemRemoved must keep 2.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("0002E118-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _dispReferencesEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ItemAdded([In, MarshalAs(UnmanagedType.Interface)] Reference Reference);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ItemRemoved([MarshalAs(UnmanagedType.Interface), In] Reference Reference);
    }
}
