/*
 * The managed delegate shape for the ItemAdded event, not visible to COM.
 */
namespace VBIDE
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _dispReferencesEvents_ItemAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Reference Reference);
}
