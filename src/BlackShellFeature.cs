/// <summary>
/// Black fireworks: a blocker taken off by matches on or beside it; task BlackShell.
/// </summary>
public class BlackShellFeature : LayerFeature
{
	public BlackShellFeature() : base("BlackShell", "blackShell", true, false)
	{
	}
}
