namespace LorveDex.GeoPres
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The engine's drawing-event interface: the engine calls an advised sink through it before and
	/// after it paints each layer of drawing priority.
	/// </summary>
	[Guid("3FC20127-B784-11D1-8E21-00A024133A16")]
	public interface IGeoDrawEvents
	{
		int BeforeZPriorityLayer([In] System.Int64 hDC, [In] System.Int64 lZPriority);
		int AfterZPriorityLayer([In] System.Int64 hDC, [In] System.Int64 lZPriority);
	}
}
