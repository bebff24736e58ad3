/*
 * Moves a swiped fruit sprite to the target point on SwipeForward or SwipeBackward states,
 * removing the hint arrow and playing the in or out sound.
 */
using UnityEngine;

public class SwipeTask : BasicAnimationExtension {
    CoreShuffleMatch3Prefab sounds;

    public override void init() {
        sounds = parent.getExtensionPrefab<CoreShuffleMatch3Prefab>("CoreShuffleMatch3");
    }

    void onStart(StateChange change, SwipeType type) {
        // The move uses 80% of the state's duration; for example, 0.3 becomes 0.24.
        float duration = change.durationTime * 0.8f;
        parent.removeHintArrow();

        var point = (Point)(change.argument as PointPtr);
        var fruit_texture = parent.getTableSprite(change.textureId);
        // A missing sprite skips the move, but the sound still plays.
        if (fruit_texture != null) {
            var fake_node = fruit_texture.node;
            var position = parent.pointToPoint(point);
            var moveSwipe = UTweenAction.MoveTo(duration, position);

            // Earlier position tweens on the node are stopped so that the swipe move is the only
            // one acting on it.
            tween.stopAllActionsByField(fake_node, UTweenAction.Field.Position);
            tween.runAction(fake_node, moveSwipe);
        }

        if (type == SwipeType.Forward) {
            SoundManager.playEffect(sounds.Sound_SwipeIn);
        } else {
            SoundManager.playEffect(sounds.Sound_SwipeOut);
        }
    }

    void onSwipe(StateChange change) {
        var newState = change.newState;

        if (newState == CoreStates.SwipeForward) {
            onStart(change, SwipeType.Forward);
        } else if (newState == CoreStates.SwipeBackward) {
            onStart(change, SwipeType.Backward);
        }
    }

    public override void registerStateListeners(StateRouter router) {
        router.registerNewStateListener(CoreShuffleMatch3.StateZone, CoreStateTags.Swipe, new StateListener(onSwipe));
    }
}
