/*
 * Builds a ChameleonConfig for variant "Chameleon1" with colours Blue and Orange, passes it to the
 * base ChameleonFeature and then runs the base init.
 */
using UnityEngine;

public class Chameleon1Feature : ChameleonFeature
{
	public const string FeatureName = "Chameleon1";
	public const string LevelInfoField = "chameleon1";
	public const string FruitTypeName = "Chameleon1";

	public override void init()
	{
		ChameleonFeature.ChameleonConfig config = new ChameleonFeature.ChameleonConfig();
		config.featureName = Chameleon1Feature.FeatureName;
		config.levelInfoField = Chameleon1Feature.LevelInfoField;
		config.fruitColorA = StandartFruitColor.Blue;
		config.fruitColorB = StandartFruitColor.Orange;
		config.fruitTypeName = Chameleon1Feature.FruitTypeName;
		
		base.setConfig(config);
		base.init();
	}
}
