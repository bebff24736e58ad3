/// <summary>
/// Shows a dialog overlay before the player's next level when the scene's collection has a dialog
/// entry keyed by that level number, and otherwise continues at once.
/// </summary>
public class DialogsRoute {
	private static bool isDialogTime(Collection collection_info) {
		int level = LevelManager.Instance.playerNextLevel;
		if (collection_info.dialogs.ContainsKey(level)) {
			return true;
		}
		return false;
	}

	public static void miniRoute(GameScene gscene, MiniRouteParams args, CallbackVoid callback) {
		var scene = gscene as ChooseLevelScene;
		var collection_info = scene._params.collection;

		if (!DialogsRoute.isDialogTime(collection_info)) {
			callback();
			return;
		}

		DialogOverlay.showDialogBeforeLevel(scene, callback);
	}
}
