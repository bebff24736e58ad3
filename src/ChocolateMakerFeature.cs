using System.Collections.Generic;

/// <summary>
/// A chocolate maker stays on its cell and blocks it; after each move of the player it turns
/// one plain fruit next to it into chocolate (ChocolateFeature, which it turns on).
/// </summary>
public class ChocolateMakerFeature : LayerFeature
{
	public const string ChocolateFeatureId = "Chocolate";

	public ChocolateMakerFeature() : base("ChocolateMaker", "chocolateMaker", true, true)
	{
	}

	void enableChocolate(LevelInfo level, JSONObject level_info)
	{
		if (level.hasExtensionInfo(levelInfoId))
		{
			FeatureManager.Instance.getFeature(ChocolateFeatureId).enableFeature(level);
		}
	}

	public override List<LevelReader> getLevelReaders()
	{
		List<LevelReader> list = base.getLevelReaders();
		list.Add(enableChocolate);
		return list;
	}

	protected override LayerFeature_AlgorithmExtension createExtension()
	{
		LayerFeature chocolate = (LayerFeature)FeatureManager.Instance.getFeature(ChocolateFeatureId);
		return new ChocolateMaker_AlgorithmExtension(config, chocolate.extensionId);
	}
}
