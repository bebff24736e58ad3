using System.Collections.Generic;

/// <summary>
/// A flying fruit: it spawns as its level field {"probability", "on_start"} says, matches
/// nothing, goes off when hit on its cell, and after each move of the player flies one cell up
/// (direction 1) or down (-1), changing places with the fruit there.
/// </summary>
public class FlyingFeature : AutoCreateFruitsFeature
{
	string featureName;
	string levelInfoField;
	int direction;
	CustomFruit_Config fruitConfig;

	protected FlyingFeature(string featureName, string levelInfoField, int direction)
	{
		this.featureName = featureName;
		this.levelInfoField = levelInfoField;
		this.direction = direction;
	}

	public override void init()
	{
		AutoCreateFruitsFeature.Config config = new AutoCreateFruitsFeature.Config();
		config.featureName = featureName;
		config.levelInfoField = levelInfoField;
		fruitConfig = new CustomFruit_Config();
		fruitConfig.fruitType = FruitType.getId();
		fruitConfig.featureName = featureName;
		fruitConfig.allowDetonation = true;
		fruitConfig.extensionId = AlgorithmExtension.assignExtensionID();
		config.fruitTemplate = new Fruit(0, 0, fruitConfig.fruitType);
		base.setConfig(config);
		base.init();
	}

	public override Dictionary<string, int> getFruitTypeMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		data.Add(featureName, fruitConfig.fruitType);
		return data;
	}

	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		List<AlgorithmExtension> list = base.getAlgorithmExtensions(level);
		if (list != null)
		{
			list.Add(new Flying_AlgorithmExtension(fruitConfig, direction));
		}
		return list;
	}
}
