/// <summary>
/// A bush that grows red fruit (strawberries), colour 5.
/// </summary>
public class FruitCreator5Feature : FruitCreatorFeature
{
	public FruitCreator5Feature() : base("FruitCreator5", "fruitCreator5", StandartFruitColor.Red)
	{
	}
}
