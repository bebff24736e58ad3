using System.Collections.Generic;

/// <summary>
/// A sinking fruit: it spawns as its level field {"probability", "on_start"} says, matches
/// nothing and outlives every hit; standing on a cell with the config's layer once a detonation
/// is over, it goes off and counts its task.
/// </summary>
public class MoveDownFeature : AutoCreateFruitsFeature
{
	protected Config md_config;
	CustomFruit_Config fruitConfig;

	protected void setConfig(Config config)
	{
		md_config = config;
		base.setConfig(config);
	}

	public override void init()
	{
		int fruitType = FruitType.getId();
		md_config.fruitTemplate = new Fruit(0, 0, fruitType);
		fruitConfig = new CustomFruit_Config();
		fruitConfig.fruitType = fruitType;
		fruitConfig.featureName = md_config.featureName;
		fruitConfig.aim = md_config.aim;
		fruitConfig.extensionId = AlgorithmExtension.assignExtensionID();
		base.init();
	}

	public override Dictionary<string, int> getFruitTypeMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		data.Add(md_config.fruitTypeName, fruitConfig.fruitType);
		return data;
	}

	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		List<AlgorithmExtension> list = base.getAlgorithmExtensions(level);
		if (list != null)
		{
			list.Add(new MoveDown_AlgorithmExtension(fruitConfig, md_config));
		}
		return list;
	}

	public new class Config : AutoCreateFruitsFeature.Config
	{
		public string fruitTypeName;
		public int detonateOnLayerId;
		public AimInfo aim;
		/// <summary>
		/// The solver's penalties per row still to go, per blocker on the way and per fruit that
		/// cannot move down.
		/// </summary>
		public MoveDownInfo solverInfo = new MoveDownInfo { HEIGHT_PENALTY = -1, BLOCKED_PENALTY = -2, NOT_MOVED_PENALTY = -1 };
	}
}
