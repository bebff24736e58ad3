/// <summary>
/// Tags of the core's states in CoreShuffleMatch3.StateZone; assigned at start-up.
/// </summary>
public class CoreStateTags
{
	public static int Swipe;

	public static int FallingSystem;

	public static int Score;

	public static int Aims;

	public static int Shuffle;
}
