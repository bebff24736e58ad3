/// <summary>
/// State tags shared by features; assigned at start-up.
/// </summary>
public class StateTags
{
	public static int Fusion;
}
