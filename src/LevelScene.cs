/*
 * Runs one match-3 level screen. openScene reaches it through a loading screen with weighted
 * progress tasks, while openSceneSync loads resources first; both call init, which builds the
 * table through ShuffleMatch3Core, wires the animation, input and score panel, and starts the
 * core. Start layers the panels, starts the runner and shows the aim popup before touch input and
 * tutorials are turned on. Win, lose and quit events block the UI, show popups and finally go to
 * EndLevelScene through openEndLevel, which a flag allows to run only once. A counter of lose
 * popups decides which extra-moves product is offered.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LevelScene : GameScene {
	public UI2DSprite spriteBackground;
	public BasicAnimation _animation;
	public MouseInput user_input;
	public SettingsPanel settings_panel;
	public ScorePanel panel;
	public UIPanel scoreZone;

    public AudioClip Sound_LevelLose;
    public AudioClip Sound_LevelStart;
    public AudioClip Sound_LevelWin;
    public AudioClip Sound_BackgroundLevel;

    [Header("Tutorial")]
	public GameObject tutorialBoosterUsage;
	public GameObject levelTutorialTableMove;
	public GameObject levelTutorialCircle;

	/// <summary>
	/// Start reads both _params and manager, so init must have run before it.
	/// </summary>
	private Params _params;
	public ShuffleMatch3Core manager;
	/// <summary>
	/// Incremented by onLose before a product is chosen; a successful rewarded video subtracts one,
	/// so the next loss offers the same tier again.
	/// </summary>
	private int lose_popup_count;
	/// <summary>
	/// Set by the first openEndLevel call; afterwards that method and both extra-moves handlers
	/// return early.
	/// </summary>
	private bool hide_started = false;
	private Discount discount_additional_moves;
	private LoseLevelPopUp lose_level_pop_up;
	[NonSerialized] public SignalBooster signalBoosterUsed = new SignalBooster(); // booster sender
	private TableTutorial_BoosterUsage booster_tutorial;
	/// <summary>
	/// Once a video has succeeded, later lose popups no longer offer one.
	/// </summary>
	private bool _video_shown = false;

	/// <summary>
	/// customInput, when set, replaces the scene's MouseInput; startingBoosters is passed to the
	/// core and also decides whether the extra-moves label appears.
	/// </summary>
	public class Params {
		public LevelInfo level;
		public UserInput customInput;
		public List<Booster> startingBoosters = new List<Booster>();
		public bool noTaskPopUp; // disables aim level popup windows
	}

	/// <summary>
	/// Order matters: initTable creates manager, initScorePanel then reads its status and level
	/// info, and startGame runs last on the fully wired core.
	/// </summary>
	void init(Params args) {
		_params = args;
		discount_additional_moves = DiscountManager.getAdditionalMovesDiscountForLevel();
		LevelManager.Instance.commitLastHighScore(_params.level.levelId);

		initBackground();
		initSettingsPanel();
		initTable();
		initScorePanel();

		manager.startGame();
	}

	void initSettingsPanel() {
		settings_panel.signalLeaveLevelClick.AddListener(pressedQuitButton);
    }

	void initScorePanel() {
		panel.init(manager.game_status, manager.level_info);
		_animation.signalAnimationStarted.AddListener(blockUI);
		_animation.signalAnimationFinished.AddListener(unblockUI);
		_animation.signalAnimationStarted.AddListener(hideBoosterTutorial);
		_animation.signalAnimationFinished.AddListener(panel.aims.synchonizeAimScores);

		// The extra-moves label appears only when Start_Moves5 is among the starting boosters.
		if (_params.startingBoosters.Contains(Booster.Start_Moves5)) {
			panel.addAdditionalMovesLabel();
		}
	}

	/// <summary>
	/// Runs when the opening aim popup closes, or straight from Start when noTaskPopUp is set;
	/// touch tracking begins only here.
	/// </summary>
	private void onAimGone() {
		initTutorials();
		user_input.startTrackingTouch();
	}

	void OnEnable() {
		BoosterManager.Instance.signalBoosterUsed.AddListener(onBoosterUsed);
		BoosterManager.Instance.signalInitiateBoosterBuyPopUp.AddListener(onOpenBuyBoosterPopUp);
		BoosterManager.Instance.signalBoosterStartProcessing.AddListener(onStartServerAction);
		BoosterManager.Instance.signalBoosterEndProcessing.AddListener(onEndServerAction);
		BoosterManager.Instance.signalBoosterUsedError.AddListener(onBoosterUsedError);
	}

	/// <summary>
	/// Besides removing the listeners added in OnEnable, this destroys the core and the input, so
	/// disabling the scene ends the game.
	/// </summary>
	void OnDisable() {
		BoosterManager.Instance.signalBoosterUsed.RemoveListener(onBoosterUsed);
		BoosterManager.Instance.signalInitiateBoosterBuyPopUp.RemoveListener(onOpenBuyBoosterPopUp);
		BoosterManager.Instance.signalBoosterStartProcessing.RemoveListener(onStartServerAction);
		BoosterManager.Instance.signalBoosterEndProcessing.RemoveListener(onEndServerAction);
		BoosterManager.Instance.signalBoosterUsedError.RemoveListener(onBoosterUsedError);

		manager.destroy();
		user_input.destroy();
	}

	/// <summary>
	/// Replaces any manager set in the inspector with a newly created core, then connects the
	/// animation and the chosen input to it.
	/// </summary>
	void initTable() {
		manager = ShuffleMatch3Core.createGame(_params.level, _params.startingBoosters);

		_animation.algorithm = manager.algorithm;
		_animation.debug_info_levelId = _params.level.levelId;

		var container = _animation.tableWrap;
		_animation.setContentSize(new Size(container.width, container.height));
		manager.gameRunner.setAnimation(_animation);

		if (_params.customInput != null) {
			manager.algorithm.setUserInput(_params.customInput);
		} else {
			manager.algorithm.setUserInput(user_input);
		}

		manager.signalWin.AddListener(onWin);
		manager.signalLose.AddListener(onLoseVoid);
		manager.signalSwipe.AddListener(onSwipe);
		manager.signalLoseNoMoves.AddListener(onLoseNoMoves);
		manager.signalBonusScoreAdded.AddListener(onWinBonusScoreAdded);
	}

    /// <summary>
    /// onClose runs when the popup's close signal fires, after the popup has been created
    /// asynchronously.
    /// </summary>
    private void showAimLevelPopUp(LevelEndType type, CallbackVoid onClose) {
		AimLevelPopUp.createPopUp(this, new AimLevelPopUp.Params(_params.level, type), (popup) => {
			popup.signalOnClose.AddListener(() => {
				onClose();
			});
		});
	}

	/// <summary>
	/// After the win popup closes, addBonusScore asks the runner for bonus score;
	/// onWinBonusScoreAdded then reacts to the core's signalBonusScoreAdded.
	/// </summary>
	void onWin() {
        if (isActive)
        {
            blockUI();
            showAimLevelPopUp(LevelEndType.WinLevel, addBonusScore);
            SoundManager.playEffect(Sound_LevelWin);
        }
	}

	/// <summary>
	/// Touch tracking is stopped only when a core exists; closing the popup leads to openEndLevel
	/// with Quit.
	/// </summary>
	void pressedQuitButton() {
		settings_panel.hideSettingsPanel();
		blockUI();

        SoundManager.playEffect(Sound_LevelLose);
		if (manager != null)
        {
			user_input.stopTrackingTouch();
		}
		showAimLevelPopUp(LevelEndType.Quit, openQuitEndLevel);
	}

	private void hideBoosterTutorial() {
		if (booster_tutorial != null) {
			booster_tutorial.hide();
			booster_tutorial = null;
		}
	}

	[NonSerialized] public bool no_booster_tutorial;
	/// <summary>
	/// No tutorial when no_booster_tutorial is set, for starting boosters, or for Shuffle; the one
	/// shown is hidden by hideBoosterTutorial when the next animation starts.
	/// </summary>
	void showBoosterTutorial(Booster booster_id) {
        if (no_booster_tutorial) return;
		if (BoosterManager.Instance.isStartingBooster(booster_id)) return;
		if (booster_id == Booster.Shuffle) return;

		booster_tutorial = TableTutorial_BoosterUsage.showUsageTutorial(this, booster_id);
	}

	/// <summary>
	/// Maps a level id to its tutorial; levels missing from the map have none.
	/// </summary>
	private static Dictionary<int, LevelTutorialRunner> Tutorials = new Dictionary<int, LevelTutorialRunner>() {
		{1, LevelTutorial_HowToPlay.Tutorial()},
		{2, LevelTutorial_FruitLine.Tutorial()},
		{3, LevelTutorial_Jelly.Tutorial()},
		{4, LevelTutorial_FruitBomb.Tutorial()},
		{5, LevelTutorial_FruitSuper.Tutorial()},
		{7, LevelTutorial_TaskCake.Tutorial()},
		{9, LevelTutorial_BoosterBomb.Tutorial()},
		{11, LevelTutorial_BoosterStripes.Tutorial()},
		{12, LevelTutorial_Boss.Tutorial()},
		{14, LevelTutorial_BoosterSwipe.Tutorial()},
		{16, LevelTutorial_TaskHoneyBear.Tutorial()},
		{17, LevelTutorial_BoosterShuffle.Tutorial()},
		{21, LevelTutorial_FruitCreator.Tutorial()},
		{28, LevelTutorial_TaskBeeHoney.Tutorial()},
		{45, LevelTutorial_TaskAnimals.Tutorial()},
	};
	/// <summary>
	/// A tutorial starts only when the level id equals LevelManager's playerNextLevel and the
	/// runner's isTimeForTutorial returns true.
	/// </summary>
	void initTutorials() {
		var level_id = _params.level.levelId;
		if (!Tutorials.ContainsKey(level_id)) return;
		if (LevelManager.Instance.playerNextLevel != level_id) return;

		var tutorial = Tutorials[level_id];
		if (tutorial.isTimeForTutorial(this)) {
			tutorial.startTutorial(this);
		}
	}

	public void blockUI() {
		settings_panel.blockPanel();
		panel.disableBoosters();
	}

	public void unblockUI() {
		settings_panel.unBlockPanel();
		panel.enableBoosters();
	}

	void onLoseVoid() {
		onLose(false);
	}

	/// <summary>
	/// Tier by lose_popup_count: the first loss uses the level's discount product if there is one,
	/// otherwise AdditionalMoves; 2 gives AdditionalMoves2, 3 gives AdditionalMoves3, and 4 or more
	/// gives AdditionalMoves4. For example, after a successful video the count drops from 1 to 0,
	/// so the next loss is counted as 1 again and gets the first tier.
	/// </summary>
	private InnerProduct getBuyMovesProduct() {
		if (discount_additional_moves != null && lose_popup_count == 1) {
			return discount_additional_moves.product;
		} else {
			var product = ProductId.AdditionalMoves;
			if (lose_popup_count == 2) {
				product = ProductId.AdditionalMoves2;
			} else if (lose_popup_count == 3) {
				product = ProductId.AdditionalMoves3;
			}  else if (lose_popup_count >= 4) {
				product = ProductId.AdditionalMoves4;
			}
			return product;
		}
	}

	/// <summary>
	/// The video option appears only on the first popup, and only when no video has succeeded yet,
	/// an ad can be shown, and the player has made no real payments.
	/// </summary>
	void onLose(bool noAdditionalMoves = false) {
        if (isActive)
        {
            blockUI();
            SoundManager.playEffect(Sound_LevelLose);

            var parameters = new LoseLevelPopUp.Params();
            lose_popup_count++;
            if (lose_popup_count == 1) {
                parameters.discount = discount_additional_moves;
                if (!_video_shown && RewardedAds.Instance.canShow() && !PaymentsManager.Instance.hasMadeRealPayments()) {
                    parameters.watchVideo = true;
                }
            }
            // The count was already incremented above, so the first popup asks for tier 1.
            parameters.moves_product = getBuyMovesProduct();

            parameters.level = _params.level;
            parameters.game_status = manager.game_status;
            parameters.noAdditionalMoves = noAdditionalMoves;
            LoseLevelPopUp.createPopUp(this, parameters, (popup) =>
            {
                lose_level_pop_up = popup;
                popup.signalOnClose.AddListener(onCloseExtraMovesWindow);
                popup.signalOnUseMoves.AddListener(onExtraMovesClick);
                popup.signalOnWatchVideo.AddListener(onWatchVideoClick);
            });
        }
    }
	
	/// <summary>
	/// The product is chosen again from the current count, so it matches the open popup; success
	/// hides it, unblocks the UI and adds 5 moves, and failure restarts the popup.
	/// </summary>
	void onExtraMovesClick() {
		var product = getBuyMovesProduct();

		BuyInnerProductRoute.Params parameters = new BuyInnerProductRoute.Params();
		parameters.immediateTransaction = true;
        if (hide_started) return;
		buyInnerProductRoute.startBuyInnerProductRoute(product, parameters, (success) => {
			if (success) {
				lose_level_pop_up.hide();
				unblockUI();
				manager.gameRunner.addAdditionalMoves(5);
			} else {
				lose_level_pop_up.restart();
			}
		});
	}

	/// <summary>
	/// Success grants 3 moves and removes this loss from the counter; failure restarts the popup.
	/// </summary>
	void onWatchVideoClick() {
        if (hide_started) return;
        RewardedAds.Instance.showVideo((success) => {
			if (success) {
				lose_level_pop_up.hide();
				unblockUI();
                manager.gameRunner.addAdditionalMoves(3);
				_video_shown = true;
                lose_popup_count -= 1;
            } else {
				lose_level_pop_up.restart();
			}
		});
	}

	void onSwipe() {
		settings_panel.hideSettingsPanel();
	}

	void onLoseNoMoves() {
        if (isActive)
        {
            onLose(true);
        }
	}

	/// <summary>
	/// Only the first call opens the end scene, whichever of the win, lose or quit paths makes it;
	/// later calls return at once.
	/// </summary>
	private void openEndLevel(LevelEndType mode, int score = 0) {
        if (hide_started) return;
        hide_started = true;
        EndLevelScene.openScene(new EndLevelScene.Params() { endType = mode, score = score, level = _params.level });
	}

	/// <summary>
	/// Saves the final score, returns a life, and opens the win end scene unless TutorialManager
	/// redirects; the win is logged in either case.
	/// </summary>
	void onWinBonusScoreAdded() {
        if (isActive)
        {
            int score = manager.game_status.score;
            LevelManager.Instance.setLevelScore(_params.level.levelId, score, null);

            LifeManager.Instance.returnLife();

            if (!TutorialManager.redirectOnLevelWin(_params.level.levelId)) {
                openEndLevel(LevelEndType.WinLevel, score);
            }

            Statistics2.logLevelWin(_params.level.levelId);
        }
	}

	void Start () {
		// Stacks the fruit panel, the score zone and the score panel in that order, one depth step
		// each above this scene.
		_animation.fruitPanel.depth = this.myDepth + 1;
		scoreZone.depth = this.myDepth + 2;
		_animation.scorePanel.depth = this.myDepth + 3;

		manager.gameRunner.startGame();

        SoundManager.playBackgroundMusic(Sound_BackgroundLevel);
        if (!_params.noTaskPopUp) {
			showAimLevelPopUp(LevelEndType.OpenLevel, onAimGone);
            SoundManager.playEffect(Sound_LevelStart);
        } else {
			onAimGone();
		}
	}

	/// <summary>
	/// Only network errors show a popup, and its cancel callback does nothing.
	/// </summary>
	void onBoosterUsedError(Booster booster_id, bool network_error) {
		if (network_error) {
			NoInternetPopUp.createWithCancel(this, () => {}, null);
		}
	}

    /// <summary>
    /// Starting boosters are ignored; any other booster is broadcast on signalBoosterUsed, may show
    /// its tutorial, and is then applied to the table.
    /// </summary>
    void onBoosterUsed(Booster booster_id) {
		if (BoosterManager.Instance.isStartingBooster(booster_id)) return;
        signalBoosterUsed.Invoke(booster_id);
        showBoosterTutorial(booster_id);
		manager.boosters.useBooster(booster_id);
    }

	void onOpenBuyBoosterPopUp(Booster booster_id) {
		buyBoosterRoute.startBuyBoosterRoute(booster_id, (success) => {
		});
	}

	/// <summary>
	/// Shows the loading overlay and stops touch while BoosterManager works with the server;
	/// onEndServerAction undoes both.
	/// </summary>
	void onStartServerAction() {
		loading.show();
		user_input.stopTrackingTouch();
	}

	void onEndServerAction() {
		loading.hide();
		user_input.startTrackingTouch();
	}

	private void addBonusScore() {
		manager.gameRunner.addBonusScore();
	}

	private void openQuitEndLevel() {
		openEndLevel(LevelEndType.Quit);
	}

	/// <summary>
	/// Closing the extra-moves popup without continuing ends the level as a loss with score 0.
	/// </summary>
	private void onCloseExtraMovesWindow() {
        openEndLevel(LevelEndType.LoseLevel, 0);

        Statistics2.logLevelLose(_params.level.levelId);
    }

	public void prepareTutorialOverlay(TableRenderer renderer, List<Point> points) {
		renderer.createInvertedTable(_params.level.table, _animation.cell_size, points, spriteBackground, _animation);
	}

	private void initBackground() {
		spriteBackground.sprite2D = _params.level.collection.levelResources.getTexture(_params.level.background);
	}

	/// <summary>
	/// init runs inside the scene-open callback, before the caller's optional callback.
	/// </summary>
	private static void showScene(Params args, Callback<LevelScene> callback = null) {
		GameScene.openSceneAsync<LevelScene>("LevelScene", (scene) => {
			scene.init(args);
			if (callback != null) {
				callback(scene);
			}
		});
	}

	/// <summary>
	/// The weights 20, 10, 50 and 20 add up to 100, and loading the level resources carries the
	/// largest share.
	/// </summary>
	private static LoadingTask getLoadingTask(Params args) {
		var loadingTaskList = new LoadingTaskList();
		loadingTaskList.addTask(new WaitLoadingTask(0.3f), 20);
		loadingTaskList.addTask(LevelManager.Instance.unloadParallaxResources(), 10);
		loadingTaskList.addTask(LevelManager.Instance.loadLevelResources(), 50);
		loadingTaskList.addTask(new WaitLoadingTask(0.3f), 20);
		return loadingTaskList;
	}

	/// <summary>
	/// Loads level resources at once, without a loading screen.
	/// </summary>
	private static void loadSceneSync(Params args) {
		args.level.collection.levelResources.loadSync();
	}

	public static void openSceneSync(Params args, Callback<LevelScene> callback) {
		loadSceneSync(args);
		showScene(args, callback);
	}

	/// <summary>
	/// Opens the loading scene asynchronously, runs the task list there, and shows the level when
	/// the list finishes.
	/// </summary>
	public static void openScene(Params args) {
		LoadingScene.openScene(
			(LoadingScene scene) => {
				var loadingTask = getLoadingTask(args);
				scene.runLoadingTask(loadingTask, () => {
					showScene(args);
				});
			},
			false
			);
	}
}
