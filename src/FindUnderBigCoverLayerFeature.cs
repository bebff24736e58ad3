/// <summary>
/// Covers under the fruits, taken off by matches on their cells; what FindUnderBigFeature hides lies under them.
/// </summary>
public class FindUnderBigCoverLayerFeature : LayerFeature
{
	public FindUnderBigCoverLayerFeature() : base("FindUnderBigCoverLayer", "findUnderBigCoverLayer", false, false)
	{
	}
}
