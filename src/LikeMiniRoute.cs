/*
 * Offers a like-the-page popup once, on non-fresh starts while the next level is in range.
 * Accepting marks the game liked, opens the page in the Facebook app or browser, and ends.
 * Dismissing ends at once, and both exits pass through `onEnd`, which fires the continuation only
 * once.
 */
using UnityEngine;

public class LikeMiniRoute {
	private const string GROUP_ID = "FACEBOOK_PAGE_ID";

	private GameScene _scene;
	private CallbackVoid _callback;

	private LikeMiniRoute() { }

	private void onEnd() {
		if (this._callback != null) {
			this._callback();
			this._callback = null;
			this._scene = null;
		}
	}

	private void startLike() {
		LikeGamePopUp.markLiked();
		LikeMiniRoute.likeGroup(LikeMiniRoute.GROUP_ID);

		this.onEnd();
	}

	public static void likeGroup(string group_id) {
		if (IsPackageInstalled.canUseUrlSchema("fb://") || IsPackageInstalled.isPackageInstalled("com.facebook.katana")) {
			Application.OpenURL("fb://page/" + group_id);
			return;
		}

		Application.OpenURL("https://www.facebook.com/" + group_id + "/");
	}

	public static void openGroup() {
		LikeMiniRoute.likeGroup(LikeMiniRoute.GROUP_ID);
	}

	private void start() {
		LikeGamePopUp.create(this._scene, this.onEnd, this.startLike, null);
	}

	#region Static

	public static bool isTimeToShow() {
		int level = LevelManager.Instance.playerNextLevel;
		// The range is inclusive of 28 and exclusive of 50, so level 49 qualifies and level 50
		// does not.
		if (
			(level >= 28 && level < 50)				// #157803
			&& !LikeGamePopUp.isShown()
			&& !LikeGamePopUp.isLiked()
		) {
			return true;
		}
		return false;
	}

	public static void startLikeRoute(GameScene scene, CallbackVoid callback) {
		var route = new LikeMiniRoute();
		route._scene = scene;
		route._callback = callback;
		route.start();
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		if (!args.freshStart && LikeMiniRoute.isTimeToShow()) {
			// Marking the popup shown before it opens makes `isTimeToShow` false next time, even
			// if it is dismissed.
			LikeGamePopUp.markShown();
			LikeMiniRoute.startLikeRoute(scene, callback);
		} else {
			callback();
		}
	}

	#endregion
}
