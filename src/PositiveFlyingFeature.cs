/// <summary>
/// A fruit that flies up one cell after each move of the player.
/// </summary>
public class PositiveFlyingFeature : FlyingFeature
{
	public PositiveFlyingFeature() : base("PositiveFlying", "positiveFlying", 1)
	{
	}
}
