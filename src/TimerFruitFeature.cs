/*
 * Shared base for the timer fruit variants. The first init of any variant sets up the static ids:
 * one fruit type, ten line-direction ids, the extension ids and a state zone with three states.
 * Later variants reuse them. A fruit's remaining count is stored as one of these line directions.
 * Each variant gets a template at count TIMER_MAX and its own auto-create extension, while one
 * TimerFruit_AlgorithmExtension per level handles the countdown.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerFruitFeature : AutoCreateFruitsFeature
{
	#region NewFruit
	static public int timerFruitType;
	static public int timerFruitExtensionId;
	public static int levelInfoExtensionId;

	#region NewStates
	public static StateId stateId;
	public static int StateZone;
	public static int StateTag;
	public static int StateChangeQuantity;
	public static int StateDetonate;
	public static int StateDetonateAndEraseMoves;
	#endregion NewStates

	/// <summary>
	/// Null means the one-time static setup has not run yet. Entry i is the line-direction id that
	/// stands for count i.
	/// </summary>
	public static List<int> timerLineDirections = null;
	public class TimerFruitConfig : Config
	{
		public int fruitColor;
	}


	TimerFruitConfig timerConfig;
	/// <summary>
	/// Hides the base setConfig for this type so the typed config is kept. init reads it to build
	/// the fruit template.
	/// </summary>
	protected void setConfig(TimerFruitConfig config)
	{
		this.timerConfig = config;
		base.setConfig(config);
	}
	
	public class TimerExtensionRegistration
	{
		public bool registered = false;
	}

	/// <summary>
	/// The highest count. New timer fruits start at this count, and counts run down to 0.
	/// </summary>
	public const int TIMER_MAX = 9;
	protected TimerFruitFeature():base()
	{
	}
	
	public override void init()
	{
		if (timerLineDirections == null)
		{
			timerLineDirections = new List<int>();
			// The loop is inclusive, so it creates TIMER_MAX + 1 = 10 ids for counts 0 through 9.
			for (int i = 0; i <= TIMER_MAX; ++i)
			{
				timerLineDirections.Add(FruitLineDirection.getId());
			}

			timerFruitType = FruitType.getId();
			Fruit.registerColorFruitType(timerFruitType);

			timerFruitExtensionId = AlgorithmExtension.assignExtensionID();
			levelInfoExtensionId = LevelInfo.getExtensionID();

			stateId = StateId.create();
			StateZone = stateId.zone;

			StateTag = stateId.createTag();

			StateChangeQuantity = stateId.createState(StateTag);
			StateDetonate = stateId.createState(StateTag);
			StateDetonateAndEraseMoves = stateId.createState(StateTag);

		}
		
		// Requires setConfig to have run first, otherwise timerConfig is null.
		timerConfig.fruitTemplate = new Fruit(0, timerConfig.fruitColor, timerFruitType, timerLineDirections[TIMER_MAX]);
		
		base.init();
	}

	public override Dictionary<string, int> getFruitTypeMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		data.Add("Timer", timerFruitType);
		return data;
	}
	
	public override Dictionary<string, int> getFruitLineDirectionMap()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		
		// Starts at 1, so the names are "Timer1" to "Timer9" and count 0 has no name in the map.
		for (int i = 1; i <= TIMER_MAX; ++i)
		{
			data["Timer" + i] = timerLineDirections[i];
		}
		
		return data;
	}
	
	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level)
	{
		if (level.hasExtensionInfo(config.levelInfoId))
		{
			List<AlgorithmExtension> list = new List<AlgorithmExtension>();
	        list.Add(new AutoCreateFruits_AlgorithmExtension(timerConfig));
			
			// The registration record is read under one static id shared by every timer variant.
			// Only the first variant whose extensions are asked for adds the countdown extension.
			// For example, a level with timer1 and timer3 gets two auto-create extensions but only
			// one countdown extension.
			TimerExtensionRegistration reg = level.getExtensionInfo<TimerExtensionRegistration>(levelInfoExtensionId);
			if (reg.registered == false)
			{
				list.Add(new TimerFruit_AlgorithmExtension());
				reg.registered = true;
			}
			
            return list;
		}
		
		// Returns null, not an empty list, when the level has no data for this variant.
		return null;
	}

	#endregion NewFruit
}
