/*
 * Wraps the COM inspectors collection as a managed class. It can return an Inspector for an item
 * passed as IDispatch, and it can be walked with foreach.
 */
namespace Outlook
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), ComImport]
    [Guid("00063054-0000-0000-C000-000000000046")]
    [ComSourceInterfaces("Outlook.InspectorsEvents\0\0")]
    public class InspectorsClass : _Inspectors, Inspectors, InspectorsEvents_Event, IEnumerable
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x5f), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Outlook.Inspector Add([In, MarshalAs(UnmanagedType.IDispatch)] object Item);
        /// <summary>
        /// DispId -4 is the standard new-enumerator id. The custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator, which lets the IEnumerable implementation drive
        /// foreach.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern IEnumerator GetEnumerator();
    }
}
