/// <summary>
/// Averages of the sinking fruits of one kind after a simulated move.
/// </summary>
public class MoveDownStats {
	public MoveDownInfo info;
	public float averageHeight;
	public float averageBlocked;
	public float averageNotMovable;
}
