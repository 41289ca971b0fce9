/*
 * Declares the older COM collection of VBComponent objects, which the newer collection interface
 * restates before adding its own member. Callers can index, enumerate, add by type, import from a
 * file and remove.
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
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    [Guid("0002E162-0000-0000-C000-000000000046")]
    public interface _VBComponents_Old : IEnumerable
    {
        /// <summary>
        /// The index is a VARIANT, and DispId 0 pairs with DefaultMember so late-bound code can
        /// omit the Item name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VBComponent Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Remove needs the component object, not its index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void Remove([In][MarshalAs(UnmanagedType.Interface)] VBComponent VBComponent);
        /// <summary>
        /// Add takes a vbext_ComponentType value and returns the component created by the COM side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        VBComponent Add([In] vbext_ComponentType ComponentType);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        VBComponent Import([MarshalAs(UnmanagedType.BStr), In] string FileName);
    }
}
