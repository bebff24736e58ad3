/// <summary>
/// A grate holding its cell's fruit still; the fruit still matches, and a match on or beside it takes the grate off.
/// </summary>
public class GrateFeature : LayerFeature
{
	public GrateFeature() : base("Grate", "grate", true, false)
	{
	}
}
