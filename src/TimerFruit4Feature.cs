/*
 * Timer variant "Timer4" with an orange fruit. The config goes through TimerFruitFeature's typed
 * setConfig, which keeps it for the shared init.
 */
using UnityEngine;

public class TimerFruit4Feature : TimerFruitFeature
{
	#region info

	public const string FeatureName = "Timer4";
	public const string LevelInfoField = "timer4";

	public override void init()
	{
		TimerFruitConfig config = new TimerFruitConfig();
		config.featureName = TimerFruit4Feature.FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitColor = StandartFruitColor.Orange;
		
		base.setConfig(config);
		base.init();
	}
	#endregion info
}
