/*
 * Animates shuffles. Each ShufflePoint state sends a fruit sprite to the table center and on to
 * its new cell within total_duration. A ShuffleInfo state shows a title over the center that fades
 * after one second. The center and the reference distance are computed on the first shuffle point
 * and then kept.
 */
using UnityEngine;

public class ShuffleAnimation : BasicAnimationExtension {
    CoreShuffleMatch3Prefab assets;
    float max_distance = 0;
    Vector2 center;
    float total_duration = 1f;

    public override void init() {
        assets = parent.getExtensionPrefab<CoreShuffleMatch3Prefab>("CoreShuffleMatch3");
    }

    void onPointShuffle(StateChange state) {
        // The distance from the center to point (0, 0) becomes the reference for all leg timings.
        if (max_distance == 0) {
            center = parent.getTableCenterPoint();
            max_distance = getPointDistance(center, new Point(0, 0));
        }
        var center_screen = parent.pointToPoint(center);

        var pointShuffle = state.argument as ShuffleReplacement;
        var sprite = parent.getTableSprite(state.textureId);
        if (sprite == null) return;

        float durationFrom = getPointDuration(pointShuffle.oldPoint);
        float durationTo = getPointDuration(pointShuffle.newPoint);
        // Each leg takes half of total_duration, scaled by its distance over max_distance, and the
        // rest is spent waiting at the center. For example, legs of 0.25 and 0.5 leave a 0.25
        // pause, so fruits arrive together while no leg exceeds max_distance.
        float diff = total_duration - durationFrom - durationTo;

        var flyToCenter =
            UTweenAction.MoveTo(durationFrom, center_screen)
            .then(UTweenAction.DelayTime(diff))
            .then(UTweenAction.MoveTo(durationTo, parent.pointToPoint(pointShuffle.newPoint)));

        tween.stopAllActionsByField(sprite.node, UTweenAction.Field.Position);
        tween.runAction(sprite.node, flyToCenter);
        SoundManager.playEffectOnce(assets.Sound_Shuffle, 500);
    }

    float getPointDistance(Vector2 a, Vector2 b) {
        return Vector2.Distance(a, b);
    }

    float getPointDuration(Point p) {
        float dist = getPointDistance(p, center);
        return dist / max_distance * total_duration / 2;
    }

    void showShuffleLabel(StateChange state) {
        var icon = parent.createSpriteOptimised(assets.ShuffleTitle, DrawZone.FruitZone, 650);
        icon.sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        icon.sprite.width = (int)parent.cell_size * 4;
        var title_sprite = icon.sprite.sprite2D;
        // The width is four cells, and the height keeps the sprite's own aspect ratio; for
        // example, a 400x100 sprite at width 320 gets height 80.
        icon.sprite.height = Mathf.RoundToInt(icon.sprite.width / title_sprite.rect.width * title_sprite.rect.height);
        icon.node.setPosition(parent.pointToPoint(parent.getTableCenterPoint()));
        tween.runAction(icon.node,
                        UTweenAction.DelayTime(1).then(
                        UTweenAction.FadeToWidget(0.2f, 0).then(
                        UTweenAction.RemoveFromParent())));
    }

    void onAction(StateChange change) {
        var newState = change.newState;

        if (newState == CoreStates.ShufflePoint) {
            onPointShuffle(change);
        } else if (newState == CoreStates.ShuffleInfo) {
            showShuffleLabel(change);
        }
    }

    public override void registerStateListeners(StateRouter router) {
        router.registerNewStateListener(CoreShuffleMatch3.StateZone, CoreStateTags.Shuffle, new StateListener(onAction));
    }
}
