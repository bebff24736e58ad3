/// <summary>
/// What a layer texture creator returns for a cell's layer, for the board animation to draw.
/// </summary>
public class LayerTexture
{
}
