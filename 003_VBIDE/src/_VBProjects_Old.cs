/*
 * Declares the older, hidden COM collection of VBProject objects, with only indexed lookup and
 * enumeration; the newer projects interface builds on it.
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
    [Guid("0002E165-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    public interface _VBProjects_Old : IEnumerable
    {
        /// <summary>
        /// Item is the default member through DispId 0, and the index is marshaled as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0)]
        VBProject Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        /// <summary>
        /// The custom marshaler turns the COM enumerator into an IEnumerator so foreach works over
        /// the projects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        IEnumerator GetEnumerator();
    }
}
