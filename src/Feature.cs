using System.Collections.Generic;

/// <summary>
/// A board feature: its name maps, level readers and per-game extensions. Every member may be
/// left as is; null means "nothing".
/// </summary>
public class Feature
{
	protected Feature()
	{
	}

	public virtual string getId()
	{
		return GetType().Name;
	}

	/// <summary>
	/// Runs once, when the feature is added to FeatureManager.
	/// </summary>
	public virtual void init()
	{
	}

	/// <summary>
	/// Turns the feature on for a level that does not name it.
	/// </summary>
	public virtual void enableFeature(LevelInfo level)
	{
	}

	public virtual Dictionary<string, int> getFruitTypeMap()
	{
		return null;
	}

	public virtual Dictionary<string, int> getFruitLineDirectionMap()
	{
		return null;
	}

	public virtual Dictionary<string, int> getColorsMap()
	{
		return null;
	}

	public virtual List<LevelReader> getLevelReaders()
	{
		return null;
	}

	public virtual List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		return null;
	}
}
