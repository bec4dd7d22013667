/*
 * Connects .NET handlers to a COM connection point that reports drawing before and after each
 * z-priority layer. The first handler added through the event provider looks up the connection
 * point on the wrapped container, then creates one sink helper and advises it, keeping the
 * returned cookie. The COM source calls the sink's methods, which pass the device-context handle
 * and priority on to the combined delegates. Dispose unadvises with that cookie and releases the
 * connection point. Each step locks on the provider instance.
 */
namespace LorveDex.GeoPres
{
	using System;
	using System.Runtime.InteropServices;
	using System.Threading;

	[ComVisible(false)]
	public delegate int IGeoDrawEvents_BeforeZPriorityLayerEventHandler([In] System.Int64 hDC, [In] System.Int64 lZPriority);

	public delegate int IGeoDrawEvents_AfterZPriorityLayerEventHandler([In] System.Int64 hDC, [In] System.Int64 lZPriority);

	[
		TypeLibType(TypeLibTypeFlags.FHidden),
		ComVisible(false),
		ComEventInterface(typeof(IGeoDrawEvents), typeof(IGeoDrawEvents_EventProvider))
	]
	public interface IGeoDrawEvents_Event
	{
		event IGeoDrawEvents_BeforeZPriorityLayerEventHandler BeforeZPriorityLayer;
		event IGeoDrawEvents_AfterZPriorityLayerEventHandler AfterZPriorityLayer;
	}

	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IGeoDrawEvents_SinkHelper : IGeoDrawEvents
	{
		/// <summary>
		/// Cookie filled in by Advise; Finalize passes it to Unadvise, so it must stay unchanged
		/// while advised.
		/// </summary>
		public int  m_cookie = 0;
		public IGeoDrawEvents_BeforeZPriorityLayerEventHandler m_BeforeZPriorityLayerDelegate = null;
		public IGeoDrawEvents_AfterZPriorityLayerEventHandler m_AfterZPriorityLayerDelegate = null;

		#region IGeoDrawEvents Members
	
		/// <summary>
		/// With several handlers combined, the value returned to the caller is the last handler's
		/// result; with none it is 0.
		/// </summary>
		public int BeforeZPriorityLayer([In] System.Int64 hDC, [In] System.Int64 lZPriority)
		{
			if (this.m_BeforeZPriorityLayerDelegate != null)
			{
				return this.m_BeforeZPriorityLayerDelegate(hDC, lZPriority);
			}
			return 0;
		}

		public int AfterZPriorityLayer([In] System.Int64 hDC, [In] System.Int64 lZPriority)
		{
			if (this.m_AfterZPriorityLayerDelegate != null)
			{
				return this.m_AfterZPriorityLayerDelegate(hDC, lZPriority);
			}
			return 0;
		}

		#endregion
	}

	sealed class IGeoDrawEvents_EventProvider : IGeoDrawEvents_Event, IDisposable
	{

		UCOMIConnectionPoint m_ConnectionPoint = null;
		UCOMIConnectionPointContainer m_ConnectionPointContainer = null;
		IGeoDrawEvents_SinkHelper m_SinkHelper = null;

		public IGeoDrawEvents_EventProvider(Object o)
		{
			// The cast throws InvalidCastException if the object is not a connection point
			// container.
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)o;
		}

		public void Dispose()
		{
			// Does the cleanup now and then stops the runtime from running finalization again.
			this.Finalize();
			System.GC.SuppressFinalize(this);
		}

		public void Finalize()
		{
			Monitor.Enter(this);
			try
			{
				// If no handler was ever added, nothing was advised and there is nothing to undo.
				if(m_ConnectionPoint == null) return;
				if(this.m_SinkHelper != null)
				{
					m_ConnectionPoint.Unadvise(this.m_SinkHelper.m_cookie);
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		private void Init()
		{
			Guid iid = new Guid("3FC20127-B784-11D1-8E21-00A024133A16");
			// Has to run before CreateSinkAndAdvise, since Advise is called on the connection
			// point found here.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out this.m_ConnectionPoint);
		}

		private void CreateSinkAndAdvise()
		{
			this.m_SinkHelper = new IGeoDrawEvents_SinkHelper();
			this.m_ConnectionPoint.Advise(this.m_SinkHelper, out this.m_SinkHelper.m_cookie);
		}

		public event IGeoDrawEvents_BeforeZPriorityLayerEventHandler BeforeZPriorityLayer
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					// Both events share one sink, so only the first add of either event advises,
					// and later adds just combine delegates.
					if(m_ConnectionPoint == null)
						this.Init();
					if(m_SinkHelper == null)
						this.CreateSinkAndAdvise();
					this.m_SinkHelper.m_BeforeZPriorityLayerDelegate += value;
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					// Removing before any add does nothing.
					if(m_SinkHelper != null)
					{
						this.m_SinkHelper.m_BeforeZPriorityLayerDelegate -= value;
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		public event IGeoDrawEvents_AfterZPriorityLayerEventHandler AfterZPriorityLayer
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if(m_ConnectionPoint == null)
						this.Init();
					if(m_SinkHelper == null)
						this.CreateSinkAndAdvise();
					// Adding the same handler twice makes it run twice per callback.
					this.m_SinkHelper.m_AfterZPriorityLayerDelegate += value;
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if(m_SinkHelper != null)
					{
						this.m_SinkHelper.m_AfterZPriorityLayerDelegate -= value;
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
	}	

}
