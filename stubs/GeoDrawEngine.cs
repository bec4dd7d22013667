// Stand-in for the COM drawing engine, which cannot be had here (no COM under Mono on Linux).
// It is the engine's connection-point container and connection point, paints layers by calling
// the advised sinks, and does the runtime's part of creating the event provider that the
// ComEventInterface attribute names.
namespace Stubs
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using LorveDex.GeoPres;

	public sealed class GeoDrawEngine : UCOMIConnectionPointContainer
	{
		readonly ConnectionPoint m_ConnectionPoint = new ConnectionPoint();

		/// <summary>
		/// Creates, as the runtime does for a COM object, the event provider that
		/// IGeoDrawEvents_Event's ComEventInterface attribute names, with the object.
		/// </summary>
		public static IGeoDrawEvents_Event EventsOf(object comObject)
		{
			ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(
				typeof(IGeoDrawEvents_Event), typeof(ComEventInterfaceAttribute));
			return (IGeoDrawEvents_Event)Activator.CreateInstance(attribute.EventProvider, new object[] { comObject });
		}

		/// <summary>
		/// Paints the layers in the order given, calling every advised sink before and after each.
		/// </summary>
		public void Draw(long hDC, params long[] zPriorities)
		{
			foreach (long zPriority in zPriorities)
			{
				foreach (IGeoDrawEvents sink in m_ConnectionPoint.m_Sinks.Values)
					sink.BeforeZPriorityLayer(hDC, zPriority);
				foreach (IGeoDrawEvents sink in m_ConnectionPoint.m_Sinks.Values)
					sink.AfterZPriorityLayer(hDC, zPriority);
			}
		}

		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
		{
			if (riid != typeof(IGeoDrawEvents).GUID)
				throw new ArgumentException("No connection point for " + riid, "riid");
			ppCP = m_ConnectionPoint;
		}

		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException();
		}

		sealed class ConnectionPoint : UCOMIConnectionPoint
		{
			internal readonly SortedDictionary<int, IGeoDrawEvents> m_Sinks = new SortedDictionary<int, IGeoDrawEvents>();
			int m_LastCookie = 0;

			public void Advise(object pUnkSink, out int pdwCookie)
			{
				pdwCookie = ++m_LastCookie;
				m_Sinks.Add(pdwCookie, (IGeoDrawEvents)pUnkSink);
			}

			public void Unadvise(int dwCookie)
			{
				m_Sinks.Remove(dwCookie);
			}

			public void GetConnectionInterface(out Guid pIID)
			{
				throw new NotSupportedException();
			}

			public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
			{
				throw new NotSupportedException();
			}

			public void EnumConnections(out UCOMIEnumConnections ppEnum)
			{
				throw new NotSupportedException();
			}
		}
	}
}
