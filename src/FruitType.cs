/// <summary>
/// Hands out fruit type ids; 1 is StandartFruitType.Normal, so ids start at 2.
/// </summary>
public class FruitType
{
	private static int lastId = StandartFruitType.Normal;

	public static int getId()
	{
		return ++lastId;
	}
}
