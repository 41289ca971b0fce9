/*
 * Adds export to a file, access to the designer window and activation, on top of the older
 * component interface.
 */
namespace VBIDE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A COM-imported interface gets vtable slots only for the members it declares, so the three
    /// inherited members are repeated here in the same order.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("EEE00921-E393-11D1-BB03-00C04FB6C4A6")]
    public interface _VBComponent : _VBComponent_Old
    {
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Export([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        Window DesignerWindow();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        void Activate();
    }
}
