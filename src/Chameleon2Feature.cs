/*
 * Builds a ChameleonConfig for variant "Chameleon2" with colours Red and Green, passes it to the
 * base ChameleonFeature and then runs the base init.
 */
using UnityEngine;

public class Chameleon2Feature : ChameleonFeature
{
	public const string FeatureName = "Chameleon2";
	public const string LevelInfoField = "chameleon2";
	public const string FruitTypeName = "Chameleon2";

	public override void init()
	{
		ChameleonFeature.ChameleonConfig config = new ChameleonFeature.ChameleonConfig();
		config.featureName = Chameleon2Feature.FeatureName;
		config.levelInfoField = Chameleon2Feature.LevelInfoField;
		config.fruitColorA = StandartFruitColor.Red;
		config.fruitColorB = StandartFruitColor.Green;
		config.fruitTypeName = Chameleon2Feature.FruitTypeName;

		base.setConfig(config);
		base.init();
	}
}
