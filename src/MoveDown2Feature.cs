/*
 * Configures move-down variant "MoveDown2". It detonates on the MoveDownLayerFeature layer and
 * takes its task by name, then the config goes to MoveDownFeature before the base init.
 */
using UnityEngine;

public class MoveDown2Feature : MoveDownFeature
{
	public const string FeatureName = "MoveDown2";
	public const string LevelInfoField = "moveDown2";
	public const string FruitTypeName = "MoveDown2";

	public override void init()
	{
		MoveDownFeature.Config config = new MoveDownFeature.Config();
		config.featureName = FeatureName;
		config.levelInfoField = LevelInfoField;
		config.detonateOnLayerId = MoveDownLayerFeature.LayerId;
		config.fruitTypeName = FruitTypeName;
		config.aim = FeatureManager.Instance.getTaskTypeByName(FeatureName);
		
		base.setConfig(config);
		base.init();
	}
}
