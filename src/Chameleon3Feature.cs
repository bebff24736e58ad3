/*
 * Builds a ChameleonConfig for variant "Chameleon3" with colours Violet and Orange, passes it to
 * the base ChameleonFeature and then runs the base init.
 */
using UnityEngine;

public class Chameleon3Feature : ChameleonFeature
{
	public const string FeatureName = "Chameleon3";
	public const string LevelInfoField = "chameleon3";
	public const string FruitTypeName = "Chameleon3";

	public override void init()
	{
		ChameleonFeature.ChameleonConfig config = new ChameleonFeature.ChameleonConfig();
		config.featureName = Chameleon3Feature.FeatureName;
		config.levelInfoField = Chameleon3Feature.LevelInfoField;
		config.fruitColorA = StandartFruitColor.Violet;
		config.fruitColorB = StandartFruitColor.Orange;
		config.fruitTypeName = Chameleon3Feature.FruitTypeName;
		
		base.setConfig(config);
		base.init();
	}
}
