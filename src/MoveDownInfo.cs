/// <summary>
/// Solver penalties of a sinking fruit kind.
/// </summary>
public class MoveDownInfo {
	public float HEIGHT_PENALTY;
	public float BLOCKED_PENALTY;
	public float NOT_MOVED_PENALTY;
}
