/*
 * Declares the managed view of a COM address-book entry, so .NET code calls into an existing COM
 * object instead of implementing one. Each property accessor and method carries its member's
 * DispId, which is how the COM side identifies the call. Strings cross as BSTRs and object-typed
 * results as interface pointers. An entry leads to other entries through Manager and Members, and
 * back up through Parent, Session and Application.
 */
namespace Outlook {

    using System;
    using System.Runtime.InteropServices;

    [ComImport()]
    [TypeLibType(((short)4160))]
    [Guid("0006304B-0000-0000-C000-000000000046")]
    public interface AddressEntry {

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
        /// Address, Name and Type are the only string properties here with setters, and each setter
        /// passes its value in one direction only, as a BSTR.
        /// </summary>
        [DispId(((int)(12291)))]
        string Address {
            [DispId(((int)(12291)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(((int)(12291)))]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(((int)(14592)))]
        Outlook.OlDisplayType DisplayType {
            [DispId(((int)(14592)))]
            get;
        }

        [DispId(((int)(61470)))]
        string ID {
            [DispId(((int)(61470)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Manager returns another AddressEntry, so a chain of managers is walked one COM property
        /// call at a time.
        /// </summary>
        [DispId(((int)(771)))]
        Outlook.AddressEntry Manager {
            [DispId(((int)(771)))]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// MAPIOBJECT crosses as a bare IUnknown pointer in both directions, unlike Parent, which
        /// is marshaled as IDispatch.
        /// </summary>
        [DispId(((int)(61696)))]
        object MAPIOBJECT {
            [DispId(((int)(61696)))]
            [TypeLibFunc(((short)64))]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
            [DispId(((int)(61696)))]
            [TypeLibFunc(((short)64))]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IUnknown)]
            set;
        }

        /// <summary>
        /// Members returns the same AddressEntries collection type that AddressList.AddressEntries
        /// returns.
        /// </summary>
        [DispId(((int)(772)))]
        Outlook.AddressEntries Members {
            [DispId(((int)(772)))]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(((int)(12289)))]
        string Name {
            [DispId(((int)(12289)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(((int)(12289)))]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(((int)(12290)))]
        string Type {
            [DispId(((int)(12290)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(((int)(12290)))]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(((int)(770)))]
        void Delete();

        /// <summary>
        /// The window handle is an optional VARIANT, and the Optional marker lets callers leave it
        /// out.
        /// </summary>
        [DispId(((int)(769)))]
        void Details([In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object HWnd);

        /// <summary>
        /// GetFreeBusy takes a start time and an int step and returns its whole result as a single
        /// BSTR. CompleteFormat is an optional VARIANT.
        /// </summary>
        [DispId(((int)(774)))]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFreeBusy([In()] DateTime Start, [In()] int MinPerChar, [In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object CompleteFormat);

        /// <summary>
        /// Both Update arguments are separate optional VARIANTs, so either one can be omitted
        /// without the other.
        /// </summary>
        [DispId(((int)(768)))]
        void Update([In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object MakePermanent, [In(), MarshalAs(UnmanagedType.Struct)] [Optional()] object Refresh);

        [DispId(((int)(775)))]
        [TypeLibFunc(((short)64))]
        void UpdateFreeBusy();
    }
}
