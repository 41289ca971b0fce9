/*
 * Declares COM interop types that let managed code work with a COM object model through
 * runtime-callable wrappers. These include event sink dispinterfaces with matching delegates,
 * collection and page interfaces, two coclass wrappers and property page contracts. No interface
 * or class member has a managed body: each is marked InternalCall with runtime code type, so the
 * interop layer forwards the call to the COM object, through IDispatch by DispId or through the
 * vtable for dual interfaces. Arguments go out as VARIANT, BSTR or interface pointers per their
 * MarshalAs, and results come back wrapped as managed objects, so members typed object need a cast
 * by the caller. Declaration order and DispIds must stay as they are, since dual interfaces bind
 * by vtable slot and dispinterfaces by DispId.
 */
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    
    
    /// <summary>
    /// Sink dispinterface that the COM source calls into. Being IDispatch-only, each call arrives
    /// through Invoke and is matched to a method by its DispId, not by name or position, so
    /// changing a DispId breaks the match with the source.
    /// </summary>
    [ComImport()]
    [GuidAttribute("0006307C-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface OutlookBarShortcutsEvents
    {
        
        /// <summary>
        /// PreserveSig keeps the signature exactly as the source calls it, with no HRESULT
        /// rewriting. NewShortcut arrives as an interface pointer wrapped as a managed
        /// OutlookBarShortcut.
        /// </summary>
        [DispId(61441)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ShortcutAdd([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarShortcut NewShortcut);
        
        /// <summary>
        /// Cancel is marshaled both ways: whatever value the handler leaves in it is copied back to
        /// the source once the handler returns, and it is the only thing this method can report.
        /// </summary>
        [DispId(61442)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeShortcutAdd([In(), Out()] ref bool Cancel);
        
        /// <summary>
        /// Carries both a shortcut and an In/Out Cancel flag, so the handler can inspect the object
        /// and write its answer into Cancel.
        /// </summary>
        [DispId(61443)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeShortcutRemove([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarShortcut Shortcut, [In(), Out()] ref bool Cancel);
    }

    /// <summary>
    /// Hidden from COM. Its parameters repeat ShortcutAdd's one for one, including the Interface
    /// marshaling, so a handler of this type fits that sink method.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarShortcutsEvents_ShortcutAddEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarShortcut NewShortcut);
    
    /// <summary>
    /// Cancel stays a ref parameter, so a subscriber that assigns it changes the value the sink
    /// passes back to the source.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarShortcutsEvents_BeforeShortcutAddEventHandler([In(), Out()] ref bool Cancel);
    
    /// <summary>
    /// Same parameter order as BeforeShortcutRemove: the shortcut first, then the ref Cancel.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarShortcutsEvents_BeforeShortcutRemoveEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarShortcut Shortcut, [In(), Out()] ref bool Cancel);

    /// <summary>
    /// Sink for the pane itself; both of its methods receive a bar object first and an In/Out
    /// Cancel flag last.
    /// </summary>
    [ComImport()]
    [GuidAttribute("0006307A-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface OutlookBarPaneEvents
    {
        
        /// <summary>
        /// DispIds restart at 61441 in every sink interface here, so a DispId identifies a method
        /// only within its own interface.
        /// </summary>
        [DispId(61441)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeNavigate([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarShortcut Shortcut, [In(), Out()] ref bool Cancel);
        
        /// <summary>
        /// ToGroup arrives as an interface pointer wrapped as OutlookBarGroup, and Cancel follows
        /// the same In/Out rule as in the shortcut sink.
        /// </summary>
        [DispId(61442)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeGroupSwitch([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarGroup ToGroup, [In(), Out()] ref bool Cancel);
    }

    /// <summary>
    /// Mirrors BeforeNavigate parameter for parameter, so a subscriber gets the same shortcut and
    /// the same writable Cancel that the sink receives.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarPaneEvents_BeforeNavigateEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarShortcut Shortcut, [In(), Out()] ref bool Cancel);
    
    /// <summary>
    /// Matches BeforeGroupSwitch: the group, then the ref Cancel.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarPaneEvents_BeforeGroupSwitchEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarGroup ToGroup, [In(), Out()] ref bool Cancel);

    /// <summary>
    /// Has the same shape and the same DispIds, 61441 to 61443, as the shortcut sink: one method
    /// taking the group, one taking only Cancel, and one taking the group and Cancel.
    /// </summary>
    [ComImport()]
    [GuidAttribute("0006307B-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface OutlookBarGroupsEvents
    {
        
        [DispId(61441)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GroupAdd([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarGroup NewGroup);
        
        /// <summary>
        /// No group argument is passed, so a handler has no object to inspect and can only answer
        /// through Cancel.
        /// </summary>
        [DispId(61442)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeGroupAdd([In(), Out()] ref bool Cancel);
        
        [DispId(61443)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BeforeGroupRemove([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarGroup Group, [In(), Out()] ref bool Cancel);
    }

    /// <summary>
    /// Mirrors GroupAdd, with the group marshaled as an interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarGroupsEvents_GroupAddEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarGroup NewGroup);
    
    /// <summary>
    /// Takes only the ref Cancel, like BeforeGroupAdd.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarGroupsEvents_BeforeGroupAddEventHandler([In(), Out()] ref bool Cancel);
    
    /// <summary>
    /// The group first, then the ref Cancel, as in BeforeGroupRemove.
    /// </summary>
    [ComVisible(false)]
    public delegate void OutlookBarGroupsEvents_BeforeGroupRemoveEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] OutlookBarGroup Group, [In(), Out()] ref bool Cancel);

    /// <summary>
    /// Dual collection interface. With no InterfaceType attribute, the runtime treats it as dual
    /// and binds calls by vtable slot in declaration order, so its members must not be reordered.
    /// It inherits IEnumerable without declaring its own GetEnumerator.
    /// </summary>
    [ComImport()]
    [GuidAttribute("00063009-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface Panes : System.Collections.IEnumerable
    {
        
        /// <summary>
        /// The four header properties, Application, Class, Session and Parent, use the same DispIds
        /// in every interface here that declares them.
        /// </summary>
        [DispId(61440)]
        Application Application
        {
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61450)]
        OlObjectClass Class
        {
            [DispId(61450)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61451)]
        NameSpace Session
        {
            [DispId(61451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Parent is returned as a raw IDispatch wrapped as object, so callers must cast it or use
        /// late binding to reach its members.
        /// </summary>
        [DispId(61441)]
        object Parent
        {
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Each read of Count is a call into the COM object; no value is cached on the managed
        /// side.
        /// </summary>
        [DispId(80)]
        int Count
        {
            [DispId(80)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes this the collection's default member. Index is marshaled as a VARIANT, so
        /// any value a VARIANT can hold is passed through, and which kinds are accepted is up to
        /// the COM object. The result comes back as IDispatch and needs a cast.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
    }

    /// <summary>
    /// Same header, Count and indexer layout as Panes, plus Add and Remove.
    /// </summary>
    [ComImport()]
    [GuidAttribute("0006303F-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface Pages : System.Collections.IEnumerable
    {
        
        [DispId(61440)]
        Application Application
        {
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61450)]
        OlObjectClass Class
        {
            [DispId(61450)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61451)]
        NameSpace Session
        {
            [DispId(61451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61441)]
        object Parent
        {
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(80)]
        int Count
        {
            [DispId(80)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Name is optional and marshaled as a VARIANT; the new entry comes back as IDispatch typed
        /// as object.
        /// </summary>
        [DispId(300)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Add([In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Name);
        
        /// <summary>
        /// Unlike the indexer, which takes a VARIANT, Remove takes a plain int, so only a numeric
        /// index can be passed here.
        /// </summary>
        [DispId(301)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Remove([In()] int Index);
    }

    /// <summary>
    /// Coclass wrapper for the shortcut collection. ClassInterfaceType.None means no class
    /// interface is generated, so COM sees the object only through the interfaces it lists.
    /// ComSourceInterfaces takes a null-separated list that ends in a double null. Here it names
    /// one source, OutlookBarShortcutsEvents, which the runtime uses to connect event handlers
    /// through a connection point.
    /// </summary>
    [ComImport()]
    [GuidAttribute("00063057-0000-0000-C000-000000000046")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComSourceInterfacesAttribute("Outlook.OutlookBarShortcutsEvents\0\0")]
    public class OutlookBarShortcutsClass : _OutlookBarShortcuts, OutlookBarShortcuts, OutlookBarShortcutsEvents_Event, System.Collections.IEnumerable
    {
        
        /// <summary>
        /// Target and Index travel as VARIANTs and Name as a BSTR, and Index is optional. The
        /// result is an interface pointer wrapped as OutlookBarShortcut.
        /// </summary>
        [DispId(95)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern OutlookBarShortcut Add([In(), MarshalAs(UnmanagedType.Struct)] object Target, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// Index is a VARIANT here, unlike Pages.Remove, which takes an int.
        /// </summary>
        [DispId(84)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Remove([In()] [MarshalAs(UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// DispId -4 is the standard enumerator slot. The COM object returns an IEnumVARIANT, and
        /// the custom marshaler wraps it as an IEnumerator, which is what lets foreach walk the
        /// collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Coclass wrapper whose source list names two event interfaces, ItemEvents_10 and ItemEvents,
    /// so handlers can be attached to either of them.
    /// </summary>
    [ComImport()]
    [GuidAttribute("0006103A-0000-0000-C000-000000000046")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComSourceInterfacesAttribute("Outlook.ItemEvents_10\0Outlook.ItemEvents\0\0")]
    public class PostItemClass : _PostItem, PostItem, ItemEvents_10_Event, ItemEvents_Event
    {
        
        /// <summary>
        /// SaveMode is an OlInspectorClose enum value, marshaled as its underlying integer.
        /// </summary>
        [DispId(61475)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Close([In()] OlInspectorClose SaveMode);
        
        /// <summary>
        /// Copy and Move return IDispatch typed as object, while Forward and Reply return typed
        /// MailItem wrappers, so callers must cast the results of the first two.
        /// </summary>
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Copy();
        
        [DispId(61514)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Modal is optional and passed as a VARIANT.
        /// </summary>
        [DispId(61606)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Display([In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// DestFldr is passed as an interface pointer, and the result comes back as IDispatch.
        /// </summary>
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Move([In()] [MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [DispId(61491)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PrintOut();
        
        [DispId(61512)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Save();
        
        /// <summary>
        /// Path is marshaled as a BSTR; Type is optional and passed as a VARIANT.
        /// </summary>
        [DispId(61521)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveAs([In()] [MarshalAs(UnmanagedType.BStr)] string Path, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Type);
        
        [DispId(63522)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ClearConversationIndex();
        
        [DispId(63507)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern MailItem Forward();
        
        [DispId(61557)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Post();
        
        [DispId(63504)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern MailItem Reply();
        
        [DispId(64011)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowCategoriesDialog();
        
        /// <summary>
        /// FHidden only hides SetACLs from type-library browsing; the method can still be called
        /// through this wrapper.
        /// </summary>
        [DispId(64163)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SetACLs();
    }

    /// <summary>
    /// Property page contract marked FDispatchable. With no InterfaceType attribute it is treated
    /// as dual, so the order of its members fixes their vtable slots.
    /// </summary>
    [ComImport()]
    [GuidAttribute("0006307E-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    public interface PropertyPage
    {
        
        /// <summary>
        /// Both parameters are In/Out refs: the caller supplies starting values and reads back
        /// whatever the page writes into HelpFile, as a BSTR, and into HelpContext.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPageInfo([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string HelpFile, [In(), Out()] ref int HelpContext);
        
        /// <summary>
        /// Dirty is read-only on this interface: a caller can query it but cannot set it through
        /// PropertyPage.
        /// </summary>
        [DispId(8449)]
        bool Dirty
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Apply();
    }

    /// <summary>
    /// Site counterpart of PropertyPage. It is dual like the collections and has the common header
    /// properties plus OnStatusChange.
    /// </summary>
    [ComImport()]
    [GuidAttribute("0006307F-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface PropertyPageSite
    {
        
        [DispId(61440)]
        Application Application
        {
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61450)]
        OlObjectClass Class
        {
            [DispId(61450)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61451)]
        NameSpace Session
        {
            [DispId(61451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61441)]
        object Parent
        {
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// OnStatusChange takes no arguments and returns nothing, so a call carries only the fact
        /// that it was made.
        /// </summary>
        [DispId(8448)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStatusChange();
    }

    /// <summary>
    /// DefaultMember names Groups, which also holds DispId 0, so a default-member access on this
    /// object resolves to the group collection.
    /// </summary>
    [ComImport()]
    [GuidAttribute("00063071-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [DefaultMemberAttribute("Groups")]
    public interface OutlookBarStorage
    {
        
        [DispId(61440)]
        Application Application
        {
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61450)]
        OlObjectClass Class
        {
            [DispId(61450)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61451)]
        NameSpace Session
        {
            [DispId(61451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61441)]
        object Parent
        {
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Groups is get-only; the collection is returned as an interface pointer wrapped as
        /// OutlookBarGroups.
        /// </summary>
        [DispId(0)]
        OutlookBarGroups Groups
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
    }

    /// <summary>
    /// DefaultMember is Name, which also holds DispId 0, so the shortcut's default value is its
    /// name.
    /// </summary>
    [ComImport()]
    [GuidAttribute("00063075-0000-0000-C000-000000000046")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [DefaultMemberAttribute("Name")]
    public interface OutlookBarShortcut
    {
        
        [DispId(61440)]
        Application Application
        {
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61450)]
        OlObjectClass Class
        {
            [DispId(61450)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61451)]
        NameSpace Session
        {
            [DispId(61451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(61441)]
        object Parent
        {
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            // The setter shares DispId 0 with the getter; IDispatch tells them apart by invoke
            // kind, put versus get.
            [DispId(0)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// Target comes back as a VARIANT unwrapped to object, so its runtime type depends on what
        /// the COM object holds, and callers must check it before casting.
        /// </summary>
        [DispId(8448)]
        object Target
        {
            [DispId(8448)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Icon is passed as a VARIANT, so the COM object decides which kinds of value it accepts;
        /// this signature does not restrict them.
        /// </summary>
        [DispId(64162)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetIcon([In()] [MarshalAs(UnmanagedType.Struct)] object Icon);
    }
}
