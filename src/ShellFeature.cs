/// <summary>
/// Fireworks: a blocker taken off by matches on or beside it; task Shell.
/// </summary>
public class ShellFeature : LayerFeature
{
	public ShellFeature() : base("Shell", "shell", true, false)
	{
	}
}
