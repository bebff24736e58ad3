/// <summary>
/// The core's states; assigned at start-up.
/// </summary>
public class CoreStates
{
	public static int SwipeForward;

	public static int SwipeBackward;

	public static int MoveFruitDown;

	public static int ShowScore;

	public static int AimShow;

	public static int AimHide;

	public static int AimCollect;

	public static int ShufflePoint;

	public static int ShuffleInfo;
}
