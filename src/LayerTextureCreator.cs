/// <summary>
/// Builds a layer texture from a point, a layer id and a layer count.
/// </summary>
public delegate LayerTexture LayerTextureCreator(Point point, int layer_id, int layers);
