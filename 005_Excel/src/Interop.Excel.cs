#pragma warning disable 1591

namespace Excel
{
    using System;


    /// <summary>
    /// The GUID is the interface ID the runtime uses to look up or connect this interface.
    /// ComImport marks the interface as defined by the COM type library rather than by this
    /// assembly, so a changed GUID would describe a different interface. Because the interface is
    /// IDispatch-based, calls arrive through IDispatch::Invoke by dispatch ID and not by slot
    /// position, so the order of members in this body has no effect.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("00024413-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4112)))]
    [System.Runtime.InteropServices.ComImport()]
    public interface AppEvents
    {
        /// <summary>
        /// PreserveSig with InternalCall marks a member with no body that the runtime's COM layer
        /// implements. PreserveSig keeps the void signature as written rather than turning it into
        /// an HRESULT-returning form. DispId 1565 is the number this event is invoked by, so
        /// renaming the method changes nothing, but changing the number makes it answer a different
        /// ID. Wb is marshalled as the Workbook interface and arrives as a typed wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1565)]
        void NewWorkbook([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);
        /// <summary>
        /// Sh is typed object and marshalled as IDispatch, so the handler receives a late-bound COM
        /// object and must cast or test it to reach sheet members. Target is a typed Range. The IDs
        /// are not in declaration order, with 1558 here after 1565 above, which is harmless because
        /// dispatch goes by the number alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1558)]
        void SheetSelectionChange([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target);
        /// <summary>
        /// Cancel is passed by reference, so a handler can set it to true and the caller of this
        /// member sees the new value. Its [In] attribute and by-ref form are kept exactly as
        /// declared in the type library.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1559)]
        void SheetBeforeDoubleClick([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target, [System.Runtime.InteropServices.In()] ref bool Cancel);
        /// <summary>
        /// Same parameters and Cancel rule as SheetBeforeDoubleClick. Only DispId 1560 tells the
        /// two apart, so a declaration copied from the other needs its ID changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1560)]
        void SheetBeforeRightClick([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target, [System.Runtime.InteropServices.In()] ref bool Cancel);
        /// <summary>
        /// Takes only the sheet, as a late-bound IDispatch object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1561)]
        void SheetActivate([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);
        /// <summary>
        /// Signature identical to SheetActivate. DispId 1562 instead of 1561 is the only difference
        /// between them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1562)]
        void SheetDeactivate([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);
        /// <summary>
        /// Same single-sheet signature again, separated from the two members above only by DispId
        /// 1563.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1563)]
        void SheetCalculate([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);
        /// <summary>
        /// Pairs the untyped sheet with a typed Range, giving the handler both objects in one call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1564)]
        void SheetChange([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target);
        /// <summary>
        /// DispId 1566 belongs to no member here, and neither does 1555. The IDs are not a
        /// continuous run and must not be renumbered to close the gaps.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1567)]
        void WorkbookOpen([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);
        /// <summary>
        /// Receives the workbook as a typed Workbook interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1568)]
        void WorkbookActivate([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);
        /// <summary>
        /// Same signature as WorkbookActivate. DispId 1569 is the only difference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1569)]
        void WorkbookDeactivate([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);
        /// <summary>
        /// As with the sheet events, a handler sets Cancel through the reference to report back to
        /// the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1570)]
        void WorkbookBeforeClose([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()] ref bool Cancel);
        /// <summary>
        /// SaveAsUI is passed by value, so a handler can read it but any change stays local. Only
        /// Cancel, passed by reference, carries a result back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1571)]
        void WorkbookBeforeSave([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()] bool SaveAsUI, [System.Runtime.InteropServices.In()] ref bool Cancel);
        /// <summary>
        /// Same parameters as WorkbookBeforeClose. The two are told apart only by DispId 1572
        /// versus 1570.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1572)]
        void WorkbookBeforePrint([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()] ref bool Cancel);
        /// <summary>
        /// The workbook comes first and the sheet second, the reverse of the sheet events where Sh
        /// leads. Dispatch passes arguments by position, so this order must be kept here and in the
        /// matching delegate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1573)]
        void WorkbookNewSheet([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);
        /// <summary>
        /// Receives only the workbook. The next member shares the signature and differs only by its
        /// ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1574)]
        void WorkbookAddinInstall([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);
        /// <summary>
        /// DispId 1575 is the highest in the 15xx run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1575)]
        void WorkbookAddinUninstall([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);
        /// <summary>
        /// DispId 1554 is the lowest in the interface though it is declared late, another sign that
        /// member order does not follow the IDs. Workbook and Window both arrive as typed
        /// interfaces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1554)]
        void WindowResize([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Window Wn);
        /// <summary>
        /// DispId 1556 comes right after the unused 1555.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1556)]
        void WindowActivate([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Window Wn);
        /// <summary>
        /// Same Workbook and Window signature as the two members above. Only DispId 1557 separates
        /// it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1557)]
        void WindowDeactivate([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Window Wn);
        /// <summary>
        /// DispId 1854 sits well apart from the 15xx block. Target here is a Hyperlink, not a
        /// Range, so a handler written for the Range-based sheet events cannot take this signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1854)]
        void SheetFollowHyperlink([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Hyperlink Target);
    }

    /// <summary>
    /// ComVisible(false) keeps this delegate type out of what COM sees if the assembly is exposed
    /// to COM. The parameter and its Interface marshalling match AppEvents.NewWorkbook, so a method
    /// of this shape fits that callback.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_NewWorkbookEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);

    /// <summary>
    /// The delegates are ordered by name, not by the interface's order. This one matches
    /// SheetActivate: one IDispatch-marshalled object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetActivateEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);

    /// <summary>
    /// Matches SheetBeforeDoubleClick. Cancel stays by reference, so a handler's assignment is
    /// visible to whoever invokes the delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetBeforeDoubleClickEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target, [System.Runtime.InteropServices.In()] ref bool Cancel);

    /// <summary>
    /// Same shape as the double-click delegate, matching SheetBeforeRightClick.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetBeforeRightClickEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target, [System.Runtime.InteropServices.In()] ref bool Cancel);

    /// <summary>
    /// One late-bound sheet argument, matching SheetCalculate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetCalculateEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);

    /// <summary>
    /// Sheet first, then a typed Range, in the same order as SheetChange.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetChangeEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target);

    /// <summary>
    /// Matches SheetDeactivate, which has the same signature as SheetActivate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetDeactivateEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);

    /// <summary>
    /// The second parameter is a Hyperlink, matching SheetFollowHyperlink rather than the
    /// Range-based sheet delegates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetFollowHyperlinkEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Hyperlink Target);

    /// <summary>
    /// Same sheet-and-Range shape as the SheetChange delegate, matching SheetSelectionChange.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_SheetSelectionChangeEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Range Target);

    /// <summary>
    /// Workbook first, then Window, both marshalled as interfaces, matching WindowActivate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WindowActivateEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Window Wn);

    /// <summary>
    /// Matches WindowDeactivate, with the same parameters as the activate delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WindowDeactivateEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Window Wn);

    /// <summary>
    /// Matches WindowResize. Its parameter order is the same as the other window delegates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WindowResizeEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Window Wn);

    /// <summary>
    /// A single typed Workbook, matching WorkbookActivate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookActivateEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);

    /// <summary>
    /// Matches WorkbookAddinInstall, with one Workbook argument.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookAddinInstallEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);

    /// <summary>
    /// Matches WorkbookAddinUninstall, with the same shape as the install delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookAddinUninstallEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);

    /// <summary>
    /// Cancel is by reference, as in WorkbookBeforeClose, so a handler can request cancellation
    /// through it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()] ref bool Cancel);

    /// <summary>
    /// Matches WorkbookBeforePrint. Its shape is the same as the before-close delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookBeforePrintEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()] ref bool Cancel);

    /// <summary>
    /// SaveAsUI is by value and Cancel by reference, the same split as WorkbookBeforeSave, so only
    /// Cancel can return a handler's decision.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()] bool SaveAsUI, [System.Runtime.InteropServices.In()] ref bool Cancel);

    /// <summary>
    /// One Workbook argument, matching WorkbookDeactivate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookDeactivateEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);

    /// <summary>
    /// Workbook before sheet, the reverse of the sheet delegates. This keeps the positional order
    /// of WorkbookNewSheet.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookNewSheetEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Sh);

    /// <summary>
    /// Matches WorkbookOpen. The restore that follows the namespace ends the documentation-warning
    /// suppression begun at the top.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void AppEvents_WorkbookOpenEventHandler([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Workbook Wb);
}

#pragma warning restore 1591
