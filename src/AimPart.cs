using System.Collections.Generic;

/// <summary>
/// One aim of a level: collect remaining items of taskType with taskTag (0 is any tag; for
/// AimFruits the tag is a colour). remaining drives the game, visualRemaining is the count shown.
/// </summary>
public class AimPart
{
	public int partId;

	/// <summary>
	/// The slot showing this part, or the last one that showed it; -1 before it is shown.
	/// </summary>
	public int slotId = -1;

	public int taskType;

	public int taskTag;

	public int remaining;

	public int visualRemaining;

	/// <summary>
	/// In multitask mode, what one collected item takes from the shared count.
	/// </summary>
	public int scoreModeMultiplier = 1;

	public AimInfo aimInfo;

	public bool isFinished()
	{
		return remaining <= 0;
	}

	/// <summary>
	/// The task type name, followed by the colour name when the tag is a colour, e.g.
	/// "AimFruits_Red".
	/// </summary>
	public string getIconName()
	{
		if (taskTag == 0)
		{
			return aimInfo.taskTypeName;
		}
		foreach (KeyValuePair<string, int> pair in FeatureManager.Instance.getColorsMap())
		{
			if (pair.Value == taskTag)
			{
				return aimInfo.taskTypeName + "_" + pair.Key;
			}
		}
		return aimInfo.taskTypeName + "_" + taskTag;
	}

	public AimPart clone()
	{
		return (AimPart)MemberwiseClone();
	}
}
