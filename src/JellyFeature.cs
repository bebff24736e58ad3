/// <summary>
/// Balloons under the fruits, taken off by matches on their cells; task Jelly.
/// </summary>
public class JellyFeature : LayerFeature
{
	public JellyFeature() : base("Jelly", "jelly", false, false)
	{
	}
}
