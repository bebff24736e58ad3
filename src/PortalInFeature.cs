/// <summary>
/// Portal entrances: the n-th entry leads to the n-th entry of PortalOutFeature.
/// </summary>
public class PortalInFeature : LayerFeature
{
	public PortalInFeature() : base("PortalIn", "portalIn", false, true)
	{
	}
}
