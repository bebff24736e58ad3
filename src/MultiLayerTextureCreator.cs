/// <summary>
/// Builds a layer texture from a point, a layer id and a multi-layer object.
/// </summary>
public delegate LayerTexture MultiLayerTextureCreator(Point point, int layer_id, MultiLayer layer);
