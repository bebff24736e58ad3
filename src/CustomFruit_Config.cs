/// <summary>
/// How a feature's own fruit behaves when it is hit.
/// </summary>
public class CustomFruit_Config
{
	public int fruitType;

	public int extensionId;

	public string featureName;

	/// <summary>
	/// The aim counted when the fruit is collected, or null.
	/// </summary>
	public AimInfo aim;

	/// <summary>
	/// The aim's tag is the fruit's colour.
	/// </summary>
	public bool taskTag_color;

	/// <summary>
	/// A hit on its cell destroys it.
	/// </summary>
	public bool allowDetonation;

	/// <summary>
	/// A detonation next to it destroys it too.
	/// </summary>
	public bool detonateAsNeigboor;

	/// <summary>
	/// The layers under it are hit too.
	/// </summary>
	public bool removeBottomLayers;

	/// <summary>
	/// A special fruit being created may take its cell.
	/// </summary>
	public bool allowAutoReplacement;
}
