/*
 * Adds a collectable fruit that is created automatically. init takes a fresh type id, gives the
 * base a template fruit of that type, and keeps a separate CustomFruit_Config with the "Collect1"
 * task. getAlgorithmExtensions adds a custom-fruit extension built from that config, but only on
 * levels that carry this feature's data.
 */
using UnityEngine;
using System.Collections.Generic;

public class Collect1Feature : AutoCreateFruitsFeature
{
	public const string FeatureName = "Collect1";
	public const string LevelInfoField = "collect1";

	/// <summary>
	/// Kept here and never passed to the base. It is used only by getFruitTypeMap and
	/// getAlgorithmExtensions, so both need init to have run first.
	/// </summary>
	CustomFruit_Config fruitConfig;
	
	public override Dictionary<string, int> getFruitTypeMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		data.Add(FeatureName, fruitConfig.fruitType);
		return data;
	}
	
	public override void init()
	{
		int fruitType = FruitType.getId();
		
		Fruit defaultFruit = new Fruit(0, 0, fruitType, 0);
		
		AutoCreateFruitsFeature.Config config = new AutoCreateFruitsFeature.Config();
		config.featureName = FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitTemplate = defaultFruit;
		
		fruitConfig = new CustomFruit_Config();
		// The task type is looked up by the feature name, so detonating these fruits counts toward
		// the matching task.
		fruitConfig.aim = FeatureManager.Instance.getTaskTypeByName(FeatureName);
		fruitConfig.allowDetonation = true;
		fruitConfig.detonateAsNeigboor = true;
		fruitConfig.featureName = FeatureName;
		fruitConfig.fruitType = fruitType;

		base.setConfig(config);
		
		base.init();
	}
	
	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		var list = base.getAlgorithmExtensions(level);
		// The base may return null. The list is created only when an extension has to be added, so
		// on levels without this feature the base result is passed on unchanged.
		if (level.hasExtensionInfo(config.levelInfoId))
		{
			if (list == null)
				list = new List<AlgorithmExtension>();

			list.Add(new CustomFruit_AlgorithmExtension(fruitConfig));
		}
		
		return list;
	}
}
