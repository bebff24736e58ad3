/// <summary>
/// Concrete: a blocker taken off by matches on or beside it.
/// </summary>
public class BetonFeature : LayerFeature
{
	public BetonFeature() : base("Beton", "beton", true, false)
	{
	}
}
