/// <summary>
/// What a fruit calculator returns when it handled the cell; null means not handled.
/// </summary>
public class FruitDetonationResult
{
	/// <summary>
	/// The layers under the fruit stay (a feature's fruit whose config does not remove them).
	/// </summary>
	public bool keepBottomLayers;
}
