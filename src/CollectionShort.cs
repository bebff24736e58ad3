/// <summary>
/// A collection's id, level range and city name key.
/// </summary>
public class CollectionShort
{
	public int id;

	public int firstLevel;

	public int lastLevel;

	public string country;
}
