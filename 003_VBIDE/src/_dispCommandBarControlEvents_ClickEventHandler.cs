/*
 * A delegate matching the Click event's parameters, not visible to COM, for managed handlers.
 */
namespace VBIDE
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _dispCommandBarControlEvents_ClickEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object CommandBarControl, [In] ref bool handled, [In] ref bool CancelDefault);
}
