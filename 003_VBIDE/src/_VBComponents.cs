/*
 * Presents the newer COM collection of VBComponent objects, with indexing, enumeration, add by
 * component type, import from a file, remove, and AddCustom by ProgId. It repeats every member of
 * the older collection interface in the same order, then adds AddCustom at the end.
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
    /// The base members are restated because a COM-imported interface gets vtable slots only for
    /// its own declarations; moving or dropping one would shift AddCustom onto the wrong slot.
    /// </summary>
    [ComImport]
    [Guid("EEE0091C-E393-11D1-BB03-00C04FB6C4A6")]
    [DefaultMember("Item")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _VBComponents : _VBComponents_Old
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0)]
        VBComponent Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        IEnumerator GetEnumerator();
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([MarshalAs(UnmanagedType.Interface), In] VBComponent VBComponent);
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        VBComponent Add([In] vbext_ComponentType ComponentType);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        VBComponent Import([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// The ProgId travels as a BSTR and the new component comes back as a VBComponent.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        VBComponent AddCustom([In, MarshalAs(UnmanagedType.BStr)] string ProgId);
    }
}
