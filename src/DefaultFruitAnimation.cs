using UnityEngine;

/// <summary>
/// Plays the standard pieces' detonations: a detonated fruit shrinks away and the fruit that
/// replaces it (a special piece being made, a bonus piece) appears in its cell; a bomb's first
/// blast and a special piece that the super fruit only marks pulse and stay.
/// </summary>
public class DefaultFruitAnimation : BasicAnimationExtension {
	const float PulseScale = 1.3f;

	void removeFruit(StateChange change) {
		parent.releaseTableSprite(change.textureId);
		TableSprite sprite = parent.getTableSprite(change.textureId);
		if (sprite != null) {
			tween.stopAllActionsByField(sprite.node, UTweenAction.Field.Scale);
			tween.runAction(sprite.node, UTweenAction.ScaleTo(change.durationTime, 0).then(UTweenAction.RemoveFromParent()));
		}
	}

	void pulseFruit(StateChange change) {
		TableSprite sprite = parent.getTableSprite(change.textureId);
		if (sprite != null) {
			float half = change.durationTime * 0.5f;
			tween.stopAllActionsByField(sprite.node, UTweenAction.Field.Scale);
			tween.runAction(sprite.node, UTweenAction.ScaleTo(half, parent.fruits_scale * PulseScale)
				.then(UTweenAction.ScaleTo(half, parent.fruits_scale)));
		}
	}

	void placeFruit(Fruit fruit, Point point) {
		if (fruit != null) {
			TableSprite sprite = parent.createFruit(fruit, point, DrawZone.Default);
			sprite.node.setScale(Vector2.zero);
			tween.runAction(sprite.node, UTweenAction.ScaleTo(0.2f, parent.fruits_scale));
		}
	}

	void onDetonate(StateChange change) {
		int state = change.newState;
		Default_DetonateInfo info = change.argument as Default_DetonateInfo;
		if (state == DefaultFruitStates.DetonateBomb1) {
			pulseFruit(change);
		} else if (state == DefaultFruitStates.DetonateSuperReplace) {
			Fruit replacement = change.argument as Fruit;
			if (replacement == null) {
				pulseFruit(change);
			} else {
				removeFruit(change);
				placeFruit(replacement, change.point);
			}
		} else {
			removeFruit(change);
			if (info != null) {
				placeFruit(info.replacementFruit, change.point);
			}
		}
	}

	public override void registerStateListeners(StateRouter router) {
		router.registerNewStateListener(CoreShuffleMatch3.StateZone, StateTags.Fusion, new StateListener(onDetonate));
	}
}
