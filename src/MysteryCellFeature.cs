/*
 * Adds a mystery cell that turns into one of a fixed set of replacements when detonated. init
 * takes a fresh type id and a fresh extension id. A level reader switches on ReplacementFeature
 * for levels that carry mystery-cell data. getAlgorithmExtensions adds a replacement extension and
 * a mystery-cell extension that share that id, so the mystery cell can find the replacement
 * extension.
 */
using UnityEngine;
using System.Collections.Generic;

public class MysteryCellFeature : AutoCreateFruitsFeature
{
	public const string FeatureName = "MysteryCell";
	public const string LevelInfoField = "mysteryCell";
	
	/// <summary>
	/// Each entry pairs a replacement kind with a number. Beton has 3 and every other kind has 1.
	/// The same static list goes to both ReplacementFeature and the replacement extension.
	/// </summary>
	public static List<ReplacementPair> replacements = new List<ReplacementPair>{
		new ReplacementPair(Replacement.Chocolate, 1),
		new ReplacementPair(Replacement.Beton, 3),
		new ReplacementPair(Replacement.Gum, 1),
		new ReplacementPair(Replacement.Grate, 1),
		new ReplacementPair(Replacement.StripedFruit, 1),
		new ReplacementPair(Replacement.SuperFruit, 1),
		new ReplacementPair(Replacement.Bomb, 1),
		new ReplacementPair(Replacement.Spiral, 1),
	};

	CustomFruit_Config fruitConfig;
	/// <summary>
	/// Taken once in init. The Replacement_AlgorithmExtension is created under this id and
	/// MysteryCell_AlgorithmExtension uses it to look that extension up.
	/// </summary>
	int replacementExtensionId;
	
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
		// A null aim means detonating a mystery cell counts toward no task.
		fruitConfig.aim = null;
		fruitConfig.allowDetonation = true;
		fruitConfig.detonateAsNeigboor = true;
		fruitConfig.featureName = FeatureName;
		fruitConfig.fruitType = fruitType;
		
		replacementExtensionId = AlgorithmExtension.assignExtensionID();

		base.setConfig(config);
		
		base.init();
	}
	
	/// <summary>
	/// Runs as one of the level readers. Replacements are enabled only on levels that have this
	/// feature's extension data, and other levels are left alone.
	/// </summary>
	void readMysteryCell(LevelInfo self, JSONObject level_info)
	{
		if (self.hasExtensionInfo(config.levelInfoId))
		{
			ReplacementFeature.enableFeature(self, replacements);
		}
	}
	
	public override List<LevelReader> getLevelReaders()
	{
		List<LevelReader> list = base.getLevelReaders();
		list.Add(readMysteryCell);
		return list;
	}
	
	/// <summary>
	/// Unlike the other features here, this one adds both extensions on every level, whether or not
	/// the level has mystery-cell data.
	/// </summary>
	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		var list = base.getAlgorithmExtensions(level);
		if (list == null)
			list = new List<AlgorithmExtension>();

		list.Add(new Replacement_AlgorithmExtension(replacementExtensionId, replacements));
		list.Add(new MysteryCell_AlgorithmExtension(fruitConfig, replacementExtensionId));

		return list;
	}
}
