using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Icons by name: levelIcons for the map's level nodes (task type names, "Default", "Boss"),
/// aimFlyIcons for the aims that fly to the score panel (AimPart.getIconName()).
/// </summary>
public class GlobalIconStorage
{
	public class IconSet
	{
		readonly string folder;
		readonly Dictionary<string, Sprite> icons = new Dictionary<string, Sprite>();

		public IconSet(string folder)
		{
			this.folder = folder;
		}

		/// <summary>
		/// Null when no icon has that name.
		/// </summary>
		public Sprite getIcon(string name)
		{
			Sprite icon;
			if (!icons.TryGetValue(name, out icon))
			{
				icon = Resources.Load<Sprite>(folder + name);
				icons[name] = icon;
			}
			return icon;
		}
	}

	public readonly IconSet levelIcons = new IconSet("icons/level/");
	public readonly IconSet aimFlyIcons = new IconSet("icons/aim/");

	static GlobalIconStorage instance;
	public static GlobalIconStorage Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GlobalIconStorage();
			}
			return instance;
		}
	}
}
