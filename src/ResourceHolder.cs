using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A set of image files ("res/.../name.png") loaded together as sprites.
/// </summary>
public class ResourceHolder
{
	private List<string> files = new List<string>();

	private Dictionary<string, Sprite> textures = new Dictionary<string, Sprite>();

	public void addFile(string path)
	{
		if (path != null && !files.Contains(path))
		{
			files.Add(path);
		}
	}

	private void load(string path)
	{
		if (!textures.ContainsKey(path))
		{
			string resource = System.IO.Path.ChangeExtension(path, null);
			textures[path] = Resources.Load<Sprite>(resource);
		}
	}

	/// <summary>
	/// Loads every file added so far, reporting the share done.
	/// </summary>
	public LoadingTask getLoadTask()
	{
		return new LoadingTaskSimple(delegate (CallbackPercents percents, CallbackVoid callback) {
			for (int i = 0; i < files.Count; i++)
			{
				load(files[i]);
				percents((i + 1) * 100 / files.Count);
			}
			callback();
		});
	}

	public void loadSync()
	{
		foreach (string path in files)
		{
			load(path);
		}
	}

	/// <summary>
	/// The loaded sprite, or null when the file is not loaded (or there is none, as for a level
	/// without background).
	/// </summary>
	public Sprite getTexture(string path)
	{
		Sprite sprite = null;
		if (path != null) textures.TryGetValue(path, out sprite);
		return sprite;
	}

	/// <summary>
	/// Drops the loaded sprites; the files stay listed for the next load.
	/// </summary>
	public void unload()
	{
		foreach (Sprite sprite in textures.Values)
		{
			Resources.UnloadAsset(sprite);
		}
		textures.Clear();
	}
}
