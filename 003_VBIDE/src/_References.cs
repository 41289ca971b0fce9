/*
 * Manages a COM collection of Reference objects from .NET. Callers can look one up, enumerate
 * them, add one by GUID with a major and minor version or from a file, and remove one. Each call
 * passes directly to the COM object.
 */
namespace VBIDE
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// Flagged non-extensible, so late-bound callers cannot add members to its dispatch interface
    /// at run time.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    [Guid("0002E17A-0000-0000-C000-000000000046")]
    public interface _References : IEnumerable
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        Reference Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Guid is sent as a BSTR and the two version numbers as plain ints; the added Reference is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020005)]
        Reference AddFromGuid([In, MarshalAs(UnmanagedType.BStr)] string Guid, [In] int Major, [In] int Minor);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020006)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Reference AddFromFile([MarshalAs(UnmanagedType.BStr), In] string FileName);
        /// <summary>
        /// Remove takes the Reference object itself rather than an index.
        /// </summary>
        [DispId(0x60020007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([MarshalAs(UnmanagedType.Interface), In] Reference Reference);
    }
}
