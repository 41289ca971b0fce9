/*
 * Gives .NET code a COM interop view of a collection of Window objects, with lookup, enumeration
 * and adding or removing a window. Every call goes straight to the COM object.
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
    /// No InterfaceType is given, so the interface is dual and the declaration order of its members
    /// fixes the vtable slots.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    [Guid("0002E16C-0000-0000-C000-000000000046")]
    public interface _LinkedWindows : IEnumerable
    {
        /// <summary>
        /// Item is the default member through DispId 0 and takes its index as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0)]
        Window Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Add and Remove each take the Window object itself and return nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(202)]
        void Remove([In][MarshalAs(UnmanagedType.Interface)] Window Window);
        [DispId(203)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In][MarshalAs(UnmanagedType.Interface)] Window Window);
    }
}
