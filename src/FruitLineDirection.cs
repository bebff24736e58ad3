/// <summary>
/// Hands out line direction ids from 1; 0 is StandartFruitLineDirection.Vertical.
/// </summary>
public class FruitLineDirection
{
	private static int lastId = 0;

	public static int getId()
	{
		return ++lastId;
	}
}
