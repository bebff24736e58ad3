/*
 * Timer variant "Timer1" with a green fruit. The config goes through TimerFruitFeature's typed
 * setConfig, which keeps it for the shared init.
 */
using UnityEngine;

public class TimerFruit1Feature : TimerFruitFeature
{
	#region info

	public const string FeatureName = "Timer1";
	public const string LevelInfoField = "timer1";

	public override void init()
	{
		TimerFruitConfig config = new TimerFruitConfig();
		config.featureName = TimerFruit1Feature.FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitColor = StandartFruitColor.Green;
		
		base.setConfig(config);
		base.init();
	}
	#endregion info
}
