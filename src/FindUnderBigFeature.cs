/// <summary>
/// Baby rabbits of several cells under the covers of FindUnderBigCoverLayerFeature; task
/// FindUnderBig.
/// </summary>
public class FindUnderBigFeature : FindUnderFeature
{
	public FindUnderBigFeature() : base("FindUnderBig", "findUnderBig", "FindUnderBigCoverLayer")
	{
	}
}
