using System;
using System.Collections.Generic;

/// <summary>
/// Plays a move on a copy of the board to measure it, then puts the game back as it was.
/// </summary>
public class Core_Solver {
	ShuffleMatch3Core core;
	SolverMoveStatistics stats;

	/// <summary>
	/// True while a move is simulated: no animation, no score report, no signal.
	/// </summary>
	public bool simulating;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	public SolverMoveStatistics getMoveStatistics(GameMove move) {
		Algorithm algorithm = core.algorithm;
		GameStatus status = core.game_status;
		Table table = algorithm.table;
		TaskPlanner planner = algorithm.taskPlanner;
		SwipeInfo lastSwipeInfo = core.swipe.getLastSwipeInfo();
		int moves = status.moves;
		int score = status.score;
		int iteration = core.detonation.iteration;
		bool somethingDetonated = core.detonation.somethingDetonated;
		List<int> remaining = new List<int>();
		foreach (AimPart part in status.tasks.aimParts) {
			remaining.Add(part.remaining);
		}

		SolverMoveStatistics result = new SolverMoveStatistics();
		result.tasks = status.tasks;
		stats = result;
		simulating = true;
		algorithm.table = new Table(table);
		algorithm.taskPlanner = new TaskPlanner();
		core.swipe.swipe(move.swipe, move.to);
		for (int i = 0; i < remaining.Count; i++) {
			AimPart part = status.tasks.aimParts[i];
			int collected = Math.Abs(remaining[i] - part.remaining);
			if (collected > 0) {
				AimStats aimStats = new AimStats();
				aimStats.aim = part;
				aimStats.collectedByMove = collected;
				result.aimStats.Add(aimStats);
			}
			if (remaining[i] > 0 && part.isFinished()) {
				result.finishedOrders.Add(part);
			}
		}

		simulating = false;
		stats = null;
		algorithm.table = table;
		algorithm.taskPlanner = planner;
		core.swipe.setLastSwipeInfo(lastSwipeInfo);
		core.detonation.iteration = iteration;
		core.detonation.somethingDetonated = somethingDetonated;
		status.moves = moves;
		status.score = score;
		for (int i = 0; i < remaining.Count; i++) {
			status.tasks.aimParts[i].remaining = remaining[i];
		}
		return result;
	}

	/// <summary>
	/// A special fruit made by the simulated move.
	/// </summary>
	public void onFruitCreated(Fruit fruit) {
		if (simulating) {
			int count;
			stats.fruitCreated.TryGetValue(fruit.type, out count);
			stats.fruitCreated[fruit.type] = count + 1;
		}
	}

	public void addTimerFruitInfo(int remaining) {
		if (simulating) {
			stats.timersRemaining.Add(remaining);
		}
	}

	/// <summary>
	/// Layers of one kind the simulated move added and removed.
	/// </summary>
	public void onLayerChanged(int layerId, LayerInfo info, int added, int removed) {
		if (simulating) {
			SolverMoveStatistics.LayerStat stat;
			if (!stats.layersStats.TryGetValue(layerId, out stat)) {
				stat = new SolverMoveStatistics.LayerStat();
				stat.layerInfo = info;
				stats.layersStats[layerId] = stat;
			}
			stat.added += added;
			stat.removed += removed;
		}
	}

	/// <summary>
	/// The sinking fruits of one kind as the simulated move leaves them.
	/// </summary>
	public void setMoveDownStats(int key, MoveDownStats moveDownStats) {
		if (simulating) {
			stats.moveDownStats[key] = moveDownStats;
		}
	}

	/// <summary>
	/// The move loses the game; in live play the moves are taken when its animation ends.
	/// </summary>
	public void solverForceLose() {
		if (simulating) {
			stats.forceLose = true;
		} else {
			core.gameRunner.forceLose = true;
		}
	}
}
