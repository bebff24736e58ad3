using System.Collections.Generic;

/// <summary>
/// A match: its lines and the cells where a horizontal and a vertical line cross.
/// </summary>
public class Figure
{
	public List<Line> lines = new List<Line>();

	public List<Point> intersections = new List<Point>();
}
