/*
 * Exposes a COM inspector object as a managed class whose methods are all extern and forwarded by
 * the runtime to the COM object. Its events come from the two event interfaces named in
 * ComSourceInterfaces.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComSourceInterfaces takes a null-separated list ending in a double null, here
    /// InspectorEvents_10 and then InspectorEvents. ClassInterfaceType.None generates no extra
    /// class interface, so callers reach members through the implemented interfaces.
    /// </summary>
    [Guid("00063058-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    [ComSourceInterfaces("Outlook.InspectorEvents_10\0Outlook.InspectorEvents\0\0")]
    public class InspectorClass : _Inspector, Inspector, InspectorEvents_10_Event, InspectorEvents_Event
    {
        /// <summary>
        /// SaveMode is an OlInspectorClose value marshaled as a 32-bit integer.
        /// </summary>
        [DispId(0x2103), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Close([In, MarshalAs(UnmanagedType.I4)] Outlook.OlInspectorClose SaveMode);
        /// <summary>
        /// Modal is Optional and sent as a VARIANT, so callers may leave it out.
        /// </summary>
        [DispId(0x2104), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Display([Optional, In, MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0x2108), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void HideFormPage([In, MarshalAs(UnmanagedType.BStr)] string PageName);
        [DispId(0x2105), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsWordMail();
        [DispId(0x210c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetCurrentFormPage([In, MarshalAs(UnmanagedType.BStr)] string PageName);
        [DispId(0x2109), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShowFormPage([In, MarshalAs(UnmanagedType.BStr)] string PageName);
        [DispId(0x2113), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        [DispId(0xfac9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetControlItemProperty([In, MarshalAs(UnmanagedType.IDispatch)] object Control, [In, MarshalAs(UnmanagedType.BStr)] string PropertyName);
    }
}
