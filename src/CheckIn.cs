/*
 * Plays a level-select animation in which the player's photo is attached to the previous level's
 * marker and then tweened back to where it stood, with parallax and input frozen meanwhile. If the
 * scene is not a `ChooseLevelScene`, check-in is not allowed, there is no photo or there is no
 * previous marker, it goes straight to the continuation.
 */
using UnityEngine;

public class CheckIn {
	public static void miniRoute(GameScene generic_scene, MiniRouteParams args, CallbackVoid fn_callback) {
		var scene = generic_scene as ChooseLevelScene;
		if (!scene) {
			fn_callback();
			return;
		}

		ParallaxBackground parallax = scene.parallaxBackground;

		// Every later exit goes through this wrapper, so parallax is re-enabled even on early
		// returns that never disabled it.
		CallbackVoid callback = delegate () {
			parallax.isEnabled = true;
			fn_callback();
		};

		int level_num = LevelManager.Instance.playerNextLevel;
		if (!LevelManager.Instance.canShowCheckIn(level_num)) {
			callback();
			return;
		}

		WebSprite my_photo = parallax._my_photo;
		if (my_photo == null) {
			callback();
			return;
		}

		if (!parallax._level_obj.ContainsKey(level_num - 1)) {
			callback();
			return;
		}

		var pos = parallax._level_obj[level_num - 1];

		var tweenable = my_photo.gameObject.AddMissingComponent<UTweenable>();
		// The position is read before the photo is attached, so it becomes the tween's target.
		Vector2 old_pos = tweenable.getPosition();

		// With next level 5, marker key 4 is used, and any photo already shown at key 4 is hidden.
		if (parallax._level_photos.ContainsKey(level_num - 1)) {
			parallax._level_photos[level_num - 1].gameObject.SetActive(false);
		}

		parallax.attachLevelPlayerPhoto(my_photo.GetComponent<UIWidget>(), pos, 0);

		parallax.isEnabled = false;

		BlockGUI block_gui = new BlockGUI(scene.gameObject);

		// The sequence waits 0.5 s, eases the move over 2 s, waits 0.5 s more, then unblocks input
		// and continues, about 3 s in total.
		parallax.tween.runAction(tweenable,
			UTweenAction.DelayTime(0.5f)
				.then(UTweenAction.Ease(Easing.EaseInOut, UTweenAction.MoveTo(2f, old_pos)))
				.then(UTweenAction.DelayTime(0.5f))
				.then(UTweenAction.CallFunc(() => {
					block_gui.unblockGUI();
					callback();
				}))
		);
	}
}
