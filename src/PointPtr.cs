/// <summary>
/// A point that can be null.
/// </summary>
public class PointPtr
{
	public int x;

	public int y;

	public PointPtr(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public static implicit operator Point(PointPtr p)
	{
		return new Point(p.x, p.y);
	}
}
