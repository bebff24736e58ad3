/*
 * Adds a spiral fruit that is created automatically. It works like the collect features but has no
 * task, and it gives its custom-fruit config its own extension id, which it publishes in a static
 * field for other code to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpiralFeature : AutoCreateFruitsFeature
{
	public const string FeatureName = "Spiral";
	public const string LevelInfoField = "spiral";
	
	CustomFruit_Config fruitConfig;
	
	public override Dictionary<string, int> getFruitTypeMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		data.Add(FeatureName, fruitConfig.fruitType);
		return data;
	}
	
	/// <summary>
	/// Holds 0 until a SpiralFeature init has run. Each init overwrites it with the newest
	/// extension id.
	/// </summary>
	public static int FruitAlgrorithmExtensionId = 0;

	public override void init()
	{
		int fruitType = FruitType.getId();
		
		Fruit defaultFruit = new Fruit(0, 0, fruitType, 0);
		
		AutoCreateFruitsFeature.Config config = new AutoCreateFruitsFeature.Config();
		config.featureName = FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitTemplate = defaultFruit;
		
		fruitConfig = new CustomFruit_Config();
		fruitConfig.aim = null;
		fruitConfig.allowDetonation = true;
		fruitConfig.detonateAsNeigboor = true;
		fruitConfig.featureName = FeatureName;
		fruitConfig.fruitType = fruitType;
		// The id is set before base.init, so the config already carries it when the extension is
		// built in getAlgorithmExtensions.
		fruitConfig.extensionId = AlgorithmExtension.assignExtensionID();
		
		base.setConfig(config);

		base.init();
		
		// Copied out only after base.init returns.
		FruitAlgrorithmExtensionId = fruitConfig.extensionId;
	}
	
	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		var list = base.getAlgorithmExtensions(level);
		
		// The base may return null. The list is created only when the spiral extension has to be
		// added for a level with spiral data.
		if (level.hasExtensionInfo(config.levelInfoId))
		{
			if (list == null)
				list = new List<AlgorithmExtension>();

			list.Add(new CustomFruit_AlgorithmExtension(fruitConfig));
		}
		
		return list;
	}
}
