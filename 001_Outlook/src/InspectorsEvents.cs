/*
 * Declares the dispatch-only event interface for a new inspector and its matching managed
 * delegate. Both receive the new Inspector as a typed COM interface.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void InspectorsEvents_NewInspectorEventHandler([In, MarshalAs(UnmanagedType.Interface)] Outlook.Inspector Inspector);

    [TypeLibType((short) 0x1000), Guid("00063079-0000-0000-C000-000000000046"), ComImport]
    [InterfaceType((short) 2)]
    public interface InspectorsEvents
    {
        [DispId(0xf001), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewInspector([In, MarshalAs(UnmanagedType.Interface)] Outlook.Inspector Inspector);
    }
}
