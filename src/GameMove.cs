using System.Collections.Generic;

/// <summary>
/// A swap of two cells with the cells it detonates and extra cells to highlight.
/// </summary>
public class GameMove
{
	public Point swipe;

	public Point to;

	public List<Point> detonate;

	public List<Point> highlight;

	/// <summary>
	/// The swap of a super piece, which goes off with no match.
	/// </summary>
	public bool combo;

	public bool hint;

	public float scoreFloat;

	public GameMove(Point swipe, Point to) : this(swipe, to, new List<Point>())
	{
	}

	public GameMove(Point swipe, Point to, List<Point> detonate) : this(swipe, to, detonate, false, true, null)
	{
	}

	public GameMove(Point swipe, Point to, List<Point> detonate, List<Point> highlight) : this(swipe, to, detonate, false, true, highlight)
	{
	}

	public GameMove(Point swipe, Point to, List<Point> detonate, bool combo, bool hint) : this(swipe, to, detonate, combo, hint, null)
	{
	}

	public GameMove(Point swipe, Point to, List<Point> detonate, bool combo, bool hint, List<Point> highlight)
	{
		this.swipe = swipe;
		this.to = to;
		this.detonate = detonate ?? new List<Point>();
		this.combo = combo;
		this.hint = hint;
		this.highlight = highlight;
	}
}
