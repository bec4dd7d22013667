namespace LorveDex.GeoPres.Example
{
	using System;
	using Stubs;

	static class Program
	{
		static int OnBefore(long hDC, long lZPriority)
		{
			Console.WriteLine("  before layer " + lZPriority + " on hDC " + hDC);
			return 0;
		}

		static int OnAfter(long hDC, long lZPriority)
		{
			Console.WriteLine("  after layer " + lZPriority + " on hDC " + hDC);
			return 0;
		}

		static void Main()
		{
			GeoDrawEngine engine = new GeoDrawEngine();
			// The provider is created from the engine and carries no events of its own, so every
			// later add, remove and Dispose goes through it.
			IGeoDrawEvents_Event events = GeoDrawEngine.EventsOf(engine);

			Console.WriteLine("Adding a BeforeZPriorityLayer and an AfterZPriorityLayer handler, drawing layers 1, 2 and 3:");
			events.BeforeZPriorityLayer += OnBefore;
			events.AfterZPriorityLayer += OnAfter;
			// Draw walks layers 1, 2, 3 in the order given, so the output alternates "before" and
			// "after" once per layer.
			engine.Draw(100, 1, 2, 3);

			Console.WriteLine("Removing the AfterZPriorityLayer handler, drawing layers 1 and 2:");
			events.AfterZPriorityLayer -= OnAfter;
			engine.Draw(100, 1, 2);

			Console.WriteLine("Disposing the events, drawing layer 1 (no handler is called):");
			((IDisposable)events).Dispose();
			engine.Draw(100, 1);
			Console.WriteLine("Done.");
		}
	}
}
