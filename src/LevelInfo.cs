using System.Collections.Generic;

/// <summary>
/// A parsed level, shared by every game played on it. Reads the level JSON that the collection
/// holds: the core keys here, then every feature's readers in feature order.
/// </summary>
public class LevelInfo
{
	private static int lastExtensionId = 0;

	public int levelId;

	public Collection collection;

	/// <summary>
	/// A levelResources path.
	/// </summary>
	public string background;

	public int moves;

	/// <summary>
	/// How many colours the board spawns.
	/// </summary>
	public int colors;

	/// <summary>
	/// The board as the level starts it; fruits in it have ID 0.
	/// </summary>
	public Table table;

	public AimList tasks;

	private Dictionary<int, object> extensionInfos = new Dictionary<int, object>();

	public LevelInfo(Collection collection, int levelId)
	{
		this.collection = collection;
		this.levelId = levelId;
		JSONObject json = collection.getLevelJSON(levelId);
		background = json.getString("background");
		moves = json.getInt("moves");
		colors = json.hasKey("colors") ? json.getInt("colors") : StandartCombinations.allowedColors.Count;
		table = readTable(json.getObject("table"));
		tasks = new AimList(json.getObject("tasks"));
		foreach (LevelReader reader in FeatureManager.Instance.getLevelReaders())
		{
			reader(this, json);
		}
	}

	/// <summary>
	/// {"width", "height", "cells": [{"x", "y", "hole", "fruit": {"type", "color", "line"}}]} with
	/// the names of the features' maps; a cell not listed is there and empty.
	/// </summary>
	private static Table readTable(JSONObject json)
	{
		FeatureManager fm = FeatureManager.Instance;
		Table table = new Table(json.getInt("width"), json.getInt("height"));
		for (int x = 0; x < table.width; x++)
		{
			for (int y = 0; y < table.height; y++)
			{
				table.setCell(new Point(x, y), new Cell());
			}
		}
		JSONArray cells = json.getArray("cells");
		for (int i = 0; cells != null && i < cells.Count; i++)
		{
			JSONObject data = cells.getObject(i);
			Point p = new Point(data.getInt("x"), data.getInt("y"));
			if (data.getBool("hole"))
			{
				table.setCell(p, null);
				continue;
			}
			JSONObject fruit = data.getObject("fruit");
			if (fruit != null)
			{
				int type = fruit.hasKey("type") ? fm.getFruitTypeMap()[fruit.getString("type")] : StandartFruitType.Normal;
				int color = fruit.hasKey("color") ? fm.getColorsMap()[fruit.getString("color")] : 0;
				int line = fruit.hasKey("line") ? fm.getFruitLineDirectionMap()[fruit.getString("line")] : 0;
				table.getCell(p).fruit = new Fruit(0, color, type, line);
			}
		}
		return table;
	}

	/// <summary>
	/// A copy for one game: infos created on it stay in that game, the level's own are shared.
	/// </summary>
	public LevelInfo copyForGame()
	{
		LevelInfo copy = (LevelInfo)MemberwiseClone();
		copy.extensionInfos = new Dictionary<int, object>(extensionInfos);
		return copy;
	}

	public static int getExtensionID()
	{
		return ++lastExtensionId;
	}

	/// <summary>
	/// The level's info for that extension id, created on first use.
	/// </summary>
	public T getExtensionInfo<T>(int id) where T : new()
	{
		object info;
		if (!extensionInfos.TryGetValue(id, out info))
		{
			info = new T();
			extensionInfos[id] = info;
		}
		return (T)info;
	}

	public bool hasExtensionInfo(int id)
	{
		return extensionInfos.ContainsKey(id);
	}
}
