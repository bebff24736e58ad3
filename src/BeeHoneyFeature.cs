/*
 * Adds a bee fruit that sits on the honey layer. init takes fresh fruit-type and colour ids,
 * registers the type as a coloured type, and builds a layer config whose template fruit uses both
 * ids. The maps then expose them as "Bee" and "BeeColor".
 */
using UnityEngine;
using System.Collections.Generic;

public class BeeHoneyFeature : FruitLayerFeature
{
	public const string FeatureName = "BeeHoney";
	public const string LevelInfoField = "beeHoney";

	// BEE
	public override Dictionary<string, int> getFruitTypeMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		data.Add("Bee", fl_config.fruitConfig.fruitType);
		return data;
	}

	/// <summary>
	/// Colour id taken in init. Until init runs it keeps the C# default of 0, so getColorsMap would
	/// report 0.
	/// </summary>
	int fruitColor;

	public override Dictionary<string, int> getColorsMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		data.Add("BeeColor", fruitColor);
		return data;
	}

	public override void init()
	{
		int fruitType = FruitType.getId();
		int color = FruitColor.getId();
		Fruit.registerColorFruitType(fruitType);
		
		this.fruitColor = color;
		
		Fruit defaultFruit = new Fruit(0, color, fruitType, 0);
		
		FLConfig config = new FLConfig();
		config.featureName = FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitTemplate = defaultFruit;
		
		CustomFruit_Config customConfig = new CustomFruit_Config();
		customConfig.aim = null;
		customConfig.allowDetonation = true;
		customConfig.detonateAsNeigboor = false;
		customConfig.featureName = FeatureName;
		customConfig.fruitType = fruitType;
		customConfig.removeBottomLayers = false;
		config.fruitConfig = customConfig;

		// The layer ids come from HoneyFeature, so this fruit uses the honey layer, and only one
		// layer is allowed per cell.
		config.maxLayers = 1;
		config.layerId = HoneyFeature.LayerId;
		config.layerExtensionId = HoneyFeature.AlgorithmExtensionId;
		config.layerFeatureId = "Honey";

		// The config is handed over before base.init, the order every feature here follows.
		base.setConfig(config);
		
		base.init();
	}
}
