/// <summary>
/// The fruit of a FruitLayerFeature in one game: where it goes off, it leaves a layer.
/// </summary>
public class FruitLayer_AlgorithmExtension : CustomFruit_AlgorithmExtension
{
	FruitLayerFeature.FLConfig fl_config;

	public FruitLayer_AlgorithmExtension(FruitLayerFeature.FLConfig fl_config) : base(fl_config.fruitConfig)
	{
		this.fl_config = fl_config;
	}

	protected override bool onFruitDetonated(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor)
	{
		bool removed = base.onFruitDetonated(delay, info, point, cell, is_neighboor);
		algorithm.getExtension<LayerFeature_AlgorithmExtension>(fl_config.layerExtensionId).addLayer(point, fl_config.maxLayers, info);
		return removed;
	}
}
