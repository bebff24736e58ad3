/*
 * Drives startup: loadGame opens the loading scene, authenticates through ApiAuth, and after the
 * splash screen is gone opens either a tutorial redirect or the level chooser. The task from
 * getInitGameTask re-initialises the per-login managers and the player's analytics context on
 * every run. It adds the ads, push and analytics providers only while the static flag is still
 * unset.
 */
using UnityEngine;
using Stores;
using SimpleJSON;
using UnityEngine.UI;
using DevToDev.Analytics;

public class LoadGame
{
	private LoadingScene _loading;
	private static bool _has_inited=false;

	public LoadGame ()
	{
	}

	public void start()
	{
		LoadingScene.openScene (onLoadingSceneReady,true);
	}

	public void onLoadingSceneReady(LoadingScene scene)
	{
		_loading = scene;
		startLoading ();
	}

	public static void openFirstScene()
	{
		if (TutorialManager.redirectOnStart ()) {
			return;
		}
		ChooseLevelScene.openScene (LevelManager.Instance.activeCollection);
	}

	private void startLoading()
	{
		ApiAuth.Instance.startAuth (_loading, delegate {
			EachSecond.onSplashScreenGone(openFirstScene);
		});
	}

	private static LoadGame _instance=null;

	public static void loadGame()
	{
        _instance = new LoadGame ();
		_instance.start ();
	}

	private static void eachLogin()
	{
		LifeManager.Instance.init();
		CoinsManager.Instance.init();
		PaymentsManager.Instance.init();
		BoosterManager.Instance.init();
		RequestsManager.Instance.init();
		DailyBonusManager.Instance.init();
		SaleManager.Instance.init();
		ApiLevel.Instance.init ();
		// The reported level is the entry count of player.level plus one, so 12 entries report
		// level 13.
		Player player = Api.Instance.currentPlayer;
        Statistics2.setPlayerContext(new Statistics2.UserData
        {
            playerId = player.playerId,
            level = player.level.Count + 1,
            launch = player.launch
        });
	}

	private static void onlyOnce()
	{
		// init advertisement centre
		RewardedAds.Instance.init(GameConfig.IronSourceId);
		PushPermissionRoute.onLaunch ();
        // The log provider is added only in debug builds, and Statistics2.init runs after all
        // providers are added.
        if (Debug.isDebugBuild)
            Statistics2.addProvider(new Statistics2_Log());
        Statistics2.addProvider(new Statistics2_Facebook());
        Statistics2.addProvider(new Statistics2_TapJoyBasic());
        Statistics2.addProvider(new Statistics2_DevToDev(GameConfig.DevToDev_AppId, GameConfig.DevToDev_Key));
        Statistics2.addProvider(new Statistics2_UnityAnalytics());
        Statistics2.init();

    }

	private static void initLoadedGame(CallbackVoid callback)
	{
		eachLogin();
		// The static flag lets onlyOnce run on the first call only; eachLogin runs before it every
		// time, and callback comes last.
		if (!_has_inited) {
			_has_inited=true;
			onlyOnce();
		}
		callback ();
	}

	public static LoadingTask getInitGameTask()
	{
		return LoadingTaskSimple.create (initLoadedGame);
	}

}
