/*
 * Timer variant "Timer3" with a violet fruit. The config goes through TimerFruitFeature's typed
 * setConfig, which keeps it for the shared init.
 */
using UnityEngine;

public class TimerFruit3Feature : TimerFruitFeature
{
	#region info

	public const string FeatureName = "Timer3";
	public const string LevelInfoField = "timer3";

	public override void init()
	{
		TimerFruitConfig config = new TimerFruitConfig();
		config.featureName = TimerFruit3Feature.FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitColor = StandartFruitColor.Violet;
		
		base.setConfig(config);
		base.init();
	}
	#endregion info
}
