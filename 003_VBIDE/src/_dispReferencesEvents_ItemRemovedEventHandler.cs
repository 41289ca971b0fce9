namespace VBIDE
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public delegate void _dispReferencesEvents_ItemRemovedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Reference Reference);
}
