/// <summary>
/// One sprite on the board: the node the tweens move and the widget it shows.
/// </summary>
public class TableSprite {
	public UTweenable node;
	public UI2DSprite sprite;
}
