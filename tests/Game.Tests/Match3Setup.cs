/// <summary>
/// Runs Match3Config.init once per test process (features, task types and ids are process-wide).
/// </summary>
public static class Match3Setup
{
	static readonly object gate = new object();

	public static void init()
	{
		lock (gate)
		{
			if (FeatureManager.Instance.getTaskTypeByName("AimFruits") == null)
				Match3Config.init();
		}
	}
}
