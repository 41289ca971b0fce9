namespace Excel
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("00020820-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("Excel.DocEvents\0\0")]
    public class WorksheetClass : _Worksheet, Worksheet, DocEvents_Event
    {
        
            // Methods

            /// DISPID: 304
        // Return Type: void 
        [DispId(304)]
        [LCIDConversion(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Activate();

        /// DISPID: 551
        // Return Type: void 
        // Arguments:
        // VARIANT Before: VARIANT
        // VARIANT After: VARIANT
        [DispId(551)]
        [LCIDConversion(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Copy([In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object After);

        /// DISPID: 117
        // Return Type: void 
        [DispId(117)]
        [LCIDConversion(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Delete();

        /// DISPID: 637
        // Return Type: void 
        // Arguments:
        // VARIANT Before: VARIANT
        // VARIANT After: VARIANT
        [DispId(637)]
        [LCIDConversion(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Move([In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object After);

        /// DISPID: 905
        // Return Type: void 
        // Arguments:
        // VARIANT From: VARIANT
        // VARIANT To: VARIANT
        // VARIANT Copies: VARIANT
        // VARIANT Preview: VARIANT
        // VARIANT ActivePrinter: VARIANT
        // VARIANT PrintToFile: VARIANT
        // VARIANT Collate: VARIANT
        [DispId(905)]
        [LCIDConversion(7)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FNonBrowsable)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void _PrintOut([In, Optional, MarshalAs(UnmanagedType.Struct)] object From, [In, Optional, MarshalAs(UnmanagedType.Struct)] object To, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Copies, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Preview, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ActivePrinter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object PrintToFile, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Collate);

        /// DISPID: 281
        // Return Type: void 
        // Arguments:
        // VARIANT EnableChanges: VARIANT
        [DispId(281)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PrintPreview([In, Optional, MarshalAs(UnmanagedType.Struct)] object EnableChanges);

        /// DISPID: 282
        // Return Type: void 
        // Arguments:
        // VARIANT Password: VARIANT
        // VARIANT DrawingObjects: VARIANT
        // VARIANT Contents: VARIANT
        // VARIANT Scenarios: VARIANT
        // VARIANT UserInterfaceOnly: VARIANT
        [DispId(282)]
        [LCIDConversion(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Protect([In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DrawingObjects, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Contents, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Scenarios, [In, Optional, MarshalAs(UnmanagedType.Struct)] object UserInterfaceOnly);

        /// DISPID: 284
        // Return Type: void 
        // Arguments:
        // BSTR Filename: BSTR
        // VARIANT FileFormat: VARIANT
        // VARIANT Password: VARIANT
        // VARIANT WriteResPassword: VARIANT
        // VARIANT ReadOnlyRecommended: VARIANT
        // VARIANT CreateBackup: VARIANT
        // VARIANT AddToMru: VARIANT
        // VARIANT TextCodepage: VARIANT
        // VARIANT TextVisualLayout: VARIANT
        [DispId(284)]
        [LCIDConversion(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FileFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextCodepage, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout);

        /// DISPID: 235
        // Return Type: void 
        // Arguments:
        // VARIANT Replace: VARIANT
        [DispId(235)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Select([In, Optional, MarshalAs(UnmanagedType.Struct)] object Replace);

        /// DISPID: 285
        // Return Type: void 
        // Arguments:
        // VARIANT Password: VARIANT
        [DispId(285)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Unprotect([In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);

        /// DISPID: 760
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(760)]
        [LCIDConversion(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Arcs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 1188
        // Return Type: void 
        // Arguments:
        // BSTR Filename: BSTR
        [DispId(1188)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetBackgroundPicture([In, MarshalAs(UnmanagedType.BStr)] string Filename);

        /// DISPID: 557
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [DispId(557)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Buttons([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 279
        // Return Type: void 
        [DispId(279)]
        [LCIDConversion(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Calculate();

        /// DISPID: 1060
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1060)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object ChartObjects([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 824
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [DispId(824)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object CheckBoxes([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 505
        // Return Type: void 
        // Arguments:
        // VARIANT CustomDictionary: VARIANT
        // VARIANT IgnoreUppercase: VARIANT
        // VARIANT AlwaysSuggest: VARIANT
        // VARIANT SpellLang: VARIANT
        [DispId(505)]
        [LCIDConversion(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CheckSpelling([In, Optional, MarshalAs(UnmanagedType.Struct)] object CustomDictionary, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreUppercase, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AlwaysSuggest, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SpellLang);

        /// DISPID: 970
        // Return Type: void 
        [DispId(970)]
        [LCIDConversion(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ClearArrows();

        /// DISPID: 772
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [DispId(772)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [LCIDConversion(1)]
        public virtual extern object Drawings([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 88
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(88)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object DrawingObjects([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 836
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(836)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object DropDowns([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 1
        // Return Type: VARIANT 
        // Arguments:
        // VARIANT Name: VARIANT
        [DispId(1)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Evaluate([In, MarshalAs(UnmanagedType.Struct)] object Name);

        /// DISPID: -5
        // Return Type: VARIANT 
        // Arguments:
        // VARIANT Name: VARIANT
        [return: MarshalAs(UnmanagedType.Struct)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [DispId(-5)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object _Evaluate([In, MarshalAs(UnmanagedType.Struct)] object Name);

        /// DISPID: 1426
        // Return Type: void 
        [DispId(1426)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResetAllPageBreaks();

        /// DISPID: 834
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [DispId(834)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object GroupBoxes([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 1113
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1113)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GroupObjects([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 841
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(841)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Labels([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 767
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [LCIDConversion(1)]
        [DispId(767)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Lines([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 832
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(832)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object ListBoxes([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 799
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [LCIDConversion(1)]
        [DispId(799)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object OLEObjects([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 826
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [LCIDConversion(1)]
        [DispId(826)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object OptionButtons([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 801
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(801)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Ovals([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 211
        // Return Type: void 
        // Arguments:
        // VARIANT Destination: VARIANT
        // VARIANT Link: VARIANT
        [LCIDConversion(2)]
        [DispId(211)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Paste([In, Optional, MarshalAs(UnmanagedType.Struct)] object Destination, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Link);

        /// DISPID: 1027
        // Return Type: void 
        // Arguments:
        // VARIANT Format: VARIANT
        // VARIANT Link: VARIANT
        // VARIANT DisplayAsIcon: VARIANT
        // VARIANT IconFileName: VARIANT
        // VARIANT IconIndex: VARIANT
        // VARIANT IconLabel: VARIANT
        [DispId(1027)]
        [LCIDConversion(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PasteSpecial([In, Optional, MarshalAs(UnmanagedType.Struct)] object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Link, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DisplayAsIcon, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IconFileName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IconIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IconLabel);

        /// DISPID: 771
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [DispId(771)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [LCIDConversion(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Pictures([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 690
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [DispId(690)]
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object PivotTables([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 684
        // Return Type: PivotTable 
        // Arguments:
        // VARIANT SourceType: VARIANT
        // VARIANT SourceData: VARIANT
        // VARIANT TableDestination: VARIANT
        // VARIANT TableName: VARIANT
        // VARIANT RowGrand: VARIANT
        // VARIANT ColumnGrand: VARIANT
        // VARIANT SaveData: VARIANT
        // VARIANT HasAutoFormat: VARIANT
        // VARIANT AutoPage: VARIANT
        // VARIANT Reserved: VARIANT
        // VARIANT BackgroundQuery: VARIANT
        // VARIANT OptimizeCache: VARIANT
        // VARIANT PageFieldOrder: VARIANT
        // VARIANT PageFieldWrapCount: VARIANT
        // VARIANT ReadData: VARIANT
        // VARIANT Connection: VARIANT
        [DispId(684)]
        [LCIDConversion(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PivotTable PivotTableWizard([In, Optional, MarshalAs(UnmanagedType.Struct)] object SourceType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SourceData, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TableDestination, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TableName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RowGrand, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnGrand, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveData, [In, Optional, MarshalAs(UnmanagedType.Struct)] object HasAutoFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AutoPage, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Reserved, [In, Optional, MarshalAs(UnmanagedType.Struct)] object BackgroundQuery, [In, Optional, MarshalAs(UnmanagedType.Struct)] object OptimizeCache, [In, Optional, MarshalAs(UnmanagedType.Struct)] object PageFieldOrder, [In, Optional, MarshalAs(UnmanagedType.Struct)] object PageFieldWrapCount, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadData, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Connection);

        /// DISPID: 774
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [DispId(774)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Rectangles([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 908
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [LCIDConversion(1)]
        [DispId(908)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Scenarios([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 830
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [LCIDConversion(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(830)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object ScrollBars([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 794
        // Return Type: void 
        [DispId(794)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [LCIDConversion(0)]
        public virtual extern void ShowAllData();

        /// DISPID: 409
        // Return Type: void 
        [DispId(409)]
        [LCIDConversion(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowDataForm();

        /// DISPID: 838
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(838)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Spinners([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 777
        // Return Type: IDispatch* 
        // Arguments:
        // VARIANT Index: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(777)]
        public virtual extern object TextBoxes([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);

        /// DISPID: 1436
        // Return Type: void 
        [DispId(1436)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ClearCircles();

        /// DISPID: 1437
        // Return Type: void 
        [DispId(1437)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CircleInvalid();

        /// DISPID: 1772
        // Return Type: void 
        // Arguments:
        // VARIANT From: VARIANT
        // VARIANT To: VARIANT
        // VARIANT Copies: VARIANT
        // VARIANT Preview: VARIANT
        // VARIANT ActivePrinter: VARIANT
        // VARIANT PrintToFile: VARIANT
        // VARIANT Collate: VARIANT
        // VARIANT PrToFileName: VARIANT
        [LCIDConversion(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1772)]
        public virtual extern void PrintOut([In, Optional, MarshalAs(UnmanagedType.Struct)] object From, [In, Optional, MarshalAs(UnmanagedType.Struct)] object To, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Copies, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Preview, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ActivePrinter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object PrintToFile, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Collate, [In, Optional, MarshalAs(UnmanagedType.Struct)] object PrToFileName);

        /// DISPID: 1817
        // Return Type: void 
        // Arguments:
        // VARIANT CustomDictionary: VARIANT
        // VARIANT IgnoreUppercase: VARIANT
        // VARIANT AlwaysSuggest: VARIANT
        // VARIANT SpellLang: VARIANT
        // VARIANT IgnoreFinalYaa: VARIANT
        // VARIANT SpellScript: VARIANT
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FNonBrowsable)]
        [DispId(1817)]
        [LCIDConversion(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void _CheckSpelling([In, Optional, MarshalAs(UnmanagedType.Struct)] object CustomDictionary, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreUppercase, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AlwaysSuggest, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SpellLang, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreFinalYaa, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SpellScript);

            // Properties

            /// DISPID: 412
        // Return Type: Range* 
        [DispId(412)]
        public virtual extern Range UsedRange
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
    }
    }
