using System;
using System.Collections.Generic;

/// <summary>
/// One map: its pieces, dialogs and levels, read from Resources/collections/json/col&lt;id&gt;.
/// </summary>
public class Collection
{
	public enum PieceType
	{
		Sprite,
		Level,
		Bridge,
		LevelBox,
		Cup
	}

	/// <summary>
	/// A thing on the map, in map units; anchors are fractions of the size.
	/// </summary>
	public class Piece
	{
		public PieceType type;

		public int id;

		public float x;

		public float y;

		public float width;

		public float height;

		public float anchorX;

		public float anchorY;

		public string sprite;

		public int collectionId;

		public int nextLevelId;

		public int boxStars;
	}

	public int id;

	public string country;

	public float width;

	public float height;

	public List<Piece> pieces = new List<Piece>();

	/// <summary>
	/// Keyed by the number of the level the dialog comes before.
	/// </summary>
	public Dictionary<int, Dialog> dialogs = new Dictionary<int, Dialog>();

	public ResourceHolder levelResources = new ResourceHolder();

	public ResourceHolder parallaxResources = new ResourceHolder();

	private Dictionary<int, JSONObject> levelJSON = new Dictionary<int, JSONObject>();

	private Dictionary<int, LevelInfo> levels = new Dictionary<int, LevelInfo>();

	public Collection(CollectionShort info)
	{
		id = info.id;
		country = info.country;
	}

	/// <summary>
	/// Reads {"width", "height", "pieces": [{"type", "x", "y", "width", "height", "anchorX",
	/// "anchorY", "sprite", "id", "collectionId", "nextLevelId", "boxStars"}], "dialogs":
	/// {"&lt;level&gt;": dialog}, "levels": {"&lt;level id&gt;": level}} and lists the sprites and
	/// backgrounds in the resource holders.
	/// </summary>
	public void fromJSON(JSONObject data)
	{
		width = data.getFloat("width");
		height = data.getFloat("height");
		JSONArray list = data.getArray("pieces");
		for (int i = 0; list != null && i < list.Count; i++)
		{
			JSONObject obj = list.getObject(i);
			Piece piece = new Piece();
			piece.type = (PieceType)Enum.Parse(typeof(PieceType), obj.getString("type"));
			piece.id = obj.getInt("id");
			piece.x = obj.getFloat("x");
			piece.y = obj.getFloat("y");
			piece.width = obj.getFloat("width");
			piece.height = obj.getFloat("height");
			piece.anchorX = obj.getFloat("anchorX");
			piece.anchorY = obj.getFloat("anchorY");
			piece.sprite = obj.getString("sprite");
			piece.collectionId = obj.getInt("collectionId");
			piece.nextLevelId = obj.getInt("nextLevelId");
			piece.boxStars = obj.getInt("boxStars");
			if (piece.type == PieceType.Sprite)
			{
				parallaxResources.addFile(piece.sprite);
			}
			pieces.Add(piece);
		}
		JSONObject dialogsData = data.getObject("dialogs");
		if (dialogsData != null)
		{
			foreach (string key in dialogsData.Keys)
			{
				dialogs[int.Parse(key)] = JSONObject.read<Dialog>(dialogsData.getObject(key));
			}
		}
		JSONObject levelsData = data.getObject("levels");
		if (levelsData != null)
		{
			foreach (string key in levelsData.Keys)
			{
				JSONObject level = levelsData.getObject(key);
				setLevelJSON(int.Parse(key), level);
				levelResources.addFile(level.getString("background"));
			}
		}
	}

	/// <summary>
	/// Stores a level's JSON, replacing the level read before.
	/// </summary>
	public void setLevelJSON(int levelId, JSONObject json)
	{
		levelJSON[levelId] = json;
		levels.Remove(levelId);
	}

	/// <summary>
	/// null when the collection does not hold the level.
	/// </summary>
	public JSONObject getLevelJSON(int levelId)
	{
		JSONObject json;
		levelJSON.TryGetValue(levelId, out json);
		return json;
	}

	/// <summary>
	/// The level, read on first use and kept; null when the collection does not hold it.
	/// </summary>
	public LevelInfo getLevel(int levelId)
	{
		LevelInfo level;
		if (!levels.TryGetValue(levelId, out level) && levelJSON.ContainsKey(levelId))
		{
			level = new LevelInfo(this, levelId);
			levels[levelId] = level;
		}
		return level;
	}

	public void unloadLevel()
	{
		levelResources.unload();
	}

	public void unloadParallax()
	{
		parallaxResources.unload();
	}

	public void unloadAll()
	{
		unloadLevel();
		unloadParallax();
	}
}
