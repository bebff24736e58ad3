/// <summary>
/// Checks push permissions only when the next level is above 3 and this is not a fresh start;
/// otherwise it continues.
/// </summary>
public class PushMiniRoute {
	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		if (LevelManager.Instance.playerNextLevel > 3 && !args.freshStart) {
			PushPermissionRoute.checkPushPermissions(scene, callback);
		} else {
			callback();
		}
	}
}
