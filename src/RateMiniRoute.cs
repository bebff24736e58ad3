/// <summary>
/// Offers a rate popup when the next level is at least 18, it has not been shown or rated before,
/// and this is not a fresh start. It is marked shown before it opens. Accepting marks the game
/// rated and opens the store listing for `GameConfig.PackageId`. Both paths end through `onEnd`,
/// which fires the continuation only once and drops the scene.
/// </summary>
public class RateMiniRoute {
	private GameScene _scene;
	private CallbackVoid _callback;

	private RateMiniRoute() { }

	private void onEnd() {
		if (this._callback != null) {
			this._callback();
			this._callback = null;
			this._scene = null;
		}
	}

	private void startRate() {
		RateGamePopUp.markRated();

		IsPackageInstalled.openStore(GameConfig.PackageId, IsPackageInstalled.OpenMode.StoreListing);

		this.onEnd();
	}

	private void start() {
		RateGamePopUp.create(this._scene, this.onEnd, this.startRate);
	}

	#region Static

	public static bool isTimeToShow() {
		int level = LevelManager.Instance.playerNextLevel;
		if (
			level >= 18					// #157803
			&& !RateGamePopUp.isShown()
			&& !RateGamePopUp.isRated()
		) {
			return true;
		}
		return false;
	}

	public static void startRateRoute(GameScene scene, CallbackVoid callback) {
		var route = new RateMiniRoute();
		route._scene = scene;
		route._callback = callback;
		route.start();
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		if (!args.freshStart && RateMiniRoute.isTimeToShow()) {
			RateGamePopUp.markShown();
			RateMiniRoute.startRateRoute(scene, callback);
		} else {
			callback();
		}
	}

	#endregion
}
