/// <summary>
/// Four table traversal directions along columns and rows, numbered zero to three.
/// </summary>
public enum TableDirection
{
	TopToBottom = 0,
	BottomToTop = 1,
	LeftToRight = 2,
	RightToLeft = 3
}
