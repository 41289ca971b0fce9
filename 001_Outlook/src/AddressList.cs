/*
 * Declares the COM interface for one address list. From .NET every property here has only a
 * getter, so a list cannot be renamed or re-indexed through this interface. Its AddressEntries
 * property leads down to the entries the list contains.
 */
namespace Outlook {

    using System;
    using System.Runtime.InteropServices;

    [ComImport()]
    [TypeLibType(((short)4160))]
    [Guid("00063049-0000-0000-C000-000000000046")]
    public interface AddressList {

        [DispId(((int)(61440)))]
        Outlook.Application Application {
            [DispId(((int)(61440)))]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(((int)(61450)))]
        Outlook.OlObjectClass Class {
            [DispId(((int)(61450)))]
            get;
        }

        [DispId(((int)(61451)))]
        Outlook.NameSpace Session {
            [DispId(((int)(61451)))]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(((int)(61441)))]
        object Parent {
            [DispId(((int)(61441)))]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// AddressEntries is the only way from a list down to its entries. The same collection type
        /// also comes back from AddressEntry.Members.
        /// </summary>
        [DispId(((int)(256)))]
        Outlook.AddressEntries AddressEntries {
            [DispId(((int)(256)))]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(((int)(61470)))]
        string ID {
            [DispId(((int)(61470)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Index is a plain int, so it needs no marshaling attribute, unlike the string and
        /// interface results around it.
        /// </summary>
        [DispId(((int)(91)))]
        int Index {
            [DispId(((int)(91)))]
            get;
        }

        [DispId(((int)(61463)))]
        bool IsReadOnly {
            [DispId(((int)(61463)))]
            get;
        }

        [DispId(((int)(12289)))]
        string Name {
            [DispId(((int)(12289)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
