/*
 * Timer variant "Timer2" with a yellow fruit. The config goes through TimerFruitFeature's typed
 * setConfig, which keeps it for the shared init.
 */
using UnityEngine;

public class TimerFruit2Feature : TimerFruitFeature
{
	#region info

	public const string FeatureName = "Timer2";
	public const string LevelInfoField = "timer2";

	public override void init()
	{
		TimerFruitConfig config = new TimerFruitConfig();
		config.featureName = TimerFruit2Feature.FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitColor = StandartFruitColor.Yellow;
		
		base.setConfig(config);
		base.init();
	}
	#endregion info
}
