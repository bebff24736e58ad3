using System.Collections.Generic;

/// <summary>
/// Payload of MoveFruitDown: the way of one fruit in one fall, segment by segment.
/// </summary>
public class FallDownMovement {
	/// <summary>
	/// A fruit that enters the board at startPoint; null when moveFruit moves.
	/// </summary>
	public Fruit newFruit;
	public Fruit moveFruit;
	public Point startPoint;
	public List<List<Point>> segments = new List<List<Point>>();
	public List<Timing> segmentsTiming = new List<Timing>();
	/// <summary>
	/// Segments that end in a portal.
	/// </summary>
	public List<int> portalSegment = new List<int>();
	public bool lastDiagonal;
	public bool _smoothly_appearing;

	public class Timing {
		/// <summary>
		/// In milliseconds.
		/// </summary>
		public int duration;
	}
}
