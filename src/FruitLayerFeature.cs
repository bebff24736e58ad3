using System.Collections.Generic;

/// <summary>
/// A fruit that leaves a layer of another feature on its cell when it goes off. It spawns as
/// its level field {"probability", "on_start"} says, and turns that layer feature on.
/// </summary>
public class FruitLayerFeature : AutoCreateFruitsFeature
{
	protected FLConfig fl_config;

	protected void setConfig(FLConfig config)
	{
		fl_config = config;
		base.setConfig(config);
	}

	public override void init()
	{
		fl_config.fruitConfig.extensionId = AlgorithmExtension.assignExtensionID();
		base.init();
	}

	void enableLayerFeature(LevelInfo level, JSONObject level_info)
	{
		if (level.hasExtensionInfo(config.levelInfoId))
		{
			FeatureManager.Instance.getFeature(fl_config.layerFeatureId).enableFeature(level);
		}
	}

	public override List<LevelReader> getLevelReaders()
	{
		List<LevelReader> list = base.getLevelReaders();
		list.Add(enableLayerFeature);
		return list;
	}

	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		List<AlgorithmExtension> list = base.getAlgorithmExtensions(level);
		if (list != null)
		{
			list.Add(new FruitLayer_AlgorithmExtension(fl_config));
		}
		return list;
	}

	public class FLConfig : AutoCreateFruitsFeature.Config
	{
		public CustomFruit_Config fruitConfig;
		/// <summary>
		/// A cell gets no more layers than this from the fruit.
		/// </summary>
		public int maxLayers;
		public int layerId;
		/// <summary>
		/// The extension of the layer feature, which adds the layers.
		/// </summary>
		public int layerExtensionId;
		public string layerFeatureId;
	}
}
