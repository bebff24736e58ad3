using System.Collections.Generic;

/// <summary>
/// Holds the features in the order Match3Config adds them, their merged name maps and the task
/// types.
/// </summary>
public class FeatureManager
{
	private static FeatureManager instance = null;

	public static FeatureManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new FeatureManager();
			}
			return instance;
		}
	}

	private List<Feature> features = new List<Feature>();

	private Dictionary<string, int> fruitTypes = new Dictionary<string, int>();

	private Dictionary<string, int> lineDirections = new Dictionary<string, int>();

	private Dictionary<string, int> colors = new Dictionary<string, int>();

	private Dictionary<string, AimInfo> taskTypes = new Dictionary<string, AimInfo>();

	private AimInfo ordersTaskInfo;

	private AimInfo bossTaskInfo;

	private int lastTaskTypeId = 0;

	/// <summary>
	/// Runs the feature's init, then merges its name maps; a later feature's key wins.
	/// </summary>
	public void addFeature(Feature feature)
	{
		features.Add(feature);
		feature.init();
		merge(fruitTypes, feature.getFruitTypeMap());
		merge(lineDirections, feature.getFruitLineDirectionMap());
		merge(colors, feature.getColorsMap());
	}

	private static void merge(Dictionary<string, int> into, Dictionary<string, int> map)
	{
		if (map != null)
		{
			foreach (KeyValuePair<string, int> pair in map)
			{
				into[pair.Key] = pair.Value;
			}
		}
	}

	/// <summary>
	/// The feature whose getId() is id, or null.
	/// </summary>
	public Feature getFeature(string id)
	{
		foreach (Feature feature in features)
		{
			if (feature.getId() == id)
			{
				return feature;
			}
		}
		return null;
	}

	public Dictionary<string, int> getFruitTypeMap()
	{
		return fruitTypes;
	}

	public Dictionary<string, int> getFruitLineDirectionMap()
	{
		return lineDirections;
	}

	public Dictionary<string, int> getColorsMap()
	{
		return colors;
	}

	/// <summary>
	/// Every feature's readers, in feature order.
	/// </summary>
	public List<LevelReader> getLevelReaders()
	{
		List<LevelReader> list = new List<LevelReader>();
		foreach (Feature feature in features)
		{
			List<LevelReader> readers = feature.getLevelReaders();
			if (readers != null)
			{
				list.AddRange(readers);
			}
		}
		return list;
	}

	/// <summary>
	/// Every feature's extensions for one game, in feature order.
	/// </summary>
	public List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		List<AlgorithmExtension> list = new List<AlgorithmExtension>();
		foreach (Feature feature in features)
		{
			List<AlgorithmExtension> extensions = feature.getAlgorithmExtensions(level);
			if (extensions != null)
			{
				list.AddRange(extensions);
			}
		}
		return list;
	}

	/// <summary>
	/// Gives the task type its id.
	/// </summary>
	public void registerTaskType(AimInfo info)
	{
		info.id = ++lastTaskTypeId;
		taskTypes[info.taskTypeName] = info;
	}

	/// <summary>
	/// The aim shown for a level with several parts.
	/// </summary>
	public void registerOrdersTaskInfo(AimInfo info)
	{
		info.id = ++lastTaskTypeId;
		ordersTaskInfo = info;
	}

	/// <summary>
	/// The aim shown for a multitask level.
	/// </summary>
	public void registerBossTaskInfo(AimInfo info)
	{
		info.id = ++lastTaskTypeId;
		bossTaskInfo = info;
	}

	public AimInfo getOrdersTaskInfo()
	{
		return ordersTaskInfo;
	}

	public AimInfo getBossTaskInfo()
	{
		return bossTaskInfo;
	}

	/// <summary>
	/// Null for an unknown name.
	/// </summary>
	public AimInfo getTaskTypeByName(string name)
	{
		AimInfo info;
		taskTypes.TryGetValue(name, out info);
		return info;
	}
}
