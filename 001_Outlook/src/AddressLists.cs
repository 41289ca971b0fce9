/*
 * Declares the COM collection of address lists. It supports foreach through IEnumerable, and Count
 * together with the indexer gives direct access by key. Each item comes back typed as an
 * AddressList interface.
 */
namespace Outlook {

    using System;
    using System.Runtime.InteropServices;

    [ComImport()]
    [TypeLibType(((short)4160))]
    [Guid("00063048-0000-0000-C000-000000000046")]
    public interface AddressLists : System.Collections.IEnumerable {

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

        [DispId(((int)(80)))]
        int Count {
            [DispId(((int)(80)))]
            get;
        }

        /// <summary>
        /// The indexer uses DispId 0, the default member. Its key is marshaled as a VARIANT, so the
        /// C# signature accepts any object, and the COM server decides which kinds of key it takes.
        /// </summary>
        [DispId(((int)(0)))]
        Outlook.AddressList this[[In(), MarshalAs(UnmanagedType.Struct)] object Index] {
            [DispId(((int)(0)))]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
