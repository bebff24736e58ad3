/*
 * Counts down every timer fruit on the board after each detonation that the player started. A
 * fruit's count is read from its lineDirection through a static reverse lookup. The start hook
 * arms the countdown. The finish hook lowers each timer fruit's count and queues a count-change
 * state. When a count reaches zero, the hook forces a loss and queues a detonation that swaps in a
 * normal fruit of the same colour. All queued states run after the last planned task.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerFruit_AlgorithmExtension : CustomFruit_AlgorithmExtension
{
	/// <summary>
	/// The reverse lookup is built once and shared by every instance. TimerFruitFeature.init must
	/// already have filled timerLineDirections.
	/// </summary>
	public TimerFruit_AlgorithmExtension() : base(getFruitConfig())
	{
		if (lineDirectionToCount == null)
		{
			lineDirectionToCount = new Dictionary<int, int>();
			for (int i = 0; i <= TimerFruitFeature.TIMER_MAX; ++i)
			{
				lineDirectionToCount[TimerFruitFeature.timerLineDirections[i]] = i;
			}
		}
	}

	static CustomFruit_Config getFruitConfig()
	{
		CustomFruit_Config config = new CustomFruit_Config();
		config.allowDetonation = true;
		config.detonateAsNeigboor = false;
		config.extensionId = TimerFruitFeature.timerFruitExtensionId;
		config.featureName = "TimerFruit";
		config.fruitType = TimerFruitFeature.timerFruitType;
		config.removeBottomLayers = true;
		config.allowAutoReplacement = true;
		config.aim = FeatureManager.Instance.getTaskTypeByName("AimFruits");
		config.taskTag_color = true;

		return config;
	}
	
	/// <summary>
	/// Turns a fruit's line direction back into its count, for example the id at
	/// timerLineDirections[4] gives 4. A direction missing from the table gives 10, one above
	/// TIMER_MAX.
	/// </summary>
	static public int getFruitTimerCount(Fruit f)
	{
		int lineDirection = f.lineDirection;
		if (lineDirectionToCount.ContainsKey(lineDirection))
			return lineDirectionToCount[lineDirection];
			
		return 10;
	}
	
	/// <summary>
	/// Counts of 10 or more are clamped to the TIMER_MAX direction. The caller clamps counts below
	/// zero to 0 before calling.
	/// </summary>
	static public int getLineDirectionsByCount(int count)
	{
		if (count < TimerFruitFeature.timerLineDirections.Count)
			return TimerFruitFeature.timerLineDirections[count];
			
		return TimerFruitFeature.timerLineDirections[TimerFruitFeature.TIMER_MAX];
	}
	
	// HOOKS

	const int QuantityUpdateDuration = 150;
	const int TimerDetonateDuration = 2000;
	const int TimerSimpleDetonateDuration = 200;
	const int TimerDetonateDelay = 100;
	
	static Dictionary<int, int> lineDirectionToCount = null;
	
	#region HookDetonate
	/// <summary>
	/// Only a detonation started by the player arms the countdown. Cascades do not, so a timer goes
	/// down at most once per armed cycle.
	/// </summary>
	protected virtual void hook_detonateEverything_start(bool user_iniated)
	{
		if (user_iniated)
		{
			is_going_to_fly = true;
			timer_exploded = false;
		}
	}
	
	/// <summary>
	/// Set by the start hook and cleared by the finish hook. timer_exploded lets only one zeroed
	/// timer per cycle use the erase-moves detonation.
	/// </summary>
	bool is_going_to_fly;
	bool timer_exploded;
	
	protected virtual bool hook_detonateEverything_finish(bool has_something_detonated)
	{
		if (is_going_to_fly && has_something_detonated)
		{
			is_going_to_fly = false;
			bool fruit_found = false;
			
			int fruit_type = TimerFruitFeature.timerFruitType;
			List<StateChange> tasks = new List<StateChange>();
			
			algorithm.table.forEach((Cell cell, Point point) => {
				if (cell != null && cell.fruit != null && cell.fruit.type == fruit_type)
				{
					// Examples: count 3 becomes 2. A fruit at 0 goes to -1 and is clamped back to
					// 0. A fruit with an unknown direction goes from 10 to 9.
					int timerCount = getFruitTimerCount(cell.fruit);
					timerCount--;
					if (timerCount < 0)
						timerCount = 0;

					core.solver.addTimerFruitInfo(timerCount);
					fruit_found = true;
					
					TimerFruit_AnimationInfo info = new TimerFruit_AnimationInfo();
					info.newCount = timerCount;
					info.newLineDirection = getLineDirectionsByCount(timerCount);

					// The model gets the new direction right away, and the animation info carries
					// the same count so the label can catch up later.
					cell.fruit.lineDirection = info.newLineDirection;
					StateChange change = StateChange.create(TimerFruitFeature.StateChangeQuantity, point,
						QuantityUpdateDuration, 0, cell.fruit.ID, info, true);
					tasks.Add(change);
					
					// Replacement is a plain fruit of the same colour, type Normal, line direction 0.
					Fruit new_fruit = new Fruit(algorithm.NextID, cell.fruit.color, StandartFruitType.Normal, 0);
					
					// At zero the game is forced to a loss, and the timer fruit is replaced by the
					// normal fruit built just above.
					if (timerCount == 0)
					{
						core.solver.solverForceLose();
						
						StateChange destroy = null;
						// The first zeroed timer, when moves are left, gets the long 2000
						// detonation that erases the moves. Any later one, or any with no moves
						// left, gets the 200 detonation. Both are delayed by 100.
						if (core.game_status.moves > 0 && !timer_exploded)
						{
							timer_exploded = true;
							destroy = StateChange.create(TimerFruitFeature.StateDetonateAndEraseMoves, point, 
							                             TimerDetonateDuration, TimerDetonateDelay, cell.fruit.ID, new_fruit, true);
						}
						else
						{
							destroy = StateChange.create(TimerFruitFeature.StateDetonate, point, 
							                             TimerSimpleDetonateDuration, TimerDetonateDelay, cell.fruit.ID, new_fruit, true);
						}

						// The board gets the replacement now. The queued change still holds the
						// old fruit ID so the animation can find the old sprite.
						cell.fruit = new_fruit;
						tasks.Add(destroy);
					}
				}
			});
			
			if (tasks.Count > 0)
			{
				// The changes are queued after the last planned task, so the count updates play
				// after the detonation that armed them.
				int lastTaskEnd = algorithm.taskPlanner.getLastTaskEndTime();
				algorithm.taskPlanner.addTasksWithDelayAsLastTimeframe(lastTaskEnd, tasks);
			}

			// True when any timer fruit was found, even if no count reached zero.
			return fruit_found;
		}
		// This path runs when the hook was not armed or nothing detonated. The flag is reset
		// either way so a stale arm cannot carry over.
		is_going_to_fly = false;
		return false;
	}

	public override List<AnimationExtension> getAnimationExtensions()
	{
		List<AnimationExtension> list = new List<AnimationExtension>();
		list.Add(new TimerFruit_BasicAnimation(config));
		return list;
	}

	public override List<DetonationStartCallback> getDetonationStartCallbacks()
	{
		List<DetonationStartCallback> list = base.getDetonationStartCallbacks();
		if (list == null)
			list = new List<DetonationStartCallback>();

		list.Add(new DetonationStartCallback(this.hook_detonateEverything_start));
		return list;
	}

	public override List<DetonationFinishedCallback> getDetonationFinishedCallbacks()
	{
		List<DetonationFinishedCallback> list = base.getDetonationFinishedCallbacks();
		if (list == null)
			list = new List<DetonationFinishedCallback>();

		list.Add(new DetonationFinishedCallback(this.hook_detonateEverything_finish));
		return list;
	}
	#endregion HookDetonate
}
