/*
 * Draws timer fruits and plays their three states. Its fruit creator adds a UILabel that shows the
 * count read from the fruit's line direction. One router listener sends each state change to
 * onDetonate. A count change rewrites the label. A detonation pops the old sprite out and the
 * replacement in. The erase-moves detonation flies the sprite to the moves panel and then sets
 * moves to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerFruit_BasicAnimation : CustomFruit_BasicAnimation
{
	TimerFruit_Prefab tf_prefab;
	
	public TimerFruit_BasicAnimation(CustomFruit_Config config) : base(config)
	{
	}
	
	public override void init()
	{
		base.init();
		// tf_prefab holds the label prefab and outline colours that createFruitTimer uses.
		tf_prefab = prefab as TimerFruit_Prefab;
	}
	
	void setFruitCount(TableSprite sp, int count)
	{
		if (sp != null && sp.sprite != null)
		{
			UILabel label = sp.sprite.GetComponentInChildren<UILabel>();
			if (label != null)
				label.text = count.ToString();
		}
	}
	
	TableSprite createFruitTimer(Fruit fruit, Point p, DrawZone zone)
	{
		// Handles only the timer fruit type and returns null for every other fruit.
		if (fruit.type == fruitType)
		{
			TableSprite ts = base.createFruit(fruit, p, zone);
			if (ts != null)
			{
				int fruitCount = TimerFruit_AlgorithmExtension.getFruitTimerCount(fruit);
				
				GameObject go = NGUITools.AddChild(ts.sprite.gameObject, tf_prefab.prefabLabel);
				UILabel label = go.GetComponent<UILabel>();
				// The label is 70% by 60% of the sprite and sits 10% of the sprite's height below
				// centre. For a 100 by 100 sprite that is 70 by 60 at y = -10.
				label.width = Mathf.RoundToInt(ts.sprite.width * 0.7f);
				label.height = Mathf.RoundToInt(ts.sprite.height * 0.6f);
				
				label.transform.localPosition = new Vector3(0, -ts.sprite.height * 0.1f, 0);
				
				label.effectColor = tf_prefab.getTimerOutlineColor(fruit);
				// One depth level above the fruit so the number draws on top of it.
				label.depth = ts.sprite.depth + 1;
				
				setFruitCount(ts, fruitCount);
			}
			
			return ts;
		}
		
		return null;
	}
	
	public override List<FruitSpriteCreator> getFruitCreators()
	{
		List<FruitSpriteCreator> creators = new List<FruitSpriteCreator>();
		creators.Add(createFruitTimer);

		return creators;
	}


	void changeQuantity(StateChange state)
	{
		TableSprite target = parent.getTableSprite(state.textureId);
		if (target == null)
			return;

		// The argument is the TimerFruit_AnimationInfo that the countdown hook attached to this
		// state.
		TimerFruit_AnimationInfo info = state.argument as TimerFruit_AnimationInfo;

		setFruitCount(target, info.newCount);
	}

	void hideFruit(int ft_id)
	{
		parent.releaseTableSprite(ft_id);
			
		TableSprite timer_sprite = parent.getTableSprite(ft_id);
		if (timer_sprite != null)
		{
			// HIDE_TIME is 0.72 × 0.41 = 0.2952. The sprite shrinks to 0.01 in half of that while
			// fading over all of it, and is then removed from its parent.
			float ANIM_TIME = 0.720f;
			float HIDE_TIME = ANIM_TIME * 0.41f;

			tween.stopAllActionsByField(timer_sprite.node, UTweenAction.Field.Scale);
			tween.stopAllActionsByField(timer_sprite.node, UTweenAction.Field.AlphaWidget);
			tween.runAction(timer_sprite.node, UTweenAction.ScaleTo(HIDE_TIME * 0.5f, 0.01f), 0);
			tween.runAction(timer_sprite.node, UTweenAction.FadeToWidget(HIDE_TIME, 0.0f).then( UTweenAction.RemoveFromParent() ), 0);
		}
	}

	void placeNewFruit(StateChange state)
	{
		Fruit changeTo = state.argument as Fruit;
		if (changeTo != null)
		{
			Point point = state.point;
			// The replacement fruit from the state change gets a new sprite at the same point.
			TableSprite nextTS = parent.createFruit(changeTo, point, DrawZone.Default);
			
			runShowAnimation(nextTS);
		}
	}
	
	#region ShowAnimation

	void runShowAnimation(TableSprite ft)
	{
		float ANIM_TIME = 0.720f;
		// The new sprite starts invisible at 0.01 scale, then fades in and grows to full size over
		// 0.2952.
		float SHOW_TIME = ANIM_TIME * 0.41f;

		ft.node.setAlphaWidget(0.0f);
		float toScale = 1.0f;
		ft.node.setScale(new Vector2(0.01f, 0.01f));
		
		tween.stopAllActionsByField(ft.node, UTweenAction.Field.Scale);
		tween.runAction(ft.node, UTweenAction.FadeToWidget(SHOW_TIME, 1.0f), 0);
		tween.runAction(ft.node, UTweenAction.ScaleTo(SHOW_TIME, toScale), 0);
	}
	#endregion ShowAnimation
	
	/// <summary>
	/// Plain detonation: the old sprite is hidden first, then the replacement is placed.
	/// </summary>
	void detonateTimer(StateChange state)
	{
		hideFruit(state.textureId);
		placeNewFruit(state);
	}

	void eraseMoves()
	{
		// Subtracts all remaining moves, which leaves zero.
		parent.game_status.subtractMoves(parent.game_status.moves);
	}

	void detonateTimerAndEraseMoves(StateChange state)
	{
		// With no sprite to fly, moves are erased and the fruit is swapped straight away.
		TableSprite fruit = parent.getTableSprite(state.textureId);
		if (fruit == null)
		{
			eraseMoves();
			placeNewFruit(state);
			hideFruit(state.textureId);
			return;
		}

		// The moves label's world position is turned into scoreZone local space, and the sprite is
		// moved under scoreZone, so the move target and the sprite use the same coordinates.
		Vector3 movesPosition = parent.movesLabel.transform.position;
		movesPosition = parent.scoreZone.transform.InverseTransformPoint(movesPosition);

		fruit.sprite.transform.parent = parent.scoreZone.transform;
		NGUITools.MarkParentAsChanged(fruit.sprite.gameObject);

		// The replacement appears at once. Moves are erased and the old sprite hidden only when
		// the flight ends, after half the state's duration.
		placeNewFruit(state);
		flyToMovesPanel(state.durationTime * 0.5f, fruit, new Vector2(movesPosition.x + 65, movesPosition.y), () =>
		{
			eraseMoves();
			hideFruit(state.textureId);
		});
	}

	void flyToMovesPanel(float time, TableSprite sp, Vector2 end_position, CallbackVoid callback)
	{
		// The sprite moves for the whole time. After a 20% delay it grows to 2x over the other 80%
		// and then runs the callback. With time 1.0 that is a 0.2 wait and a 0.8 scale.
		float spawnExplodeTimePercent = 0.2f;

		tween.runAction(sp.node, UTweenAction.MoveTo(time, end_position), 0);
		tween.runAction(sp.node, UTweenAction.DelayTime(time * spawnExplodeTimePercent)
							.then(UTweenAction.ScaleTo(time * (1 - spawnExplodeTimePercent), 2f))
							.then(UTweenAction.CallFunc(callback)), 0);
	}

	/// <summary>
	/// State values that match none of the three branches are ignored.
	/// </summary>
	void onDetonate(StateChange change)
	{
		if (change.newState == TimerFruitFeature.StateChangeQuantity)
		{
			changeQuantity(change);
		}
		else if (change.newState == TimerFruitFeature.StateDetonate)
		{
			detonateTimer(change);
		}
		else if (change.newState == TimerFruitFeature.StateDetonateAndEraseMoves)
		{
			detonateTimerAndEraseMoves(change);
		}
	}

	#region States

	public override void registerStateListeners(StateRouter router)
	{
		// One listener for the timer zone and tag receives all three timer states.
		router.registerNewStateListener(TimerFruitFeature.StateZone, TimerFruitFeature.StateTag, onDetonate);
	}

	#endregion States
}
