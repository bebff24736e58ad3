/// <summary>
/// What a layer calculator returns when it handled the cell; null means not handled.
/// </summary>
public class LayerDetonationResult
{
}
