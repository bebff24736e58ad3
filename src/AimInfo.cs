/// <summary>
/// A task type with its texts; id is assigned by FeatureManager.registerTaskType.
/// </summary>
public class AimInfo
{
	public int id;

	public string taskTypeName;

	public string description;

	public string doneText;

	public string loseTextSome;

	/// <summary>
	/// The lose text with a {count} placeholder.
	/// </summary>
	public string loseTextCount;

	/// <summary>
	/// The solver's weight of one collected item.
	/// </summary>
	public float hardness;

	public static AimInfo create(string taskTypeName, string description, string doneText, string loseTextSome, string loseTextCount, float hardness)
	{
		AimInfo info = new AimInfo();
		info.taskTypeName = taskTypeName;
		info.description = description;
		info.doneText = doneText;
		info.loseTextSome = loseTextSome;
		info.loseTextCount = loseTextCount;
		info.hardness = hardness;
		return info;
	}
}
