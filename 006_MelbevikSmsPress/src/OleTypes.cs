/*
 * Gives native OLE records sequential layouts that match their C definitions field by field, and
 * imports IOleContainer by its IID as an IUnknown-based COM interface, so the interop marshaller
 * can pass them to and from native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Melbevik.SmsPress
{
	// The standard OLE declarations that the interfaces in Browser.cs use.

	[StructLayout(LayoutKind.Sequential)]
	internal struct tagMSG
	{
		public IntPtr hwnd;
		public uint message;
		public IntPtr wParam;
		public IntPtr lParam;
		public uint time;
		/// <summary>
		/// The native point member is split into two ints, and sequential layout keeps the same
		/// offsets.
		/// </summary>
		public int pt_x;
		public int pt_y;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct OLECMD
	{
		public uint cmdID;
		public uint cmdf;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct OLECMDTEXT
	{
		public uint cmdtextf;
		public uint cwActual;
		public uint cwBuf;
		/// <summary>
		/// Only the first character of the text buffer is declared; cwBuf gives the buffer's length
		/// in characters.
		/// </summary>
		public char rgwz;
	}

	[ComImport]
	[Guid("0000011B-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IOleContainer
	{
		/// <summary>
		/// Members are in vtable order after IUnknown's, so reordering them would call the wrong
		/// native method.
		/// </summary>
		void ParseDisplayName([In, MarshalAs(UnmanagedType.Interface)] Object pbc,
			[In, MarshalAs(UnmanagedType.BStr)] String pszDisplayName,
			[Out, MarshalAs(UnmanagedType.LPArray)] int[] pchEaten,
			[Out, MarshalAs(UnmanagedType.LPArray)] Object[] ppmkOut);

		void EnumObjects([In, MarshalAs(UnmanagedType.U4)] int grfFlags,
			[Out, MarshalAs(UnmanagedType.LPArray)] Object[] ppenum);

		void LockContainer([In, MarshalAs(UnmanagedType.I4)] int fLock);
	}
}
