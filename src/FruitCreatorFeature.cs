/// <summary>
/// A bush that stays on its cell and blocks it; each match on or beside it drops a plain fruit
/// of its colour into an empty cell next to it, the one below first.
/// </summary>
public class FruitCreatorFeature : LayerFeature
{
	int color;

	protected FruitCreatorFeature(string featureName, string levelInfoField, int color) : base(featureName, levelInfoField, true, true)
	{
		this.color = color;
	}

	protected override LayerFeature_AlgorithmExtension createExtension()
	{
		return new FruitCreator_AlgorithmExtension(config, color);
	}
}
