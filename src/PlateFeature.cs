/// <summary>
/// Plates under the fruits, taken off by matches on their cells.
/// </summary>
public class PlateFeature : LayerFeature
{
	public PlateFeature() : base("Plate", "plate", false, false)
	{
	}
}
