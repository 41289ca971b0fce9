/*
 * Stand-in for Outlook itself, the host program whose application object the event plumbing in 001_Outlook
 * hooks over COM and that cannot run here. StandInApplication is a connection-point container with the one
 * connection point of the ApplicationEvents_10 source interface: it keeps the sinks advised to it and calls
 * them when RaiseNewMail or RaiseItemSend is called, as Outlook does when mail arrives or an item is sent.
 * FindConnectionPoint hands the point out as a COM object (the runtime's wrapper over this object), as Outlook
 * does, because the event provider releases it with Marshal.ReleaseComObject.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Outlook
{
	public class StandInApplication : UCOMIConnectionPointContainer, UCOMIConnectionPoint
	{
		private Dictionary<int, ApplicationEvents_10> sinks = new Dictionary<int, ApplicationEvents_10>();
		private int lastCookie;

		public void RaiseNewMail()
		{
			foreach (ApplicationEvents_10 sink in Sinks())
			{
				sink.NewMail();
			}
		}

		// Returns whether a handler cancelled the sending.
		public bool RaiseItemSend(object item)
		{
			bool cancel = false;
			foreach (ApplicationEvents_10 sink in Sinks())
			{
				sink.ItemSend(item, ref cancel);
			}
			return cancel;
		}

		private List<ApplicationEvents_10> Sinks()
		{
			return new List<ApplicationEvents_10>(sinks.Values);
		}

		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
		{
			if (riid != typeof(ApplicationEvents_10).GUID)
			{
				throw new COMException("No connection point for " + riid, unchecked((int)0x80040200));
			}
			IntPtr unknown = Marshal.GetIUnknownForObject(this);
			try
			{
				ppCP = (UCOMIConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, typeof(ApplicationClass));
			}
			finally
			{
				Marshal.Release(unknown);
			}
		}

		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = typeof(ApplicationEvents_10).GUID;
		}

		public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
		{
			ppCPC = this;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++lastCookie;
			sinks.Add(pdwCookie, (ApplicationEvents_10)pUnkSink);
		}

		public void Unadvise(int dwCookie)
		{
			sinks.Remove(dwCookie);
		}

		public void EnumConnections(out UCOMIEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}
	}
}
