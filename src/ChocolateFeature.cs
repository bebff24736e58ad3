/// <summary>
/// Chocolate: a blocker taken off by matches on or beside it; task Chocolate.
/// </summary>
public class ChocolateFeature : LayerFeature
{
	public ChocolateFeature() : base("Chocolate", "chocolate", true, false)
	{
	}
}
