/*
 * Runs a LoadingTask on a loading screen and shows its progress as a percentage; openScene opens
 * the screen either synchronously or asynchronously.
 */
using UnityEngine;

public class LoadingScene : GameScene {
	public UILabel _loading_percents;
	private const string Loading = "Loading";
	private int _last_percents = -1;

	void Start() {
		_loading_percents.text = string.Empty;
	}

	public void runLoadingTask(LoadingTask task, CallbackVoid result) { 
		// Resetting to -1 makes sure the first report, even 0, is always drawn; after that the
		// label changes only when the value does.
		_last_percents = -1;
		task.prepare();
		task.start((int percents) => {
			if (percents != _last_percents) {
				_last_percents = percents;
				_loading_percents.text = percents + "%";
			}
		}, result);
	}

	public static void openScene(Callback<LoadingScene> callback, bool sync = false)
    {
		if (sync) {
			GameScene.openScene<LoadingScene>(Loading, callback);
		} else {
            GameScene.openSceneAsync<LoadingScene>(Loading, callback);
		}
    }

}
