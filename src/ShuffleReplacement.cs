/// <summary>
/// Payload of ShufflePoint: where a fruit was and where the shuffle puts it.
/// </summary>
public class ShuffleReplacement {
	public Point oldPoint;
	public Point newPoint;
}
