using UnityEngine;

public class LevelAimIcon : MonoBehaviour
{
	/// <summary>
	/// The icon of a level's goal.
	/// </summary>
	public static Sprite getIcon(AimList tasks)
	{
		return GlobalIconStorage.Instance.aimFlyIcons.getIcon(tasks.getGeneralAimInfo().getIconName());
	}
}
