using UnityEngine;

/// <summary>
/// A board cell position; y = 0 is the bottom row.
/// </summary>
public struct Point
{
	/// <summary>
	/// Maps a point along one axis: Horizontal keeps it, Vertical swaps x and y.
	/// </summary>
	public delegate Point Modifier(Point p);

	public static Modifier Horizontal = (Point p) => p;

	public static Modifier Vertical = (Point p) => new Point(p.y, p.x);

	public int x;

	public int y;

	public Point(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public Point(Point p)
	{
		this.x = p.x;
		this.y = p.y;
	}

	public override bool Equals(object obj)
	{
		if (!(obj is Point))
		{
			return false;
		}
		Point p = (Point)obj;
		return p.x == x && p.y == y;
	}

	public override int GetHashCode()
	{
		return x * 397 ^ y;
	}

	public static implicit operator Vector2(Point p)
	{
		return new Vector2(p.x, p.y);
	}
}
