/*
 * Presents the COM collection of VBProject objects, so callers can index and enumerate it, add a
 * project of a given vbext_ProjectType and remove one. Item and GetEnumerator repeat the older
 * interface's members first, so Add and Remove land on the vtable slots after them.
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
    [Guid("EEE00919-E393-11D1-BB03-00C04FB6C4A6")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    public interface _VBProjects : _VBProjects_Old
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        VBProject Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Add returns the newly created project.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x89)]
        VBProject Add([In] vbext_ProjectType Type);
        /// <summary>
        /// Remove takes the VBProject object itself, not an index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x8a)]
        void Remove([MarshalAs(UnmanagedType.Interface), In] VBProject lpc);
    }
}
