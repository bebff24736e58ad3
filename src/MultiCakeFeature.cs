/// <summary>
/// Cakes: blockers of several cells (an entry with a width or height); a match on or beside any of its cells takes one layer off the whole cake.
/// </summary>
public class MultiCakeFeature : LayerFeature
{
	public MultiCakeFeature() : base("MultiCake", "multiCake", true, false)
	{
		config.wholePieces = true;
	}
}
