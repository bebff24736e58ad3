/// <summary>
/// A bush that grows yellow fruit, colour 2.
/// </summary>
public class FruitCreator2Feature : FruitCreatorFeature
{
	public FruitCreator2Feature() : base("FruitCreator2", "fruitCreator2", StandartFruitColor.Yellow)
	{
	}
}
