/// <summary>
/// Hands out colour ids from 1; 0 means no colour.
/// </summary>
public class FruitColor
{
	private static int lastId = 0;

	public static int getId()
	{
		return ++lastId;
	}
}
