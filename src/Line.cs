/// <summary>
/// A horizontal or vertical run of cells from begin to end, both included.
/// </summary>
public class Line
{
	public Point begin;

	public Point end;

	public Line(Point begin, Point end)
	{
		this.begin = begin;
		this.end = end;
	}

	public int size()
	{
		return System.Math.Abs(end.x - begin.x) + System.Math.Abs(end.y - begin.y) + 1;
	}
}
