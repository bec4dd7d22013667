namespace LorveDex.GeoPres.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using Stubs;
	using Xunit;

	public class GeoDrawEventsTests
	{
		/// <summary>
		/// xUnit creates a new instance of the class for each test, so this list starts empty every
		/// time.
		/// </summary>
		readonly List<string> m_Calls = new List<string>();

		IGeoDrawEvents_BeforeZPriorityLayerEventHandler Before(string name)
		{
			return (hDC, lZPriority) => { m_Calls.Add(name + " " + hDC + " " + lZPriority); return 0; };
		}

		IGeoDrawEvents_AfterZPriorityLayerEventHandler After(string name)
		{
			return (hDC, lZPriority) => { m_Calls.Add(name + " " + hDC + " " + lZPriority); return 0; };
		}

		[Fact]
		public void HandlerResultGoesBackToTheEngine()
		{
			IGeoDrawEvents_SinkHelper sinkHelper = new IGeoDrawEvents_SinkHelper();
			IGeoDrawEvents sink = sinkHelper;
			// With no delegate set, the sink helper answers 0.
			Assert.Equal(0, sink.BeforeZPriorityLayer(1, 2));
			Assert.Equal(0, sink.AfterZPriorityLayer(1, 2));

			// Worked example: for 3 and 4 the sink returns 3 + 4 = 7 and 3 * 4 = 12, which shows
			// the handler's own result is what the engine receives.
			sinkHelper.m_BeforeZPriorityLayerDelegate = (hDC, lZPriority) => (int)(hDC + lZPriority);
			sinkHelper.m_AfterZPriorityLayerDelegate = (hDC, lZPriority) => (int)(hDC * lZPriority);
			Assert.Equal(7, sink.BeforeZPriorityLayer(3, 4));
			Assert.Equal(12, sink.AfterZPriorityLayer(3, 4));
		}

		[Fact]
		public void AddedHandlersGetEveryLayerBeforeThenAfter()
		{
			GeoDrawEngine engine = new GeoDrawEngine();
			IGeoDrawEvents_Event events = GeoDrawEngine.EventsOf(engine);
			events.BeforeZPriorityLayer += Before("B1");
			events.AfterZPriorityLayer += After("A");
			events.BeforeZPriorityLayer += Before("B2");

			engine.Draw(42, 5, 1, 9);

			// Layers come in the order passed (5, 1, 9), not sorted. Within a layer the before
			// handlers run in the order they were added, and only then the after handler, even
			// though A was added before B2.
			Assert.Equal(new[] {
				"B1 42 5", "B2 42 5", "A 42 5",
				"B1 42 1", "B2 42 1", "A 42 1",
				"B1 42 9", "B2 42 9", "A 42 9" }, m_Calls);
		}

		[Fact]
		public void RemovedHandlerIsCalledNoMore()
		{
			GeoDrawEngine engine = new GeoDrawEngine();
			IGeoDrawEvents_Event events = GeoDrawEngine.EventsOf(engine);
			IGeoDrawEvents_BeforeZPriorityLayerEventHandler removedBefore = Before("B1");
			IGeoDrawEvents_AfterZPriorityLayerEventHandler removedAfter = After("A");
			events.BeforeZPriorityLayer += removedBefore;
			events.BeforeZPriorityLayer += Before("B2");
			events.AfterZPriorityLayer += removedAfter;

			events.BeforeZPriorityLayer -= removedBefore;
			events.AfterZPriorityLayer -= removedAfter;
			engine.Draw(42, 5);

			// B1 and A were removed, so only B2 remains and no after line appears.
			Assert.Equal(new[] { "B2 42 5" }, m_Calls);
		}

		[Fact]
		public void DisposeDisconnectsFromTheEngine()
		{
			GeoDrawEngine engine = new GeoDrawEngine();
			IGeoDrawEvents_Event events = GeoDrawEngine.EventsOf(engine);
			events.BeforeZPriorityLayer += Before("B");
			events.AfterZPriorityLayer += After("A");

			((IDisposable)events).Dispose();
			engine.Draw(42, 5);

			// Disposing a provider that never had a handler added must not throw either.
			Assert.Empty(m_Calls);
			((IDisposable)GeoDrawEngine.EventsOf(new GeoDrawEngine())).Dispose();
		}

		[Fact]
		public void ObjectThatIsNoConnectionPointContainerIsRefused()
		{
			// Activator.CreateInstance wraps the exception from the provider's constructor, so the
			// InvalidCastException for an object that is no connection-point container arrives as
			// the inner exception.
			TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => GeoDrawEngine.EventsOf(new object()));
			Assert.IsType<InvalidCastException>(thrown.InnerException);
		}
	}
}
