using System.Collections.Generic;

/// <summary>
/// One piece of a layer as the level places it: the cells it covers.
/// </summary>
public class MultiLayer
{
	public List<Point> points = new List<Point>();
}
