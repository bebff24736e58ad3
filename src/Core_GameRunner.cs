/// <summary>
/// Runs the calculations of a game: each one plans state changes, then the animation plays them
/// and its end decides whether the game is won or lost.
/// </summary>
public class Core_GameRunner {
	ShuffleMatch3Core core;

	public AnimationInterface animation;
	public bool mainLevelFinished;
	/// <summary>
	/// Set when the board has no move and cannot be shuffled into one.
	/// </summary>
	public bool noMoves;
	/// <summary>
	/// Set by a feature that loses the game (a timer at 0); the moves are taken at the end of
	/// the animation.
	/// </summary>
	public bool forceLose;
	bool bonusScoreRunning;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	public void setAnimation(AnimationInterface animation) {
		this.animation = animation;
		animation.setAnimationEndCallback(onAnimationEnded);
	}

	/// <summary>
	/// One pass with no move: it puts the first aims into their slots.
	/// </summary>
	public void startGame() {
		startAnimationCalculation();
		finishAnimationCalculation();
	}

	public void startAnimationCalculation() {
		core.algorithm.taskPlanner.clear();
	}

	public void finishAnimationCalculation() {
		TaskPlanner planner = core.algorithm.taskPlanner;
		core.aims.hookBeforeAnimationStart(planner.getLastTaskEndTime());
		core.boosters.onAnimationCalculationEnded();
		foreach (StateChange change in planner.tasks) {
			if (change.newState == CoreStates.ShowScore) {
				animation.addScoreSolver(((ScorePoint)change.argument).score);
			}
		}
		animation.startAnimation();
	}

	void onAnimationEnded() {
		if (bonusScoreRunning) {
			bonusScoreRunning = false;
			core.signalBonusScoreAdded.Invoke();
			return;
		}
		if (mainLevelFinished) {
			return;
		}
		GameStatus status = core.game_status;
		if (forceLose) {
			forceLose = false;
			status.subtractMoves(status.moves);
		}
		if (status.tasks.isFinished()) {
			mainLevelFinished = true;
			core.signalWin.Invoke();
		} else if (status.moves <= 0) {
			mainLevelFinished = true;
			core.signalLose.Invoke();
		} else if (noMoves) {
			mainLevelFinished = true;
			core.signalLoseNoMoves.Invoke();
		}
	}

	/// <summary>
	/// Bought moves: the lost game goes on.
	/// </summary>
	public void addAdditionalMoves(int moves) {
		core.game_status.moves += moves;
		mainLevelFinished = false;
	}

	/// <summary>
	/// After a win: the pieces left and the moves left turn into score, then signalBonusScoreAdded.
	/// </summary>
	public void addBonusScore() {
		bonusScoreRunning = true;
		startAnimationCalculation();
		core.detonation.prepareForDetonation(StateTags.Fusion);
		core.standartCombinations.bonusScore.addBonusScore();
		finishAnimationCalculation();
	}
}
