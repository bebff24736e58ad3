/// <summary>
/// A bush that grows blue fruit, colour 6.
/// </summary>
public class FruitCreator6Feature : FruitCreatorFeature
{
	public FruitCreator6Feature() : base("FruitCreator6", "fruitCreator6", StandartFruitColor.Blue)
	{
	}
}
