/// <summary>
/// States of the standard pieces' detonations; assigned at start-up.
/// </summary>
public class DefaultFruitStates
{
	public static int DetonateNormal;

	public static int DetonateLine;

	public static int DetonateBomb1;

	public static int DetonateBomb2;

	public static int DetonateSuperCenter;

	public static int DetonateSuperReplace;

	public static int PlaceBonusFruit;
}
