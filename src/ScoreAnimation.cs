/*
 * Shows a floating score label for each ShowScore state and adds its score to the game status when
 * the animation starts. The label is created from the prefab in the score zone and colored from
 * the fruit. Two tweens then scale and move it side by side.
 */
using UnityEngine;

public class ScoreAnimation : BasicAnimationExtension {

    CoreShuffleMatch3Prefab assets;

    public override void init() {
        assets = parent.getExtensionPrefab<CoreShuffleMatch3Prefab>("CoreShuffleMatch3");
    }

    void onStart(StateChange state) {
        ScorePoint scorePoint = state.argument as ScorePoint;
        float duration = state.durationTime;

        int score = scorePoint.score;
        parent.game_status.addScore(score);

        Fruit fruit = scorePoint.colorFromFruit;
        UTweenable animated = createScoreLabel(score, scorePoint.point, fruit);
        animated.setScale(new Vector2(0, 0));

        //Сначала анимация раздувания надписи
        tween.runAction(animated, UTweenAction.Ease(Easing.EaseElasticOut,
                                                    UTweenAction.ScaleTo(0.85f * duration, 1)
                                                ).then(
                                UTweenAction.ScaleTo(0.115f * duration, 0)));

        //а потом взлетает, удждаётся и сдувается
        tween.runAction(animated, UTweenAction.MoveBy(duration, new Vector2(0, parent.cell_size)).then(
                            UTweenAction.RemoveFromParent()));
    }

    UTweenable createScoreLabel(int score, Point where, Fruit fruit) {
        var obj = NGUITools.AddChild(parent.scoreZone.gameObject, assets.Prefab_Score);
        var label = obj.GetComponent<UILabel>();
        var animated = obj.GetComponent<UTweenable>();
        label.depth = 600;
        ScoreColor color = parent.getFruitColor(fruit);
        label.text = score.ToString();
        label.color = color.text;
        label.effectColor = color.shadow;
        var screen = parent.pointToPoint(where);
        animated.setPosition(screen);
        return animated;
    }

    void onAction(StateChange change) {
        var newState = change.newState;

        if (newState == CoreStates.ShowScore) {
            onStart(change);
        }
    }

    public override void registerStateListeners(StateRouter router) {
        router.registerNewStateListener(CoreShuffleMatch3.StateZone, CoreStateTags.Score, new StateListener(onAction));
    }
}
