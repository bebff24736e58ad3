/// <summary>
/// A level's settings for one auto-create feature.
/// </summary>
public class AutoCreateFruits_LevelInfo
{
	public bool hasFeature;

	public float probability;

	public bool on_start;
}
