/// <summary>
/// A fruit that flies down one cell after each move of the player.
/// </summary>
public class NegativeFlyingFeature : FlyingFeature
{
	public NegativeFlyingFeature() : base("NegativeFlying", "negativeFlying", -1)
	{
	}
}
