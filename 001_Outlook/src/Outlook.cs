/*
 * Declares COM interop interfaces through which managed code calls the Outlook object model: an
 * item collection, journal, mail, meeting and note items, the session namespace, and a collection
 * of bar groups. No method has a managed body. MethodImpl with InternalCall and
 * MethodCodeType.Runtime hands each call to the runtime, which forwards it to the COM object
 * behind the reference; the Guid on each interface picks which COM interface that is. Parameters
 * marked Struct travel as VARIANTs and strings as BSTRs, and returns marked IDispatch arrive as
 * plain object that the caller must cast. The item interfaces reuse the same DispId for members of
 * the same name, so Close is 61475 and Reply is 63504 wherever they appear.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Outlook
{
	/// <summary>
	/// An item collection with IEnumerable as its base type, so C# foreach accepts it. ComImport
	/// interfaces are called through vtable slots in declaration order, so reordering, adding or
	/// removing members here or in any interface below changes which COM method each call reaches.
	/// </summary>
	[ComImport, Guid("00063041-0000-0000-C000-000000000046"), TypeLibType((short)0x1040)]
	public interface _Items : IEnumerable
	{
		/// <summary>
		/// Type is an optional VARIANT; callers may omit it or pass Type.Missing. The new item
		/// comes back as untyped IDispatch, so the caller casts it to the item interface it
		/// expects.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(95)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
		/// <summary>
		/// Filter crosses as a BSTR. The result is untyped IDispatch, like GetFirst and the other
		/// walking methods below.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(98)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Find([In, MarshalAs(UnmanagedType.BStr)] string Filter);
		/// <summary>
		/// FindNext takes no filter, so it can only continue a search begun by an earlier Find on
		/// the same collection object, whose search state lives on the COM side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(99)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object FindNext();
		/// <summary>
		/// GetFirst, GetLast, GetNext and GetPrevious take no position, so the current position is
		/// held inside the COM collection. Start a walk with GetFirst or GetLast before stepping.
		/// Two walks over one Items reference share that position and disturb each other.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(86)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetFirst();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(88)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetLast();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(87)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetNext();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(89)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetPrevious();
		/// <summary>
		/// Index is a plain int here, unlike _OutlookBarGroups.Remove, which takes a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(84)]
		void Remove([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(93)]
		void ResetColumns();
		/// <summary>
		/// Unlike Find, the result is marshaled as an interface and typed as Items rather than
		/// returned as IDispatch.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(100)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Items Restrict([In, MarshalAs(UnmanagedType.BStr)] string Filter);
		/// <summary>
		/// All column names arrive in one BSTR, and the COM object decides how to split it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(92)]
		void SetColumns([In, MarshalAs(UnmanagedType.BStr)] string Columns);
		/// <summary>
		/// Property is required. Descending is an optional VARIANT; when it is omitted, no
		/// direction is sent and the COM object chooses.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(97)]
		void Sort([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Descending);
	}

	/// <summary>
	/// A journal item. Its first eight members, Close through SaveAs, match _MailItem, _MeetingItem
	/// and _NoteItem in name, parameters and DispId.
	/// </summary>
	[ComImport, Guid("00063022-0000-0000-C000-000000000046"), TypeLibType((short)0x1040)]
	public interface _JournalItem
	{
		/// <summary>
		/// SaveMode is not optional, so every caller must pass an OlInspectorClose value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61475)]
		void Close([In] OlInspectorClose SaveMode);
		/// <summary>
		/// The copy comes back as untyped IDispatch and must be cast to be used as an item.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61490)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61514)]
		void Delete();
		/// <summary>
		/// Modal is an optional VARIANT; pass Type.Missing to leave it out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61606)]
		void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
		/// <summary>
		/// DestFldr must be a MAPIFolder interface reference. The moved item is returned as
		/// IDispatch, so the caller should use that returned object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61492)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61491)]
		void PrintOut();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61512)]
		void Save();
		/// <summary>
		/// Path is a required BSTR. Type is an optional VARIANT that may be omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61521)]
		void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
		/// <summary>
		/// Forward, Reply and ReplyAll return a typed MailItem rather than IDispatch, and they
		/// share DispIds 63507, 63504 and 63505 with the mail and meeting interfaces.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63507)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Forward();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63504)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Reply();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63505)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem ReplyAll();
		/// <summary>
		/// StartTimer and StopTimer take no arguments, so any timing between the two calls is kept
		/// by the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63269)]
		void StartTimer();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63270)]
		void StopTimer();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64011)]
		void ShowCategoriesDialog();
	}

	/// <summary>
	/// A mail item. It adds ClearConversationIndex and Send to the eight shared members, and it has
	/// the reply and category methods that _JournalItem also has.
	/// </summary>
	[ComImport, Guid("00063034-0000-0000-C000-000000000046"), TypeLibType((short)0x1040)]
	public interface _MailItem
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61475)]
		void Close([In] OlInspectorClose SaveMode);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61490)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61514)]
		void Delete();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61606)]
		void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61492)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61491)]
		void PrintOut();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61512)]
		void Save();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61521)]
		void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63522)]
		void ClearConversationIndex();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63507)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Forward();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63504)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Reply();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63505)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem ReplyAll();
		/// <summary>
		/// Send uses DispId 61557, the same as _MeetingItem.Send.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61557)]
		void Send();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64011)]
		void ShowCategoriesDialog();
	}

	/// <summary>
	/// A meeting item. Forward here returns a MeetingItem, while Reply and ReplyAll still return
	/// MailItem under the same DispIds used elsewhere.
	/// </summary>
	[ComImport, Guid("00063062-0000-0000-C000-000000000046"), TypeLibType((short)0x1040)]
	public interface _MeetingItem
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61475)]
		void Close([In] OlInspectorClose SaveMode);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61490)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61514)]
		void Delete();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61606)]
		void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61492)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61491)]
		void PrintOut();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61512)]
		void Save();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61521)]
		void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63507)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MeetingItem Forward();
		/// <summary>
		/// AddToCalendar is the only bool parameter in these interfaces. With no MarshalAs
		/// attribute, it uses the runtime's default conversion for COM interface methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63328)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63504)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Reply();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(63505)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem ReplyAll();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61557)]
		void Send();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64011)]
		void ShowCategoriesDialog();
	}

	/// <summary>
	/// The session object that leads to folders, recipients and items by ID, plus logon, logoff and
	/// store management.
	/// </summary>
	[ComImport, Guid("00063002-0000-0000-C000-000000000046"), TypeLibType((short)0x1040)]
	public interface _NameSpace
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8458)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Recipient CreateRecipient([In, MarshalAs(UnmanagedType.BStr)] string RecipientName);
		/// <summary>
		/// FolderType is a required OlDefaultFolders value. The folder comes back typed as
		/// MAPIFolder, and that type is also what Move and RemoveStore accept.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8459)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder GetDefaultFolder([In] OlDefaultFolders FolderType);
		/// <summary>
		/// EntryIDFolder is required. EntryIDStore is an optional VARIANT that may be omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8456)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder GetFolderFromID([In, MarshalAs(UnmanagedType.BStr)] string EntryIDFolder, [In, Optional, MarshalAs(UnmanagedType.Struct)] object EntryIDStore);
		/// <summary>
		/// The result is untyped IDispatch because the signature does not fix which kind of item an
		/// ID names, so the caller must test or cast it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8457)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetItemFromID([In, MarshalAs(UnmanagedType.BStr)] string EntryIDItem, [In, Optional, MarshalAs(UnmanagedType.Struct)] object EntryIDStore);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8455)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Recipient GetRecipientFromID([In, MarshalAs(UnmanagedType.BStr)] string EntryID);
		/// <summary>
		/// Takes a Recipient, such as one returned by CreateRecipient or GetRecipientFromID above,
		/// together with the folder type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8460)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder GetSharedDefaultFolder([In, MarshalAs(UnmanagedType.Interface)] Recipient Recipient, [In] OlDefaultFolders FolderType);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8454)]
		void Logoff();
		/// <summary>
		/// All four parameters are optional VARIANTs, so any of them can be passed as Type.Missing.
		/// Even Profile and Password go as VARIANTs, not BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8453)]
		void Logon([In, Optional, MarshalAs(UnmanagedType.Struct)] object Profile, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ShowDialog, [In, Optional, MarshalAs(UnmanagedType.Struct)] object NewSession);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8462)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder PickFolder();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short)0x40), DispId(8471)]
		void RefreshRemoteHeaders();
		/// <summary>
		/// Store is a required VARIANT, so any value the COM side accepts can be passed.
		/// RemoveStore, by contrast, takes the store as a MAPIFolder.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8473)]
		void AddStore([In, MarshalAs(UnmanagedType.Struct)] object Store);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8474)]
		void RemoveStore([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder Folder);
		/// <summary>
		/// ContactItem is an optional VARIANT and may be left out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64013)]
		void Dial([In, Optional, MarshalAs(UnmanagedType.Struct)] object ContactItem);
		/// <summary>
		/// Like AddStore, but it adds a required OlStoreType passed by value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64197)]
		void AddStoreEx([In, MarshalAs(UnmanagedType.Struct)] object Store, [In] OlStoreType Type);
	}

	/// <summary>
	/// A note item that has only the eight shared members, with no reply, send or category methods.
	/// </summary>
	[ComImport, Guid("00063025-0000-0000-C000-000000000046"), TypeLibType((short)0x1040)]
	public interface _NoteItem
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61475)]
		void Close([In] OlInspectorClose SaveMode);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61490)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61514)]
		void Delete();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61606)]
		void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61492)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61491)]
		void PrintOut();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61512)]
		void Save();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(61521)]
		void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
	}

	/// <summary>
	/// A collection of bar groups. Like _Items, it has IEnumerable as its base and places Add at
	/// DispId 95 and Remove at DispId 84.
	/// </summary>
	[ComImport, Guid("00063072-0000-0000-C000-000000000046"), TypeLibType((short)0x1040)]
	public interface _OutlookBarGroups : IEnumerable
	{
		/// <summary>
		/// Name is a required BSTR and Index an optional VARIANT. Unlike _Items.Add, the new group
		/// comes back typed as OutlookBarGroup.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(95)]
		[return: MarshalAs(UnmanagedType.Interface)]
		OutlookBarGroup Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Index);
		/// <summary>
		/// Index is a required VARIANT, not an int, so the compiler does not restrict what kind of
		/// value is passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(84)]
		void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
	}
}
