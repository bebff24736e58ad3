/*
 * Timer variant "Timer5" with a red fruit. The config goes through TimerFruitFeature's typed
 * setConfig, which keeps it for the shared init.
 */
using UnityEngine;

public class TimerFruit5Feature : TimerFruitFeature
{
	#region info

	public const string FeatureName = "Timer5";
	public const string LevelInfoField = "timer5";

	public override void init()
	{
		TimerFruitConfig config = new TimerFruitConfig();
		config.featureName = TimerFruit5Feature.FeatureName;
		config.levelInfoField = LevelInfoField;
		config.fruitColor = StandartFruitColor.Red;
		
		base.setConfig(config);
		base.init();
	}
	#endregion info
}
