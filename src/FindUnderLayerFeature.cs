/// <summary>
/// Hats: blockers taken off by matches on or beside them; what FindUnderFeature hides lies under them.
/// </summary>
public class FindUnderLayerFeature : LayerFeature
{
	public FindUnderLayerFeature() : base("FindUnderLayer", "findUnderLayer", true, false)
	{
	}
}
