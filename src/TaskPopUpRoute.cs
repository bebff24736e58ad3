/// <summary>
/// Shows the treasure task popup when it is due for the next level, handing it the continuation,
/// and otherwise continues at once.
/// </summary>
public class TaskPopUpRoute {
	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		int level = LevelManager.Instance.playerNextLevel;

		if (TaskPopUp.isTimeToShowPopUp(level)) {
			TaskPopUp.show(TaskPopUpState.GetTreasure, level, scene, callback);
		} else {
			callback();
		}
	}
}
