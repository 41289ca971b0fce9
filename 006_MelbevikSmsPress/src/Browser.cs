/*
 * Declares the COM interfaces, flag enums and host-info structure a Windows Forms host uses to
 * plug into an MSHTML document. A managed object implementing IDocHostUIHandler is passed to
 * ICustomDoc.SetUIHandler, and the document then calls back into it for context menus, host flags,
 * accelerators, URL translation and the window.external object. The COM runtime matches each
 * interface by the IID in its Guid attribute. It reaches each method by position in the native
 * vtable, so members must stay in the declared order.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Melbevik.SmsPress
{
    /// <summary>
    /// Declaring the parameter as IDocHostUIHandler makes the runtime hand the document a
    /// COM-callable wrapper around whatever managed object implements that interface.
    /// </summary>
    [ComImport]
    [Guid("3050f3f0-98b5-11cf-bb82-00aa00bdce0b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ICustomDoc
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetUIHandler(IDocHostUIHandler pUIHandler);
    }

    /// <summary>
    /// ComVisible without ComImport, so a managed class can implement this and be exposed to COM.
    /// PreserveSig on every method means the returned int is passed back as the raw HRESULT instead
    /// of being raised as an exception.
    /// </summary>
    [ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("00000118-0000-0000-C000-000000000046")]
    internal interface IOleClientSite
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.I4)]
        int SaveObject();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetMoniker([In, MarshalAs(UnmanagedType.U4)] UInt32 dwAssign,
                        [In, MarshalAs(UnmanagedType.U4)] UInt32 dwWhichMoniker,
                        [MarshalAs(UnmanagedType.Interface)]out Object ppmk);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetContainer(out IOleContainer ppContainer);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.I4)]
        int ShowObject();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.I4)]
        int OnShowWindow([In, MarshalAs(UnmanagedType.I4)] Int32 fShow);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.I4)]
        int RequestNewObjectLayout();
    }

    /// <summary>
    /// These methods lack PreserveSig, so a failure HRESULT reaches a managed caller as an
    /// exception, and a managed implementation reports failure by throwing.
    /// </summary>
    [ComImport]
    [GuidAttribute("b722bccb-4e68-101b-a2bc-00aa00404770")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleCommandTarget
    {
        /// <summary>
        /// SizeParamIndex = 1 tells the marshaler to take the length of prgCmds from cCmds, the
        /// second parameter counting from zero.
        /// </summary>
        void QueryStatus(ref Guid pguidCmdGroup, uint cCmds,
                          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
        OLECMD[] prgCmds, ref OLECMDTEXT CmdText);
        void Exec(ref Guid pguidCmdGroup, uint nCmdId,
                   uint nCmdExecOpt, ref Object pvaIn, ref Object pvaOut);
    }

    /// <summary>
    /// Each member is a distinct bit, so members combine with |; for example DIALOG | NO3DBORDER =
    /// 1 | 4 = 5, a value that can be stored into DOCHOSTUIINFO.dwFlags.
    /// </summary>
    [Flags]
    internal enum DOCHOSTUIFLAG
    {
        DOCHOSTUIFLAG_DIALOG = 1,
        DOCHOSTUIFLAG_DISABLE_HELP_MENU = 2,
        DOCHOSTUIFLAG_NO3DBORDER = 4,
        DOCHOSTUIFLAG_SCROLL_NO = 8,
        DOCHOSTUIFLAG_DISABLE_SCRIPT_INACTIVE = 16,
        DOCHOSTUIFLAG_OPENNEWWIN = 32,
        DOCHOSTUIFLAG_DISABLE_OFFSCREEN = 64,
        DOCHOSTUIFLAG_FLAT_SCROLLBAR = 128,
        DOCHOSTUIFLAG_DIV_BLOCKDEFAULT = 256,
        DOCHOSTUIFLAG_ACTIVATE_CLIENTHIT_ONLY = 512,
        DOCHOSTUIFLAG_OVERRIDEBEHAVIORFACTORY = 1024,
        DOCHOSTUIFLAG_CODEPAGELINKEDFONTS = 2048,
        DOCHOSTUIFLAG_URL_ENCODING_DISABLE_UTF8 = 4096,
        DOCHOSTUIFLAG_URL_ENCODING_ENABLE_UTF8 = 8192,
        DOCHOSTUIFLAG_ENABLE_FORMS_AUTOCOMPLETE = 0x4000,
        DOCHOSTUIFLAG_ENABLE_INPLACE_NAVIGATION = 0x10000,
        DOCHOSTUIFLAG_IME_ENABLE_RECONVERSION = 0x20000,
        DOCHOSTUIFLAG_THEME = 0x40000,
        DOCHOSTUIFLAG_NOTHEME = 0x80000,
        DOCHOSTUIFLAG_NOPICS = 0x100000,
        DOCHOSTUIFLAG_NO3DOUTERBORDER = 0x200000,
        DOCHOSTUIFLAG_DELEGATESIDOFDISPATCH = 0x400000
    }

    internal enum DOCHOSTUITYPE
    {
        /// <summary>
        /// AUTHOR takes the next implicit value, 1.
        /// </summary>
        DOCHOSTUITYPE_BROWSE = 0,
        DOCHOSTUITYPE_AUTHOR
    }

    internal enum DOCHOSTUIDBLCLK
    {
        /// <summary>
        /// SHOWPROPERTIES and SHOWCODE get implicit values 1 and 2, matching the numeric form used
        /// in DOCHOSTUIINFO.dwDoubleClick.
        /// </summary>
        DOCHOSTUIDBLCLK_DEFAULT = 0,
        DOCHOSTUIDBLCLK_SHOWPROPERTIES,
        DOCHOSTUIDBLCLK_SHOWCODE
    }


    [ComVisible(true)]
    [GuidAttribute("0000010f-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAdviseSink
    {
        void OnDataChange([In] Object pFormatetc, [In] Object pStgmed);

        void OnViewChange([In, MarshalAs(UnmanagedType.U4)] int dwAspect,
                           [In, MarshalAs(UnmanagedType.I4)] int lindex);

        void OnRename([In, MarshalAs(UnmanagedType.Interface)]
                        System.Runtime.InteropServices.ComTypes.IMoniker pmk);

        void OnSave();

        void OnClose();
    }


    /// <summary>
    /// Sequential layout maps these fields one to one onto the native structure, so their order and
    /// types must not change. The two strings cross the boundary as BSTRs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DOCHOSTUIINFO
    {
        public UInt32 cbSize;
        public UInt32 dwFlags;
        public UInt32 dwDoubleClick;
        [MarshalAs(UnmanagedType.BStr)]
        public String pchHostCss;
        [MarshalAs(UnmanagedType.BStr)]
        public String pchHostNS;
    }

    /// <summary>
    /// ComImport with IUnknown-only dispatch. A managed class implementing this is what gets passed
    /// to ICustomDoc.SetUIHandler.
    /// </summary>
    [ComImport, GuidAttribute("bd3f23c0-d43e-11cf-893b-00aa00bdce1a")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDocHostUIHandler
    {
        /// <summary>
        /// With PreserveSig the uint returned by an implementation goes back to the browser
        /// unchanged as its HRESULT, which decides whether the default menu is still shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint ShowContextMenu([MarshalAs(UnmanagedType.U4)] UInt32 dwID,
                             ref Point ppt,
                             [MarshalAs(UnmanagedType.IUnknown)] Object pcmdtReserved,
                             [MarshalAs(UnmanagedType.IDispatch)] Object pdispReserved);

        /// <summary>
        /// Passed by reference so the implementation can write flags and double-click behaviour
        /// into the caller's structure.
        /// </summary>
        void GetHostInfo(ref DOCHOSTUIINFO pInfo);

        void ShowUI(uint dwID, ref Object pActiveObject, ref Object pCommandTarget,
                    ref Object pFrame, ref Object pDoc);

        void HideUI();

        void UpdateUI();

        void EnableModeless(int fEnable);

        void OnDocWindowActivate(int fActivate);

        void OnFrameWindowActivate(int fActivate);

        /// <summary>
        /// The window arguments are marshaled as plain 32-bit integers rather than interface
        /// pointers.
        /// </summary>
        void ResizeBorder(ref RECT prcBorder, [In, MarshalAs(UnmanagedType.I4)] int pUIWindow,
                           [In, MarshalAs(UnmanagedType.I4)] int fRameWindow);

        /// <summary>
        /// The returned uint is the HRESULT the browser uses to decide whether the key message was
        /// handled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint TranslateAccelerator(ref tagMSG lpMsg, ref Guid pguidCmdGroup, uint nCmdID);

        void GetOptionKeyPath([MarshalAs(UnmanagedType.BStr)] ref String pchKey, UInt32 dw);

        Object GetDropTarget(ref Object pDropTarget);

        /// <summary>
        /// The object returned through ppDispatch is marshaled as IDispatch, which is how script
        /// reaches host code through window.external.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetExternal([MarshalAs(UnmanagedType.IDispatch)] out Object ppDispatch);

        /// <summary>
        /// Returns the HRESULT directly; ppchURLOut is a BSTR the implementation may replace with a
        /// rewritten URL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint TranslateUrl(UInt32 dwTranslate,
                           [MarshalAs(UnmanagedType.BStr)] String pchURLIn,
                           [MarshalAs(UnmanagedType.BStr)] ref String ppchURLOut);

        /// <summary>
        /// Uses the Windows Forms IDataObject, so the marshaler converts between it and the native
        /// data object.
        /// </summary>
        System.Windows.Forms.IDataObject FilterDataObject(System.Windows.Forms.IDataObject pDO);
    }
}
