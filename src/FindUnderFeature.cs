/// <summary>
/// Rabbits hidden under hats (FindUnderLayerFeature): an entry is one hidden thing, found once
/// no cell of it has a hat left; task FindUnder, one per thing found.
/// </summary>
public class FindUnderFeature : LayerFeature
{
	string coverFeatureId;

	public FindUnderFeature() : this("FindUnder", "findUnder", "FindUnderLayer")
	{
	}

	protected FindUnderFeature(string featureName, string levelInfoField, string coverFeatureId) : base(featureName, levelInfoField, false, true)
	{
		this.coverFeatureId = coverFeatureId;
	}

	protected override LayerFeature_AlgorithmExtension createExtension()
	{
		LayerFeature cover = (LayerFeature)FeatureManager.Instance.getFeature(coverFeatureId);
		return new FindUnder_AlgorithmExtension(config, cover.layerId);
	}
}
