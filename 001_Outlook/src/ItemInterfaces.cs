/*
 * Declares managed views of COM interfaces so that .NET code can call methods on shortcut, item,
 * reminder, result and synchronization objects owned by a COM server. Each interface is marked
 * ComImport with a fixed GUID, so no managed code implements it. The runtime casts a
 * runtime-callable wrapper to the interface by asking the COM object for that GUID, then routes
 * each call using the DispId and MarshalAs hints on the method. Five item interfaces repeat the
 * same eight methods (Close, Copy, Delete, Display, Move, PrintOut, Save and SaveAs) plus
 * ShowCategoriesDialog, with the same DispIds in each. Methods that hand back objects return
 * either typed interfaces from this namespace or bare IDispatch values that callers must cast
 * themselves.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections;

namespace Outlook
{
	/// <summary>
	/// Shortcut collection that extends IEnumerable, so foreach can walk it, and adds insertion and
	/// removal. The GUID must match the interface ID the COM server answers to. Casting a wrapped
	/// COM object to this type issues a QueryInterface with that ID, and the cast throws
	/// InvalidCastException when the object does not supply it.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("00063074-0000-0000-C000-000000000046")]
	public interface _OutlookBarShortcuts:IEnumerable
	{
		#region _OutlookBarShortcuts Methods
		/// <summary>
		/// Add sends Target and Index as VARIANTs, so any COM-compatible value fits, and sends Name
		/// as a BSTR. The new shortcut comes back as a typed Outlook.OutlookBarShortcut interface
		/// pointer rather than IDispatch. Index is Optional: passing Type.Missing marshals as a
		/// VARIANT that COM reads as an omitted argument.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(95), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		  Outlook.OutlookBarShortcut  Add( [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Target, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name,   [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
		
		
		/// <summary>
		/// Remove takes its Index as a VARIANT, so the kind of key accepted is decided by the
		/// server, not by this declaration. It returns nothing, so a failing HRESULT reaches the
		/// caller only as an exception raised by the interop layer.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(84), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Remove( [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);

		#endregion
	}
}


namespace Outlook
{
	/// <summary>
	/// Methods of a posted item. After the eight methods it shares with the other item interfaces,
	/// it declares four members that appear in no other interface here: ClearConversationIndex,
	/// Forward, Post and Reply.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("00063024-0000-0000-C000-000000000046")]
	public interface _PostItem
	{
		#region _PostItem Methods

		/// <summary>
		/// SaveMode is an Outlook.OlInspectorClose enum passed as its underlying integer. C# lets
		/// any integer be cast to the enum, so the server receives whatever number is supplied.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61475), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Close([System.Runtime.InteropServices.InAttribute()] Outlook.OlInspectorClose SaveMode);
		
		
		/// <summary>
		/// Copy returns the duplicate as a raw IDispatch surfaced as object, not as a typed
		/// interface. Callers cast it to the item interface they expect or use late binding.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61490), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Copy();
		
		
		/// <summary>
		/// Delete takes no arguments. Like every void method here, it can report failure only
		/// through its HRESULT.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61514), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Delete();
		
		
		/// <summary>
		/// Modal is an optional VARIANT. A bool passed here is boxed into it, and Type.Missing
		/// sends it as omitted.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61606), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Display([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
		
		
		/// <summary>
		/// DestFldr must be a wrapper that supplies Outlook.MAPIFolder, because marshaling as
		/// Interface asks the object for that interface. The moved item comes back as an IDispatch
		/// object, just as Copy returns its duplicate.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61492), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Outlook.MAPIFolder DestFldr);
		
		
		/// <summary>
		/// PrintOut and Save take no arguments. Their DispIds, 61491 and 61512, are reused
		/// unchanged by every item interface below.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61491), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PrintOut();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61512), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Save();
		
		/// <summary>
		/// Path is converted to a BSTR for the call, and a null string marshals as a null BSTR
		/// pointer. Type is an optional VARIANT that can carry any COM-compatible value or
		/// Type.Missing.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61521), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveAs( [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path,  [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Type);
		
		/// <summary>
		/// ClearConversationIndex has no parameters or return value. Its DispId, 63522, occurs only
		/// here.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(63522), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ClearConversationIndex();
		
		
		/// <summary>
		/// Forward returns an Outlook.MailItem interface pointer rather than a post item, so the
		/// forwarded copy is typed as mail. Reply below does the same.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(63507), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Outlook.MailItem Forward();
		
		
		/// <summary>
		/// Post uses DispId 61557, the same number that _TaskItem gives Send. DispIds only have to
		/// be unique within one interface, so a search by that number finds both members.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61557), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Post();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(63504), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Outlook.MailItem Reply();
		
		/// <summary>
		/// ShowCategoriesDialog has DispId 64011 in all five item interfaces in this file.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(64011), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowCategoriesDialog();
		
		/// <summary>
		/// SetACLs returns a bool and takes no arguments. TypeLibFunc(64) only records type-library
		/// flags for the member and adds no parameters to the call.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(64163), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.TypeLibFuncAttribute(( (short)64))]
		bool SetACLs();	
		#endregion
	}
}


namespace Outlook
{
	/// <summary>
	/// Reminder object. DefaultMemberAttribute names Caption as the member that late-bound callers
	/// reach when they invoke by an empty name, as Type.InvokeMember does with an empty string.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("000630B0-0000-0000-C000-000000000046")]
	[System.Reflection.DefaultMemberAttribute("Caption")]
	
	public interface _Reminder
	{
		#region _Reminder Methods
		/// <summary>
		/// Dismiss takes no arguments and returns nothing, so its only observable outcome is an
		/// exception on failure.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(64154), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Dismiss();
		
		
		/// <summary>
		/// SnoozeTime is an optional VARIANT. A number is boxed into it as given, and Type.Missing
		/// marks it as omitted.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(64155), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Snooze([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object SnoozeTime);

		#endregion
	}
}


namespace Outlook
{
	/// <summary>
	/// Reminder collection. Unlike the other two IEnumerable interfaces in this file, it redeclares
	/// GetEnumerator with new so that the returned COM enumerator passes through an explicit custom
	/// marshaler.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("000630B1-0000-0000-C000-000000000046")]
	public interface _Reminders:IEnumerable
	{
		#region _Reminders Methods
		/// <summary>
		/// Remove uses DispId 82 here but 84 in _OutlookBarShortcuts. Each interface is dispatched
		/// on its own numbers, so the two values must not be swapped between them.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(82), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Remove([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);
		
		
        /// <summary>
        /// The return passes through EnumeratorToEnumVariantMarshaler, which wraps the COM
        /// enumerator from the server in a managed IEnumerator. Because new hides the inherited
        /// IEnumerable.GetEnumerator, foreach over a _Reminders reference binds to this
        /// declaration. The marshaler is named by its full assembly identity, so that assembly must
        /// be loadable at run time.
        /// </summary>
        [ System.Runtime.InteropServices.DispIdAttribute(-4), System.Runtime.InteropServices.TypeLibFuncAttribute(( (short)64)), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

		#endregion
	}
}

namespace Outlook
{
	/// <summary>
	/// Remote item interface. It declares only the eight shared item methods plus
	/// ShowCategoriesDialog, with the same DispIds and marshaling as _PostItem.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("00063023-0000-0000-C000-000000000046")]
	public interface _RemoteItem
	{
		#region _RemoteItem Methods
		/// <summary>
		/// In a ComImport interface, declaration order sets the vtable slot each method uses.
		/// Inserting or reordering members here changes which COM method an early-bound call
		/// reaches.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61475), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Close([System.Runtime.InteropServices.InAttribute()] Outlook.OlInspectorClose SaveMode);
		
		
		/// <summary>
		/// Copy hands back an IDispatch object. Testing it with as or is against the expected
		/// interface avoids the InvalidCastException that a direct cast throws when the object
		/// lacks that interface.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61490), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Copy();
		
		
		/// <summary>
		/// Delete has DispId 61514, the same value it has in each item interface here.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61514), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Delete();
		
		
		/// <summary>
		/// Display's Modal VARIANT is not typed as bool, so any value the server accepts can be
		/// passed through it.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61606), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Display([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
		
		
		/// <summary>
		/// DestFldr has InAttribute and MarshalAs in separate attribute sections. Attribute
		/// sections combine, so it marshals exactly as in _PostItem.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61492), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Outlook.MAPIFolder DestFldr);
		
		
		/// <summary>
		/// PrintOut sends no arguments and returns nothing.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61491), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PrintOut();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61512), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Save();
		
		/// <summary>
		/// SaveAs marshals Path as a BSTR and Type as an optional VARIANT, matching the other item
		/// interfaces.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61521), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveAs( [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path,  [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Type);
		
		/// <summary>
		/// ShowCategoriesDialog is the last member, so adding members after it leaves the slots of
		/// the earlier methods unchanged.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(64011), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowCategoriesDialog();
		#endregion
	}
}

namespace Outlook
{
	/// <summary>
	/// Report item interface. It declares the same nine methods, DispIds and order as _RemoteItem.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("00063026-0000-0000-C000-000000000046")]
	public interface _ReportItem
	{
		#region _ReportItem Methods
		/// <summary>
		/// Close takes SaveMode by value as an enum integer, with InAttribute marking it
		/// input-only.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61475), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Close([System.Runtime.InteropServices.InAttribute()] Outlook.OlInspectorClose SaveMode);
		
		/// <summary>
		/// Copy's result is marshaled as IDispatch, so only late binding or a cast gives access to
		/// its members.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61490), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Copy();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61514), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Delete();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61606), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Display([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
		
		
		/// <summary>
		/// Move takes the destination folder as an interface pointer and returns the moved item as
		/// an IDispatch object.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61492), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Move( [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Outlook.MAPIFolder DestFldr);
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61491), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PrintOut();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61512), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Save();
		
		/// <summary>
		/// SaveAs has no return value, so a path the server rejects surfaces only as an exception.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61521), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveAs( [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path,  [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Type);
		
		[ System.Runtime.InteropServices.DispIdAttribute(64011), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowCategoriesDialog();
		#endregion
	}
}

namespace Outlook
{
	/// <summary>
	/// Result collection with cursor-style access. Its four Get methods take no index, so any
	/// position they move through is held inside the COM object and shared by every caller of the
	/// same reference.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("0006300C-0000-0000-C000-000000000046")]
	public interface _Results:IEnumerable
	{
		
		#region _Results Methods
		/// <summary>
		/// GetFirst returns an IDispatch object, and the caller casts each result to the item
		/// interface it expects.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(86), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object GetFirst();
		
		
		/// <summary>
		/// GetLast uses DispId 88 and returns an IDispatch object, like the other three Get
		/// methods.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(88), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object GetLast();
		
		
		/// <summary>
		/// GetNext has DispId 87 and GetPrevious has 89, while GetFirst has 86 and GetLast 88. The
		/// numbers do not follow declaration order, and each must stay exactly as declared for
		/// dispatch to reach the right member.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(87), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object GetNext();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(89), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object GetPrevious();
		
		
		/// <summary>
		/// ResetColumns takes no arguments. Its DispId, 93, is one above SetColumns' 92 even though
		/// it is declared first.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(93), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ResetColumns();
		
		
		/// <summary>
		/// SetColumns receives all column names as a single BSTR, so a list of names must be joined
		/// into one string before the call.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(92), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetColumns([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Columns);
		
		/// <summary>
		/// Property is one BSTR, and Descending is an optional VARIANT. A bool boxed into it is
		/// sent as a VARIANT, and Type.Missing marks it as omitted.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(97), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Sort([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Property,  [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Descending);
		#endregion

	}
}

namespace Outlook
{
	/// <summary>
	/// Sync object interface with just two members. Neither takes arguments or returns a value, so
	/// the only result a caller gets back from either is an exception when the call fails.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("00063083-0000-0000-C000-000000000046")]
	public interface _SyncObject
	{
		#region _SyncObject Methods
		/// <summary>
		/// Start and Stop use consecutive DispIds, 8449 and 8450.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(8449), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Start();
		
		[ System.Runtime.InteropServices.DispIdAttribute(8450), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Stop();
		#endregion
	}
}

namespace Outlook
{
	/// <summary>
	/// Task item interface, the largest here. Beside the eight shared item methods it declares
	/// assignment, response, recurrence, completion, status and sending calls. Some of these return
	/// Outlook.TaskItem or Outlook.RecurrencePattern interfaces, and StatusReport returns a bare
	/// IDispatch object.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("00063035-0000-0000-C000-000000000046")]
	public interface _TaskItem
	{
		#region _TaskItem Methods
		/// <summary>
		/// Close marshals SaveMode as in the other item interfaces.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61475), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Close([System.Runtime.InteropServices.InAttribute()] Outlook.OlInspectorClose SaveMode);
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61490), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Copy();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61514), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Delete();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61606), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Display([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
		
		
		/// <summary>
		/// Move returns an IDispatch object even here, while Assign and Respond below return typed
		/// TaskItem pointers.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61492), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Outlook.MAPIFolder DestFldr);
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61491), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PrintOut();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61512), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Save();
		
		/// <summary>
		/// SaveAs's Type argument is optional, as in the other item interfaces.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61521), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveAs( [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path,  [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Type);
		
		
		/// <summary>
		/// Assign takes no arguments and returns an Outlook.TaskItem interface pointer, marshaled
		/// as Interface rather than IDispatch, so no cast is needed.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(63008), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Outlook.TaskItem Assign();
		
		/// <summary>
		/// CancelResponseState has DispId 63010, between Respond's 63009 and SkipRecurrence's
		/// 63012.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(63010), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void CancelResponseState();
		
		
		/// <summary>
		/// ClearRecurrencePattern (61605) and GetRecurrencePattern (61604) have adjacent DispIds.
		/// The getter returns a typed Outlook.RecurrencePattern interface.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61605), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ClearRecurrencePattern();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61604), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Outlook.RecurrencePattern GetRecurrencePattern();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(62989), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MarkComplete();
		
		
		/// <summary>
		/// None of Respond's three parameters is Optional, so every call must supply all three.
		/// Response is an Outlook.OlTaskResponse passed as its integer value. fNoUI and
		/// fAdditionalTextDialog are VARIANTs, so for example passing true and false sends two
		/// boxed booleans.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(63009), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Outlook.TaskItem Respond( [System.Runtime.InteropServices.InAttribute()] Outlook.OlTaskResponse Response,   [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object fNoUI,  [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object fAdditionalTextDialog);
		
		
		/// <summary>
		/// Send shares DispId 61557 with Post in _PostItem.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61557), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Send();
		
		/// <summary>
		/// SkipRecurrence returns a bool. For COM interop a bool defaults to VARIANT_BOOL, so the
		/// server's -1 and 0 arrive as true and false.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(63012), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		bool SkipRecurrence();
		
		
		/// <summary>
		/// StatusReport returns an untyped IDispatch object that the caller must cast or late-bind.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(62994), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object StatusReport();
		
		[ System.Runtime.InteropServices.DispIdAttribute(64011), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowCategoriesDialog();
		#endregion
	}
}

namespace Outlook
{
	/// <summary>
	/// Interface for an accepted task request. It declares the eight shared item methods plus
	/// GetAssociatedTask and ShowCategoriesDialog.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibTypeAttribute(( (short)4160))]
	[System.Runtime.InteropServices.GuidAttribute("00063038-0000-0000-C000-000000000046")]
	public interface _TaskRequestAcceptItem
	{
		#region _TaskRequestAcceptItem Methods
		[ System.Runtime.InteropServices.DispIdAttribute(61475), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Close([System.Runtime.InteropServices.InAttribute()] Outlook.OlInspectorClose SaveMode);
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61490), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Copy();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61514), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Delete();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61606), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Display([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61492), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]  
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Move( [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Outlook.MAPIFolder DestFldr);
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61491), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void PrintOut();
		
		
		[ System.Runtime.InteropServices.DispIdAttribute(61512), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Save();
		
		/// <summary>
		/// Path and Type are marshaled here exactly as in the other SaveAs declarations.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61521), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SaveAs( [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path,  [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Type);
		
		
		/// <summary>
		/// GetAssociatedTask takes AddToTaskList as a bool by value and returns a typed
		/// Outlook.TaskItem pointer. Its DispId, 61460, appears nowhere else in this file.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(61460), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[ return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		Outlook.TaskItem GetAssociatedTask( [System.Runtime.InteropServices.InAttribute()] bool AddToTaskList);
	
		/// <summary>
		/// ShowCategoriesDialog closes the interface with DispId 64011, matching the other item
		/// interfaces.
		/// </summary>
		[ System.Runtime.InteropServices.DispIdAttribute(64011), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowCategoriesDialog();
		#endregion
	}
}
