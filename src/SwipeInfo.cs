/// <summary>
/// The last swipe: the moved cell and the target, with the cells now at those points.
/// </summary>
public class SwipeInfo
{
	public Point swipe;

	public Point to;

	public Cell swipeCell;

	public Cell toCell;
}
