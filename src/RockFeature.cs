/// <summary>
/// Rock: a blocker that stays.
/// </summary>
public class RockFeature : LayerFeature
{
	public RockFeature() : base("Rock", "rock", true, true)
	{
	}
}
