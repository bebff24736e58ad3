/*
 * Reacts to aim states routed under the Aims tag. Show and hide go straight to the aim panel by
 * slot id. A collect state flies an icon from the cell to that slot's panel position, and only
 * applies the task quantity change once the icon has finished shrinking.
 */
using UnityEngine;

public class AimsAnimation : BasicAnimationExtension {
    void showAim(AimsTaskInfo info) {
        parent.aimPanel.showAim(info.slotId, info.aimPart);
    }

    void hideAim(AimsTaskInfo info) {
        parent.aimPanel.hideAim(info.slotId);
    }

    void aimTaskCollected(StateChange state, AimTaskCollected aim) {
        // Spawn an icon
        float duration = state.durationTime;
        var texture = GlobalIconStorage.Instance.aimFlyIcons.getIcon(aim.task.getIconName());
        Vector2 start_position = parent.pointToPoint(state.point);
        Vector3 aim_pos = parent.aimPanel.getAimPosition(aim.task.slotId);
        // The panel position is converted into the score zone's local space, because the icon is
        // created in the ScoreZone draw zone.
        Vector3 manual_end_pos = parent.scoreZone.transform.InverseTransformPoint(aim_pos);
        flyToScorePanel(duration, texture, start_position, new Vector2(manual_end_pos.x, manual_end_pos.y), delegate {
            parent.game_status.changeTaskQuantity(aim.task.partId, aim.diff);
        });
    }

    void flyToScorePanel(float time, Sprite texture, Vector2 start_position, Vector2 end_position, CallbackVoid callback) {
        var icon = parent.createSpriteOptimised(texture, DrawZone.ScoreZone, 650);
        icon.sprite.width = parent.fruit_width; icon.sprite.height = parent.fruit_width;
        icon.node.setPosition(start_position);

        // Two actions run in parallel. The move takes the full time, while the shrink to zero
        // starts after 80% of it. For example, time 0.5 shrinks over the last 0.1, then the
        // callback runs and the icon is removed.
        float delay = 0.8f;
        tween.runAction(icon.node, UTweenAction.MoveTo(time, end_position));
        tween.runAction(icon.node,
                        UTweenAction.DelayTime(time * delay).then(
                        UTweenAction.ScaleTo(time * (1 - delay), 0)).then(
                        UTweenAction.CallFunc(callback)).then(
                        UTweenAction.RemoveFromParent()));
    }

    void onAction(StateChange change) {
        var newState = change.newState;

        if (newState == CoreStates.AimShow) {
            showAim(change.argument as AimsTaskInfo);
        } else if (newState == CoreStates.AimHide) {
            hideAim(change.argument as AimsTaskInfo);
        } else if (newState == CoreStates.AimCollect) {
            aimTaskCollected(change, change.argument as AimTaskCollected);
        }
    }

    public override void registerStateListeners(StateRouter router) {
        router.registerNewStateListener(CoreShuffleMatch3.StateZone, CoreStateTags.Aims, new StateListener(onAction));
    }
}
