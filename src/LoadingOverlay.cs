/*
 * Loading spinner shared by callers through a show/hide counter. Only the first show starts the
 * spin, pop-in and overlay. Only the hide that brings the count back to zero shrinks the spinner
 * and then deactivates the object. Show and hide calls must be paired.
 */
using UnityEngine;

public class LoadingOverlay : MonoBehaviour {
	[SerializeField] UTweenManager tween;
	[SerializeField] UTweenable loadingInner;
	[SerializeField] UTweenable loadingOuter;
	[SerializeField] UIPanel panel;
	[SerializeField] BlackOverlay overlay;

	const float FadeOut_Time = 0.2f;

	/// <summary>
	/// Counts outstanding show calls. A show that returns early at the null check is not counted.
	/// </summary>
	int shown;

	void Awake() {
		if (shown == 0)
			gameObject.SetActive(false);
		loadingOuter.setScale(new Vector2(0, 0));
	}

	public void show() {
		if (loadingOuter == null || tween == null || panel == null || overlay == null)
			return;
		if (shown == 0) {
			gameObject.SetActive(true);
			loadingOuter.gameObject.SetActive(true);
			tween.stopAllActions(loadingInner);
			tween.stopAllActions(loadingOuter);
			panel.depth = GameScene.TopMostDepth;
			tween.runAction(loadingInner, UTweenAction.RepeatForever(UTweenAction.Ease(Easing.EaseInOut, UTweenAction.RotateBy(2f, 810))), 0);
			tween.runAction(loadingOuter, UTweenAction.Ease(Easing.EaseOutBack, UTweenAction.ScaleTo(0.8f, 1f)), 0);
			overlay.show();
		}
		shown++;
	}
	public void hide() {
		if (shown == 0)
			return;
		shown--;
		if (shown < 0)
			shown = 0;
		if (shown == 0) {
			overlay.hide();
			tween.stopAllActions(loadingOuter);
			tween.runAction(loadingOuter,
				UTweenAction.Ease(Easing.EaseOutBack,
					UTweenAction.ScaleTo(0.3f, 0)
				).then(UTweenAction.CallFunc(cooldown)),
				0
			);
		}
	}

	/// <summary>
	/// Runs after the shrink finishes. A show during the shrink raises the count again, so this
	/// check keeps the object active.
	/// </summary>
	void cooldown() {
		if (shown == 0) {
			tween.stopAllActions(loadingInner);
			tween.stopAllActions(loadingOuter);
			loadingOuter.setScale(new Vector2(0, 0));
			gameObject.SetActive(false);
			loadingOuter.gameObject.SetActive(false);
		}
	}
}
