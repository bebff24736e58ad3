/*
 * Sets up the blue timer fruit under the name "Timer6". Its feature name, level field and colour
 * go into a config, which is set before the base init runs.
 */
using UnityEngine;

public class TimerFruit6Feature : TimerFruitFeature
{
	#region info

	public const string FeatureName = "Timer6";
	public const string LevelInfoField = "timer6";

	public override void init()
	{
		TimerFruitConfig config = new TimerFruitConfig();
		config.featureName = TimerFruit6Feature.FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitColor = StandartFruitColor.Blue;
		
		base.setConfig(config);
		base.init();
	}
	#endregion info
}
