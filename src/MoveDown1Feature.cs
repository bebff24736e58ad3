/*
 * Configures move-down variant "MoveDown1". It detonates on the MoveDownLayerFeature layer and
 * takes its task by name, then the config goes to MoveDownFeature before the base init.
 */
using UnityEngine;

public class MoveDown1Feature : MoveDownFeature
{
	public const string FeatureName = "MoveDown1";
	public const string LevelInfoField = "moveDown1";
	public const string FruitTypeName = "MoveDown1";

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
