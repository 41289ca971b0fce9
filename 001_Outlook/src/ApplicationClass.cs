/*
 * Declares the creatable COM class behind the application object. Every method is extern, so the
 * runtime forwards each call to the COM object instead of running managed code. ClassInterface
 * None exposes no extra class interface, so the class's surface comes only from the interfaces it
 * lists. The source interfaces named in ComSourceInterfaces, paired with the _Event interfaces the
 * class implements, are how managed handlers attach to the object's outgoing events.
 */
namespace Outlook {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(((short)11))]
    [ComImport()]
    [Guid("0006F03A-0000-0000-C000-000000000046")]
    [ComSourceInterfaces("Outlook.ApplicationEvents_11\0Outlook.ApplicationEvents\0Outlook.ApplicationEve" +
        "nts_10\0\0")]
    public class ApplicationClass : Outlook._Application, Outlook.Application, Outlook.ApplicationEvents_11_Event, Outlook.ApplicationEvents_Event, Outlook.ApplicationEvents_10_Event {

        [DispId(273)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Outlook.Explorer ActiveExplorer();

        [DispId(274)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Outlook.Inspector ActiveInspector();

        /// <summary>
        /// CreateItem returns the new item as a plain IDispatch object, so the caller casts it to
        /// the item interface that matches ItemType.
        /// </summary>
        [DispId(266)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateItem([In()] Outlook.OlItemType ItemType);

        [DispId(267)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateItemFromTemplate([In(), MarshalAs(UnmanagedType.BStr)] string TemplatePath, [In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object InFolder);

        [DispId(277)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateObject([In(), MarshalAs(UnmanagedType.BStr)] string ObjectName);

        /// <summary>
        /// GetNamespace is the way into NameSpace, the same type that AddressEntry, AddressList and
        /// AddressLists expose as Session.
        /// </summary>
        [DispId(272)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Outlook.NameSpace GetNamespace([In(), MarshalAs(UnmanagedType.BStr)] string Type);

        [DispId(275)]
        public virtual extern void Quit();

        [DispId(287)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object ActiveWindow();

        [DispId(64098)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CopyFile([In(), MarshalAs(UnmanagedType.BStr)] string FilePath, [In(), MarshalAs(UnmanagedType.BStr)] string DestFolderPath);

        /// <summary>
        /// AdvancedSearch returns a Search, the same type that the AdvancedSearchComplete and
        /// AdvancedSearchStopped events on ApplicationEvents_10 receive. Filter, SearchSubFolders
        /// and Tag are optional VARIANTs.
        /// </summary>
        [DispId(64101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Outlook.Search AdvancedSearch([In(), MarshalAs(UnmanagedType.BStr)] string Scope, [In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object Filter, [In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object SearchSubFolders, [In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object Tag);

        [DispId(64108)]
        public virtual extern bool IsSearchSynchronous([In(), MarshalAs(UnmanagedType.BStr)] string LookInFolders);

        /// <summary>
        /// GetNewNickNames takes its VARIANT by ref, so the callee can write a value back into the
        /// caller's variable.
        /// </summary>
        [DispId(64072)]
        [TypeLibFunc(((short)64))]
        public virtual extern void GetNewNickNames([In(), MarshalAs(UnmanagedType.Struct)] ref object pvar);
    }
}
