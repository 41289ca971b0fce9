/*
 * Declares the managed view of a set of COM automation types so .NET code can call a mail client's
 * explorer and folder collections and receive their events. Calls on the two collection classes
 * are routed by the runtime to the underlying COM object. Each member is identified by its
 * dispatch ID, and each argument is converted as its MarshalAs attribute says. Events flow the
 * other way: the COM object calls a dispatch-only source interface by ID, and the runtime turns
 * each call into an invocation of the matching delegate type. Each collection class is split into
 * two partial parts, one holding the members and one holding the COM identity, base interfaces and
 * event source, which the compiler joins.
 */
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Collections;

    public partial class ExplorersClass
    {
        /// <summary>
        /// Folder goes across as a VARIANT, so any automation value can be passed. DisplayMode is
        /// marked optional so callers may leave it out. The returned interface pointer is wrapped
        /// as an Explorer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall), DispIdAttribute(0x5f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Explorer Add([In, MarshalAs(UnmanagedType.Struct)] object Folder, [In, Optional] OlFolderDisplayMode DisplayMode);
        /// <summary>
        /// Dispatch ID -4 is the standard COM ID for a collection's enumerator. The custom
        /// marshaler wraps the returned IEnumVARIANT as an IEnumerator, which is what lets the
        /// class implement IEnumerable and be used in foreach.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall), DispIdAttribute(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
    }
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Not exposed to COM itself; it only gives the managed handler shape for NewExplorer, matching
    /// the signature declared in ExplorersEvents.
    /// </summary>
    [ComVisible(false)]
    public delegate void ExplorersEvents_NewExplorerEventHandler([In, MarshalAs(UnmanagedType.Interface)] Explorer Explorer);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Interface type 2 means dispatch-only, so the COM source fires these methods through
    /// IDispatch by ID rather than through vtable slots. ExplorersClass names this interface in
    /// ComSourceInterfaces, so this GUID is the one the runtime uses to connect event sinks.
    /// </summary>
    [ComImport, Guid("00063078-0000-0000-C000-000000000046"), TypeLibType((short) 0x1000), InterfaceType((short) 2)]
    public interface ExplorersEvents
    {
        /// <summary>
        /// PreserveSig keeps the signature exactly as declared, so no HRESULT-to-exception
        /// translation is applied to this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0xf001)]
        void NewExplorer([In, MarshalAs(UnmanagedType.Interface)] Explorer Explorer);
    }
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.CompilerServices;

    [ComImport, ComSourceInterfaces("Outlook.ExplorersEvents\0\0"), ClassInterface((short) 0), Guid("00063053-0000-0000-C000-000000000046")]
    public partial class ExplorersClass : _Explorers, Explorers, ExplorersEvents_Event, IEnumerable
    {
    }
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Handler shape for Activate; the event has no arguments, so a handler learns only that it
    /// fired.
    /// </summary>
    [ComVisible(false)]
    public delegate void ExplorerEvents_10_ActivateEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Dispatch IDs are scoped to one interface, so 0xf001 here does not clash with NewExplorer's
    /// 0xf001 on ExplorersEvents. An incoming event goes to the handler bound to the method
    /// carrying the matching ID.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1000), InterfaceType((short) 2), Guid("0006300F-0000-0000-C000-000000000046")]
    public interface ExplorerEvents_10
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf001)]
        void Activate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf002)]
        void FolderSwitch();
        /// <summary>
        /// NewFolder arrives as a raw IDispatch pointer, not a typed folder. Cancel is in/out by
        /// reference, so whatever a handler writes to it is passed back to the event source when
        /// the handler returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf003)]
        void BeforeFolderSwitch([In, MarshalAs(UnmanagedType.IDispatch)] object NewFolder, [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf004)]
        void ViewSwitch();
        /// <summary>
        /// Unlike NewFolder, NewView arrives as a VARIANT, so a handler receives it as a plain
        /// object and must cast it itself. Cancel is handed back to the source as with
        /// BeforeFolderSwitch.
        /// </summary>
        [DispId(0xf005), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeViewSwitch([In, MarshalAs(UnmanagedType.Struct)] object NewView, [In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf006)]
        void Deactivate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xf007)]
        void SelectionChange();
        /// <summary>
        /// Has no Cancel parameter, so handlers get no way to send a value back for this event.
        /// </summary>
        [DispId(0xf008), MethodImpl(MethodImplOptions.InternalCall)]
        void Close();
        /// <summary>
        /// The four window events with IDs 0xfa31 to 0xfa34 share one shape: a single by-reference
        /// Cancel flag whose value on return is handed back to the source.
        /// </summary>
        [DispId(0xfa31), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMaximize([In, Out] ref bool Cancel);
        [DispId(0xfa32), MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMinimize([In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa33)]
        void BeforeMove([In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa34)]
        void BeforeSize([In, Out] ref bool Cancel);
        /// <summary>
        /// These three item events carry PreserveSig while the window events above do not. Both
        /// kinds still return the Cancel value through the ref parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0xfa0e)]
        void BeforeItemCopy([In, Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa0f), PreserveSig]
        void BeforeItemCut([In, Out] ref bool Cancel);
        /// <summary>
        /// Target arrives as a MAPIFolder interface pointer. Cancel is the only parameter here
        /// marked for copy-out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xfa10), PreserveSig]
        void BeforeItemPaste([In, MarshalAs(UnmanagedType.Struct)] ref object ClipboardContent, [In, MarshalAs(UnmanagedType.Interface)] MAPIFolder Target, [In, Out] ref bool Cancel);
    }
}
namespace Outlook {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Matches BeforeMaximize in ExplorerEvents_10, so a handler's assignment to Cancel reaches the
    /// caller.
    /// </summary>
    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeMaximizeEventHandler([In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeMinimizeEventHandler([In, Out] ref bool Cancel);
}
namespace Outlook {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeMoveEventHandler([In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeSizeEventHandler([In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_DeactivateEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_ViewSwitchEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_CloseEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Same parameter list as BeforeFolderSwitch in ExplorerEvents_10, including the IDispatch
    /// marshaling of NewFolder, so the event arguments map one to one onto the handler.
    /// </summary>
    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeFolderSwitchEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object NewFolder, [In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeViewSwitchEventHandler([In, MarshalAs(UnmanagedType.Struct)] object NewView, [In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeItemCopyEventHandler([In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeItemCutEventHandler([In, Out] ref bool Cancel);
}
namespace Outlook {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Mirrors BeforeItemPaste exactly, marshaling attributes included, because the delegate's
    /// parameters are what the runtime fills from the incoming dispatch call.
    /// </summary>
    [ComVisible(false)]
    public delegate void ExplorerEvents_10_BeforeItemPasteEventHandler([In, MarshalAs(UnmanagedType.Struct)] ref object ClipboardContent, [In, MarshalAs(UnmanagedType.Interface)] MAPIFolder Target, [In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each ExplorerEvents_ delegate in this file has the same parameter list as the
    /// ExplorerEvents_10_ delegate for the event of the same name, giving a second set of handler
    /// types with identical shapes.
    /// </summary>
    [ComVisible(false)]
    public delegate void ExplorerEvents_ActivateEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_BeforeFolderSwitchEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object NewFolder, [In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_BeforeViewSwitchEventHandler([In, MarshalAs(UnmanagedType.Struct)] object NewView, [In, Out] ref bool Cancel);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_CloseEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_DeactivateEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_FolderSwitchEventHandler();
}
namespace Outlook {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_SelectionChangeEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ExplorerEvents_ViewSwitchEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Collections;

    public partial class FoldersClass
    {
        /// <summary>
        /// Name is sent as a BSTR and Type as an optional VARIANT that callers may omit. The new
        /// folder comes back as a MAPIFolder interface.
        /// </summary>
        [DispId(0x5f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MAPIFolder Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        /// <summary>
        /// GetFirst, GetLast, GetNext and GetPrevious take no arguments, so any position they step
        /// through is held inside the COM object rather than passed in by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MAPIFolder GetFirst();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x58)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MAPIFolder GetLast();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x57)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MAPIFolder GetNext();
        [DispId(0x59), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MAPIFolder GetPrevious();
        /// <summary>
        /// Index is passed by value as a 32-bit integer; how it is counted is left to the COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x54)]
        public virtual extern void Remove([In] int Index);
        /// <summary>
        /// Same enumerator pattern as ExplorersClass.GetEnumerator: ID -4 plus the custom marshaler
        /// makes the folder collection usable in foreach.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
    }
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FolderAdd handlers receive the affected folder as an interface pointer.
    /// </summary>
    [ComVisible(false)]
    public delegate void FoldersEvents_FolderAddEventHandler([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder Folder);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void FoldersEvents_FolderChangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder Folder);
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// FolderRemove carries no arguments, so a handler is not told which folder was removed.
    /// </summary>
    [ComVisible(false)]
    public delegate void FoldersEvents_FolderRemoveEventHandler();
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Like ExplorersEvents, this is a dispatch-only source interface. FoldersClass names it in
    /// ComSourceInterfaces, so this GUID is what the runtime uses to hook up event sinks.
    /// </summary>
    [ComImport, InterfaceType((short) 2), Guid("00063076-0000-0000-C000-000000000046"), TypeLibType((short) 0x1000)]
    public interface FoldersEvents
    {
        /// <summary>
        /// All three methods here use PreserveSig, and their IDs 0xf001 to 0xf003 are local to this
        /// interface.
        /// </summary>
        [PreserveSig, DispId(0xf001), MethodImpl(MethodImplOptions.InternalCall)]
        void FolderAdd([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder Folder);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(0xf002)]
        void FolderChange([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder Folder);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(0xf003)]
        void FolderRemove();
    }
}
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.CompilerServices;

    [ComImport, ComSourceInterfaces("Outlook.FoldersEvents\0\0"), ClassInterface((short) 0), Guid("00063051-0000-0000-C000-000000000046")]
    public partial class FoldersClass : _Folders, Folders, FoldersEvents_Event, IEnumerable
    {
    }
}
