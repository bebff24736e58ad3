/*
 * Animates a falling fruit for each MoveFruitDown state. It takes a new sprite for a spawned
 * fruit, or the existing one by ID, stops that sprite's running position tweens and earlier fall
 * chains, and plays one chained tween built from every path segment. Segments that end or start at
 * a portal add shrink or grow steps. Each segment ends with a hit sound, and the last one gets a
 * small bounce unless it ends diagonally.
 */
using System;
using UnityEngine;

public class FallDownAnimation : BasicAnimationExtension {
    const float MOVE_BACK = -0.05f;
    /// <summary>
    /// Set on every segment action so that a new fall can cancel a chain still running on the same
    /// node.
    /// </summary>
    const int MoveDownTag = 3399;

    CoreShuffleMatch3Prefab sounds;

    public override void init() {
        sounds = parent.getExtensionPrefab<CoreShuffleMatch3Prefab>("CoreShuffleMatch3");
    }

    void onStart(FallDownMovement info) {
        TableSprite fruit_texture = null;
        if (info.newFruit != null) {
            fruit_texture = parent.createFruit(info.newFruit, info.startPoint, DrawZone.Default);
        } else {
            fruit_texture = parent.getTableSprite(info.moveFruit.ID);
        }

        // If no sprite exists for the moved fruit, the state is ignored.
        if (fruit_texture != null) {
            var fake_node = fruit_texture.node;
            tween.stopAllActionsByField(fake_node, UTweenAction.Field.Position);
            tween.stopAllActionsByTag(fake_node, MoveDownTag);

            UTweenAction chain = null;
            for (int i = 0; i < info.segments.Count; i++) {
                bool isLastTask = (i + 1) == info.segments.Count;

                var planSegment = planSegmentAnimation(i, info, fruit_texture, isLastTask);
                if (chain == null) {
                    chain = planSegment;
                } else {
                    chain = chain.then(planSegment);
                }
            }
            tween.runAction(fruit_texture.node, chain);
        }
    }

    UTweenAction planSegmentAnimation(int i, FallDownMovement info, TableSprite fruit_texture, bool isLastTasks) {
        bool fruit_stop_after_portal = false;
        bool fruit_go_after_portal = false;

        // A segment listed in portalSegment ends at a portal, and the segment after it starts from
        // one.
        if (info.portalSegment.Contains(i)) {
            fruit_stop_after_portal = true;
        }
        if (info.portalSegment.Contains(i - 1)) {
            fruit_go_after_portal = true;
        }

        // Plan moving points animation
        float duration = info.segmentsTiming[i].duration * 0.001f;

        var points = info.segments[i];
        Vector2 last_fruit_pos = points[points.Count-1];
        if (fruit_stop_after_portal) {
            // The end point is shifted half a cell in y, so the fruit stops half a cell beyond the
            // segment's last point as it vanishes.
            last_fruit_pos.y -= 0.5f;
        }
        var fruit_position = parent.pointToPoint(last_fruit_pos);
        UTweenAction move = UTweenAction.Ease(Easing.EaseIn2, UTweenAction.MoveTo(duration, fruit_position));

        if (fruit_go_after_portal || info._smoothly_appearing) {
            // The fruit enters from the segment's second point shifted half a cell in y, so the
            // segment must hold at least two points. It starts at scale zero and grows over 0.25
            // once the call runs.
            Vector2 after_portal_point = info.segments[i][1];
            after_portal_point.y += 0.5f;
            fruit_texture.node.setScale(Vector2.zero);

            // Start fruit at portal point
            float scale_time = 0.25f;
            move = UTweenAction.CallFunc(delegate {
                // Position and scale tweens are stopped first, so actions still running cannot
                // override the jump and the grow.
                tween.stopAllActionsByField(fruit_texture.node, UTweenAction.Field.Position);
                tween.stopAllActionsByField(fruit_texture.node, UTweenAction.Field.Scale);
                fruit_texture.node.setPosition(parent.pointToPoint(after_portal_point));
                tween.runAction(fruit_texture.node, UTweenAction.ScaleTo(scale_time, parent.fruits_scale));
            }).then(move);
        }

        if (fruit_stop_after_portal) {
            // Plan fruit disappearence when arrives at portal point
            float scale_time = 0.25f;
            // The shrink is timed to end with the move. For example, duration 0.4 waits 0.15 and
            // then scales over 0.25; a segment shorter than 0.25 starts shrinking at once.
            float delay_before_scale = duration - scale_time;
            if (delay_before_scale < 0) {
                delay_before_scale = 0;
            }

            move = UTweenAction.CallFunc(delegate {
                tween.delayTime(delay_before_scale, delegate {
                    tween.stopAllActionsByField(fruit_texture.node, UTweenAction.Field.Scale);
                    tween.runAction(fruit_texture.node, UTweenAction.ScaleTo(scale_time, 0));
                });
            }).then(move);
        }

        // add sound play
        UTweenAction play = UTweenAction.CallFunc(delegate {
            SoundManager.playEffectOnce(sounds.Sound_FallHit, 200);
        });

        //does it make final animation
        UTweenAction action;
        // Bounce depth scales with the segment's point count: 5 points give -0.25, which is
        // rotated by the table direction and multiplied by cell_size. The fruit then returns,
        // taking 0.09 each way.
        if (isLastTasks && !info.lastDiagonal) {
            float cellSize = parent.cell_size;
            float count = points.Count;
            // moveBack
            Vector2 moveModify = parent.direction_rotateAnchorPoint(new Vector2(0, MOVE_BACK * count));

            const float action_time = 0.09f;
            UTweenAction moveBack = UTweenAction.Ease(
                Easing.EaseOut2, UTweenAction.MoveTo(action_time, new Vector2(fruit_position.x + moveModify.x * cellSize,
                                                                fruit_position.y + moveModify.y * cellSize)));

            UTweenAction ret = UTweenAction.Ease(Easing.EaseIn2, UTweenAction.MoveTo(action_time, fruit_position));

            action = move.then(play).then(moveBack).then(ret);
        } else {
            action = move.then(play);
        }
        // Tagging each segment lets onStart cancel it through MoveDownTag.
        action.tag = MoveDownTag;
        return action;
    }

    void onAction(StateChange change) {
        if (change.newState == CoreStates.MoveFruitDown) {
            onStart(change.argument as FallDownMovement);
        }
    }

    public override void registerStateListeners(StateRouter router) {
        router.registerNewStateListener(CoreShuffleMatch3.StateZone, CoreStateTags.FallingSystem, new StateListener(onAction));
    }
}
