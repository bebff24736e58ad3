/// <summary>
/// Gum: a blocker taken off by matches on or beside it.
/// </summary>
public class GumFeature : LayerFeature
{
	public GumFeature() : base("Gum", "gum", true, false)
	{
	}
}
