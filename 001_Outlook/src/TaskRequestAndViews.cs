/*
 * Declares managed views of COM interfaces so .NET code can call into a COM server's collection of
 * views and its task request items, and receive that collection's add and remove notifications.
 * The runtime does not implement any of these types: each call is forwarded to the COM object
 * behind the interface whose GUID matches the declared Guid. Events arrive through the
 * dispatch-only source interface and are handed to the two delegate types at the end.
 */
namespace Outlook
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    using System.Collections;

    /// <summary>
    /// Dual interface under the default binding, so vtable slots follow declaration order after the
    /// IDispatch methods; reordering or inserting members would send calls to the wrong slot.
    /// </summary>
    [ComImport, Guid("0006308D-0000-0000-C000-000000000046"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _Views : IEnumerable
    {
        /// <summary>
        /// The name travels as a BSTR, and the result comes back as the View interface rather than
        /// a raw IDispatch.
        /// </summary>
        [DispId(95)][return: MarshalAs(UnmanagedType.Interface)]
        View Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] OlViewType ViewType, [In, Optional] OlViewSaveOption SaveOption);
        /// <summary>
        /// The argument is passed as a VARIANT, so the accepted argument kinds are decided by the
        /// server, not by this signature.
        /// </summary>
        [DispId(84)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk the collection through the
        /// IEnumerable base.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")][DispId(-4), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Same members and DispIds as the other two task request interfaces, yet a distinct IID, so an
    /// object of one kind cannot be cast to another.
    /// </summary>
    [ComImport, Guid("00063037-0000-0000-C000-000000000046"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _TaskRequestUpdateItem
    {
        [DispId(0xf023)]
        void Close([In] OlInspectorClose SaveMode);
        [DispId(0xf032)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [DispId(0xf04a)]
        void Delete();
        [DispId(0xf0a6)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0xf034)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0xf033)]
        void PrintOut();
        [DispId(0xf048)]
        void Save();
        [DispId(0xf051)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        /// <summary>
        /// Under COM interop marshaling, the bool goes across as a VARIANT_BOOL.
        /// </summary>
        [DispId(0xf014)][return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
        [DispId(0xfa0b)]
        void ShowCategoriesDialog();
    }

    /// <summary>
    /// Shares every DispId with the update and decline interfaces; only the Guid tells them apart.
    /// </summary>
    [ComImport, Guid("00063036-0000-0000-C000-000000000046"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _TaskRequestItem
    {
        [DispId(0xf023)]
        void Close([In] OlInspectorClose SaveMode);
        [DispId(0xf032)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [DispId(0xf04a)]
        void Delete();
        [DispId(0xf0a6)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0xf034)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0xf033)]
        void PrintOut();
        [DispId(0xf048)]
        void Save();
        [DispId(0xf051)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0xf014)][return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
        [DispId(0xfa0b)]
        void ShowCategoriesDialog();
    }

    /// <summary>
    /// Dispatch-only source interface: calls are matched by DispId through IDispatch::Invoke, so
    /// the DispIds must match the server's, while member order does not matter.
    /// </summary>
    [ComImport, Guid("000630A5-0000-0000-C000-000000000046"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ViewsEvents
    {
        /// <summary>
        /// PreserveSig keeps any failing HRESULT from being turned into an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(400)]
        void ViewAdd([In, MarshalAs(UnmanagedType.Interface)] View View);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xfa47)]
        void ViewRemove([In, MarshalAs(UnmanagedType.Interface)] View View);
    }

    /// <summary>
    /// Also shares its vtable layout with its two siblings, so the declared order must match the
    /// server's order.
    /// </summary>
    [ComImport, Guid("00063039-0000-0000-C000-000000000046"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _TaskRequestDeclineItem
    {
        [DispId(0xf023)]
        void Close([In] OlInspectorClose SaveMode);
        [DispId(0xf032)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [DispId(0xf04a)]
        void Delete();
        [DispId(0xf0a6)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0xf034)][return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0xf033)]
        void PrintOut();
        [DispId(0xf048)]
        void Save();
        [DispId(0xf051)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0xf014)][return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
        [DispId(0xfa0b)]
        void ShowCategoriesDialog();
    }

    /// <summary>
    /// Not visible to COM; handler signatures mirror the matching _ViewsEvents methods, taking the
    /// affected View.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ViewsEvents_ViewAddEventHandler([In, MarshalAs(UnmanagedType.Interface)] View View);

    [ComVisible(false)]
    public delegate void _ViewsEvents_ViewRemoveEventHandler([In, MarshalAs(UnmanagedType.Interface)] View View);
}
