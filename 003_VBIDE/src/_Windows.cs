/*
 * Exposes the COM collection of Window objects, with lookup, enumeration and creation of tool
 * windows hosted for an add-in. It restates the older window collection's members before
 * CreateToolWindow so the vtable layout matches.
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
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Item")]
    [Guid("F57B7ED0-D8AB-11D1-85DF-00C04F98F42C")]
    public interface _Windows : _Windows_old
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        Window Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// CreateToolWindow sends in the add-in, ProgId, caption and GuidPosition, and marshals
        /// DocObj both ways as IDispatch, so an object set by the COM side is visible to the caller
        /// after the call returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(300)]
        Window CreateToolWindow([MarshalAs(UnmanagedType.Interface), In] AddIn AddInInst, [MarshalAs(UnmanagedType.BStr), In] string ProgId, [In, MarshalAs(UnmanagedType.BStr)] string Caption, [In, MarshalAs(UnmanagedType.BStr)] string GuidPosition, [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object DocObj);
    }
}
