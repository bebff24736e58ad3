/// <summary>
/// Swipe direction, forward or backward, numbered from one.
/// </summary>
public enum SwipeType
{
	Forward = 1,
	Backward = 2
}
