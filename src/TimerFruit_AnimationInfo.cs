/// <summary>
/// Payload of a timer quantity change.
/// </summary>
public class TimerFruit_AnimationInfo {
	public int newCount;
	public int newLineDirection;
}
