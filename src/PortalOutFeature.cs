/// <summary>
/// Portal exits: a fruit falling into the n-th entrance (PortalInFeature) comes out at the n-th
/// exit instead of falling into the exit from above.
/// </summary>
public class PortalOutFeature : LayerFeature
{
	public const string PortalInFeatureId = "PortalIn";

	public PortalOutFeature() : base("PortalOut", "portalOut", false, true)
	{
	}

	protected override LayerFeature_AlgorithmExtension createExtension()
	{
		LayerFeature portalIn = (LayerFeature)FeatureManager.Instance.getFeature(PortalInFeatureId);
		return new PortalOut_AlgorithmExtension(config, portalIn.levelInfoId);
	}
}
