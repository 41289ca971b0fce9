/*
 * Exposes a COM collection of Component objects to .NET through interop, so callers can index it,
 * enumerate it, and add, remove or import components. No method has a managed body; the runtime
 * forwards every call to the COM object behind the interface.
 */
namespace VBIDE
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [ComImport]
    [Guid("0002E161-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    public interface _Components : IEnumerable
    {
        /// <summary>
        /// DispId 0 marks Item as the default member, matching DefaultMember, and the index is
        /// marshaled as a VARIANT.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        Component Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        /// <summary>
        /// DispId -4 is the enumerator slot; the custom marshaler wraps the returned IEnumVARIANT
        /// as an IEnumerator so foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([MarshalAs(UnmanagedType.Interface), In] Component Component);
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Component Add([In] vbext_ComponentType ComponentType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(13)]
        Component Import([MarshalAs(UnmanagedType.BStr), In] string FileName);
    }
}
