using System.Collections.Generic;

/// <summary>
/// A layer on board cells: the level field lists where it lies, {"x", "y", "count", "width",
/// "height"} (count, width and height default to 1); an entry wider than one cell is one piece,
/// hit as a whole only where wholePieces is set (cakes), cell by cell otherwise.
/// A blocking layer holds its cell still and is hit by a match on or beside it; any other layer
/// is hit by a detonation on its cell. Each hit takes one off, and counts the task of the
/// feature's name, if there is one; a permanent layer is never taken off by a hit.
/// </summary>
public class LayerFeature : Feature
{
	static int lastLayerId = 0;
	static HashSet<int> blockingLayers = new HashSet<int>();

	protected Config config;

	protected LayerFeature(string featureName, string levelInfoField, bool blocking, bool permanent)
	{
		config = new Config();
		config.featureName = featureName;
		config.levelInfoField = levelInfoField;
		config.blocking = blocking;
		config.permanent = permanent;
	}

	public int layerId
	{
		get { return config.layerId; }
	}

	public int extensionId
	{
		get { return config.extensionId; }
	}

	public int levelInfoId
	{
		get { return config.levelInfoId; }
	}

	public override string getId()
	{
		return config.featureName;
	}

	public override void init()
	{
		config.layerId = ++lastLayerId;
		config.levelInfoId = LevelInfo.getExtensionID();
		config.extensionId = AlgorithmExtension.assignExtensionID();
		config.aim = FeatureManager.Instance.getTaskTypeByName(config.featureName);
		if (config.blocking)
		{
			blockingLayers.Add(config.layerId);
		}
	}

	void readLevelInfo(LevelInfo level, JSONObject level_info)
	{
		JSONArray list = level_info.getArray(config.levelInfoField);
		if (list == null)
		{
			return;
		}
		List<MultiLayer> pieces = level.getExtensionInfo<List<MultiLayer>>(config.levelInfoId);
		for (int i = 0; i < list.Count; i++)
		{
			JSONObject data = list.getObject(i);
			int count = data.hasKey("count") ? data.getInt("count") : 1;
			int width = data.hasKey("width") ? data.getInt("width") : 1;
			int height = data.hasKey("height") ? data.getInt("height") : 1;
			MultiLayer piece = new MultiLayer();
			for (int x = 0; x < width; x++)
			{
				for (int y = 0; y < height; y++)
				{
					Point p = new Point(data.getInt("x") + x, data.getInt("y") + y);
					Cell cell = level.table.getCell(p);
					if (cell != null)
					{
						setCount(cell, config.layerId, count);
						piece.points.Add(p);
					}
				}
			}
			pieces.Add(piece);
		}
	}

	public override List<LevelReader> getLevelReaders()
	{
		List<LevelReader> list = new List<LevelReader>();
		list.Add(readLevelInfo);
		return list;
	}

	public override void enableFeature(LevelInfo level)
	{
		level.getExtensionInfo<List<MultiLayer>>(config.levelInfoId);
	}

	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		if (level.hasExtensionInfo(config.levelInfoId))
		{
			List<AlgorithmExtension> list = new List<AlgorithmExtension>();
			list.Add(createExtension());
			return list;
		}
		return null;
	}

	protected virtual LayerFeature_AlgorithmExtension createExtension()
	{
		return new LayerFeature_AlgorithmExtension(config);
	}

	public static int getCount(Cell cell, int layerId)
	{
		int count;
		if (cell == null || !cell.layers.TryGetValue(layerId, out count))
		{
			return 0;
		}
		return count;
	}

	/// <summary>
	/// The cell blocks movement while any blocking layer is on it.
	/// </summary>
	public static void setCount(Cell cell, int layerId, int count)
	{
		if (count > 0)
		{
			cell.layers[layerId] = count;
		}
		else
		{
			cell.layers.Remove(layerId);
		}
		cell.blockMovement = false;
		foreach (int id in cell.layers.Keys)
		{
			if (blockingLayers.Contains(id))
			{
				cell.blockMovement = true;
			}
		}
	}

	/// <summary>
	/// Puts one layer of the feature with that id on the cell, when the game has that feature;
	/// info is the detonation that puts it there.
	/// </summary>
	public static bool placeLayer(Algorithm algorithm, string featureId, Point p, FigureDetonation info = null)
	{
		LayerFeature feature = FeatureManager.Instance.getFeature(featureId) as LayerFeature;
		if (feature == null)
		{
			return false;
		}
		LayerFeature_AlgorithmExtension extension = algorithm.getExtension<LayerFeature_AlgorithmExtension>(feature.extensionId);
		return extension != null && extension.addLayer(p, 1, info);
	}

	public class Config
	{
		public string featureName;
		public string levelInfoField;
		public bool blocking;
		public bool permanent;
		public int layerId;
		public int levelInfoId;
		public int extensionId;
		/// <summary>
		/// Null when no task counts the layer.
		/// </summary>
		public AimInfo aim;
		public bool wholePieces;
		/// <summary>
		/// The solver's weights: a layer made is worth less than nothing, one taken off is worth one.
		/// </summary>
		public LayerInfo solverInfo = new LayerInfo { solverScoreCreate = -1, solverScoreRemove = 1 };
	}
}
