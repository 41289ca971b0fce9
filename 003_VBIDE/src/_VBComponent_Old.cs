/*
 * Declares the earlier COM component interface, which can export to a named file, fetch the
 * designer Window and activate the component.
 */
namespace VBIDE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0002E164-0000-0000-C000-000000000046")]
    public interface _VBComponent_Old
    {
        /// <summary>
        /// The file name is marshaled as a BSTR, and because PreserveSig is not set, a failure
        /// HRESULT from the COM side surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        void Export([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(0x39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Window DesignerWindow();
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Activate();
    }
}
