/*
 * Declares the managed view of a spreadsheet application's COM automation surface: delegates that
 * match the workbook event callbacks, and the Workbooks collection interface. No member here has a
 * managed body. The runtime forwards each interface call to the underlying COM object, and the
 * MarshalAs, LCIDConversion and DefaultParameterValue attributes control how arguments cross that
 * boundary. Workbook objects returned by Add, Open, the indexer or the enumerator are the objects
 * whose events these delegate shapes describe.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable CS1591

namespace Excel
{
	/// <summary>
	/// ComVisible(false) keeps these delegates from being exported to COM, so they serve only as
	/// managed handler types. Parameterless events such as this one carry nothing beyond the fact
	/// that they fired.
	/// </summary>
	[ComVisible(false)]
	public delegate void WorkbookEvents_ActivateEventHandler();
	[ComVisible(false)]
	public delegate void WorkbookEvents_AddinInstallEventHandler();
	[ComVisible(false)]
	public delegate void WorkbookEvents_AddinUninstallEventHandler();
	/// <summary>
	/// Cancel is passed by reference, so whatever the handler assigns to it is returned to the
	/// event source when the handler exits. The other Before* delegates below share this shape.
	/// </summary>
	[ComVisible(false)]
	public delegate void WorkbookEvents_BeforeCloseEventHandler([In] ref bool Cancel);
	[ComVisible(false)]
	public delegate void WorkbookEvents_BeforePrintEventHandler([In] ref bool Cancel);
	/// <summary>
	/// SaveAsUI is input only and changing it has no effect on the caller, while Cancel is by
	/// reference like the close and print callbacks.
	/// </summary>
	[ComVisible(false)]
	public delegate void WorkbookEvents_BeforeSaveEventHandler([In] bool SaveAsUI, [In] ref bool Cancel);
	[ComVisible(false)]
	public delegate void WorkbookEvents_DeactivateEventHandler();
	/// <summary>
	/// Sh is marshaled as an IDispatch pointer typed as object because it is not bound to a single
	/// sheet interface, so a handler must cast it or use late binding before touching sheet
	/// members.
	/// </summary>
	[ComVisible(false)]
	public delegate void WorkbookEvents_NewSheetEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh);
	[ComVisible(false)]
	public delegate void WorkbookEvents_OpenEventHandler();
	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetActivateEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh);

	/// <summary>
	/// Target arrives as a Range interface pointer alongside the late-bound sheet. Cancel goes back
	/// to the source by reference, as in the Before* workbook callbacks.
	/// </summary>
	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetBeforeDoubleClickEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Range Target, [In] ref bool Cancel);

	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetBeforeRightClickEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Range Target, [In] ref bool Cancel);
	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetCalculateEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh);
	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Range Target);
	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetDeactivateEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh);

	/// <summary>
	/// Same sheet-plus-target shape as the selection callbacks, except that Target is a Hyperlink
	/// interface and there is no Cancel flag.
	/// </summary>
	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetFollowHyperlinkEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Hyperlink Target);
	[ComVisible(false)]
	public delegate void WorkbookEvents_SheetSelectionChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Range Target);
	/// <summary>
	/// Window callbacks receive the window as a typed interface pointer, not as an IDispatch object
	/// like the sheet callbacks.
	/// </summary>
	[ComVisible(false)]
	public delegate void WorkbookEvents_WindowActivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Window Wn);
	[ComVisible(false)]
	public delegate void WorkbookEvents_WindowDeactivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Window Wn);
	[ComVisible(false)]
	public delegate void WorkbookEvents_WindowResizeEventHandler([In][MarshalAs(UnmanagedType.Interface)] Window Wn);

	/// <summary>
	/// ComImport with this Guid declares an existing COM interface rather than defining a new one.
	/// Without an InterfaceType attribute it is treated as dual, so members are called through
	/// vtable slots in declaration order, and reordering, inserting or removing members would call
	/// the wrong native function.
	/// </summary>
	[ComImport()]
	[Guid("000208DB-0000-0000-C000-000000000046")]
	[TypeLibType((short)4288)]
	public interface Workbooks : IEnumerable
	{
		[DispId(148)]
		Application Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(148)]
			get;
		}
		[DispId(149)]
		XlCreator Creator
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(149)]
			get;
		}
		/// <summary>
		/// Parent comes back as a bare IDispatch object and must be cast or late-bound by the
		/// caller.
		/// </summary>
		[DispId(150)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(150)]
			get;
		}
		/// <summary>
		/// Template is an optional VARIANT. LCIDConversion(1) makes the runtime pass the caller's
		/// locale ID as native argument index 1, right after Template, so the native call takes two
		/// arguments for one managed one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(181)]
		[LCIDConversion(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Workbook Add([In][MarshalAs(UnmanagedType.Struct)][Optional] object Template);
		/// <summary>
		/// LCIDConversion(0) with no parameters means the locale ID is the only native argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[LCIDConversion(0)]
		[DispId(277)]
		void Close();
		[DispId(118)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(118)]
			get;
		}
		/// <summary>
		/// Index is marshaled as a VARIANT, so the caller chooses its runtime type. get__Default
		/// below takes the same kind of key.
		/// </summary>
		[DispId(170)]
		Workbook this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(170)]
			get;
		}

		/// <summary>
		/// DispId -4 is the standard enumeration member. The custom marshaler wraps the returned
		/// native enumerator as an IEnumerator, and new hides the inherited IEnumerable member so
		/// foreach binds to this one. Elements come back as object and need a cast to Workbook.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc((short)1024)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();

		/// <summary>
		/// Only Filename is required. The other twelve parameters are optional VARIANTs, and
		/// LCIDConversion(13) places the locale ID after all thirteen managed arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[LCIDConversion(13)]
		[DispId(682)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Workbook Open([In][MarshalAs(UnmanagedType.BStr)] string Filename, [In][MarshalAs(UnmanagedType.Struct)][Optional] object UpdateLinks, [In][MarshalAs(UnmanagedType.Struct)][Optional] object ReadOnly, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Format, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Password, [In][MarshalAs(UnmanagedType.Struct)][Optional] object WriteResPassword, [In][MarshalAs(UnmanagedType.Struct)][Optional] object IgnoreReadOnlyRecommended, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Origin, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Delimiter, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Editable, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Notify, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Converter, [In][MarshalAs(UnmanagedType.Struct)][Optional] object AddToMru);

		/// <summary>
		/// Takes the same first fourteen parameters as OpenText without the two separator
		/// arguments, so LCIDConversion(14) again appends the locale ID last. Because TextQualifier
		/// is an enum rather than a VARIANT, an omitted value is supplied by DefaultParameterValue
		/// as double quote.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc((short)1088)]
		[DispId(683)]
		[LCIDConversion(14)]
		void _OpenText([In][MarshalAs(UnmanagedType.BStr)] string Filename, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Origin, [In][MarshalAs(UnmanagedType.Struct)][Optional] object StartRow, [In][MarshalAs(UnmanagedType.Struct)][Optional] object DataType, [In][Optional][DefaultParameterValue(XlTextQualifier.xlTextQualifierDoubleQuote)] XlTextQualifier TextQualifier, [In][MarshalAs(UnmanagedType.Struct)][Optional] object ConsecutiveDelimiter, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Tab, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Semicolon, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Comma, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Space, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Other, [In][MarshalAs(UnmanagedType.Struct)][Optional] object OtherChar, [In][MarshalAs(UnmanagedType.Struct)][Optional] object FieldInfo, [In][MarshalAs(UnmanagedType.Struct)][Optional] object TextVisualLayout);

		/// <summary>
		/// DispId 0 is the standard default-member ID, so late-bound callers indexing the
		/// collection directly reach this method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[TypeLibFunc((short)1024)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Workbook get__Default([In][MarshalAs(UnmanagedType.Struct)] object Index);
		/// <summary>
		/// Adds DecimalSeparator and ThousandsSeparator to the _OpenText parameters, and
		/// LCIDConversion(16) puts the locale ID after all sixteen. For example, a call that passes
		/// Filename and Comma only leaves the other object arguments omitted and TextQualifier at
		/// its double-quote default.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[LCIDConversion(16)]
		[DispId(1773)]
		void OpenText([In][MarshalAs(UnmanagedType.BStr)] string Filename, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Origin, [In][MarshalAs(UnmanagedType.Struct)][Optional] object StartRow, [In][MarshalAs(UnmanagedType.Struct)][Optional] object DataType, [In][Optional][DefaultParameterValue(XlTextQualifier.xlTextQualifierDoubleQuote)] XlTextQualifier TextQualifier, [In][MarshalAs(UnmanagedType.Struct)][Optional] object ConsecutiveDelimiter, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Tab, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Semicolon, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Comma, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Space, [In][MarshalAs(UnmanagedType.Struct)][Optional] object Other, [In][MarshalAs(UnmanagedType.Struct)][Optional] object OtherChar, [In][MarshalAs(UnmanagedType.Struct)][Optional] object FieldInfo, [In][MarshalAs(UnmanagedType.Struct)][Optional] object TextVisualLayout, [In][MarshalAs(UnmanagedType.Struct)][Optional] object DecimalSeparator, [In][MarshalAs(UnmanagedType.Struct)][Optional] object ThousandsSeparator);
	}

}
