/*
 * Adds saving a project under a file name and building a compiled file, on top of the older
 * project interface.
 */
namespace VBIDE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("EEE00915-E393-11D1-BB03-00C04FB6C4A6")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _VBProject : _VBProject_Old
    {
        /// <summary>
        /// SaveAs passes the file name to the COM side as a BSTR.
        /// </summary>
        [DispId(0x8a)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([MarshalAs(UnmanagedType.BStr), In] string FileName);
        [DispId(0x8b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MakeCompiledFile();
    }
}
