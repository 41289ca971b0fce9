/*
 * Declares the managed view of a COM form-description object so that .NET code can read and change
 * a form's descriptive settings and publish the form. Every member is an extern accessor or method
 * that the runtime forwards to the underlying COM object, so no managed state is kept here. Most
 * properties are strings passed as BSTRs, or booleans, and have both a getter and a setter. A few
 * back-references and identifiers are read-only. PublishForm is the single method.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface ID. Because the interface is ComImport, casting a COM object to it
    /// runs QueryInterface for this ID, and the cast throws if the object does not support it.
    /// Member order fixes the order of the underlying slots, so members must not be reordered,
    /// inserted or removed.
    /// </summary>
    [Guid("00063046-0000-0000-C000-000000000046")]
    [TypeLibType((short) 0x1040)]
    [ComImport]
    public interface FormDescription
    {
        /// <summary>
        /// Application, Session and Parent are getter-only back-references, and Class is a
        /// getter-only OlObjectClass value. Parent is marshaled as a plain IDispatch object, so
        /// callers must cast it themselves. Application and Session come back as typed interfaces.
        /// </summary>
        [DispId(0xf000)]
        Outlook.Application Application { [DispId(0xf000), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0xf00a)]
        Outlook.OlObjectClass Class { [DispId(0xf00a), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0xf00b)]
        Outlook.NameSpace Session { [DispId(0xf00b), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0xf001)]
        object Parent { [DispId(0xf001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Each string property crosses as a BSTR in both directions, and the setter's parameter is
        /// marked In only.
        /// </summary>
        [DispId(0x3304)]
        string Category { [DispId(0x3304), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x3304), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3305)]
        string CategorySub { [DispId(0x3305), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x3305), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3004)]
        string Comment { [DispId(0x3004), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x3004), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3303)]
        string ContactName { [DispId(0x3303), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x3303), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3001)]
        string DisplayName { [DispId(0x3001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x3001), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Hidden declares its setter before its getter, unlike its neighbours. Accessor order
        /// becomes slot order, so swapping them would bind calls to the wrong entries.
        /// </summary>
        [DispId(0x3307)]
        bool Hidden { [param: In] [DispId(0x3307), MethodImpl(MethodImplOptions.InternalCall)] set; [DispId(0x3307), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0xffd)]
        string Icon { [DispId(0xffd), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0xffd), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x66)]
        bool Locked { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// MessageClass, like ScriptText further down, has only a getter, so assigning to it does
        /// not compile and it can only be read from the COM object.
        /// </summary>
        [DispId(0x1a)]
        string MessageClass { [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0xffc)]
        string MiniIcon { [DispId(0xffc), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0xffc), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0xf01d)]
        string Name { [DispId(0xf01d), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0xf01d), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x68)]
        string Number { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x65)]
        bool OneOff { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x67)]
        string Password { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x6d)]
        string ScriptText { [DispId(0x6d), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x6a)]
        string Template { [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x69)]
        bool UseWordMail { [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3301)]
        string Version { [DispId(0x3301), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x3301), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Registry is sent as a 32-bit integer and Folder as a VARIANT. Folder is Optional, so
        /// callers may omit it. Whatever object is supplied is wrapped in a VARIANT rather than
        /// typed as a folder interface.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void PublishForm([In, MarshalAs(UnmanagedType.I4)] Outlook.OlFormRegistry Registry, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Folder);
    }
}
