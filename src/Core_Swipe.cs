using System;
using System.Collections.Generic;

/// <summary>
/// A player's move: the swap of two neighbour cells that makes a match or a combo.
/// </summary>
public class Core_Swipe {
	public const int SwipeTime = 250;

	ShuffleMatch3Core core;
	SwipeInfo lastSwipeInfo;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	public SwipeInfo getLastSwipeInfo() {
		return lastSwipeInfo;
	}

	public void setLastSwipeInfo(SwipeInfo info) {
		lastSwipeInfo = info;
	}

	/// <summary>
	/// False, with the board unchanged, for a swap that is not a move; a swap of two cells that
	/// could move but match nothing plays forward and back.
	/// </summary>
	public bool swipe(Point from, Point to) {
		if (core.gameRunner.mainLevelFinished || core.input.swipeDisabled) {
			return false;
		}
		if (Math.Abs(from.x - to.x) + Math.Abs(from.y - to.y) != 1) {
			return false;
		}
		Table table = core.algorithm.table;
		Cell fromCell = table.getCell(from);
		Cell toCell = table.getCell(to);
		if (!Cell.canSwipeCell(fromCell) || !Cell.canSwipeCell(toCell)) {
			return false;
		}
		SwipeInfo info = new SwipeInfo();
		info.swipe = from;
		info.to = to;
		info.swipeCell = fromCell;
		info.toCell = toCell;
		bool simulating = core.solver.simulating;

		swapFruits(fromCell, toCell);
		SwipeComboProcessor combo = core.findMoves.findCombo(info);
		if (combo == null && !core.findMoves.hasMatchAt(from) && !core.findMoves.hasMatchAt(to)
			&& !core.boosters.doesActiveBoosterAllowNotMatchingMoves) {
			swapFruits(fromCell, toCell);
			if (!simulating) {
				core.gameRunner.startAnimationCalculation();
				planSwipe(CoreStates.SwipeForward, from, to, fromCell.fruit, toCell.fruit, 0);
				planSwipe(CoreStates.SwipeBackward, to, from, fromCell.fruit, toCell.fruit, SwipeTime);
				core.gameRunner.finishAnimationCalculation();
			}
			return false;
		}

		core.gameRunner.startAnimationCalculation();
		core.detonation.prepareForDetonation(StateTags.Fusion);
		lastSwipeInfo = info;
		planSwipe(CoreStates.SwipeForward, from, to, toCell.fruit, fromCell.fruit, 0);
		if (combo != null) {
			combo(info, true);
		}
		if (!core.boosters.doesActiveBoosterHasNoMoveSubtracting) {
			core.game_status.subtractMoves(1);
		}
		if (!simulating) {
			core.signalSwipe.Invoke();
		}
		core.detonation.startDetonation(true, simulating, simulating);
		return true;
	}

	static void swapFruits(Cell a, Cell b) {
		Fruit fruit = a.fruit;
		a.fruit = b.fruit;
		b.fruit = fruit;
	}

	/// <summary>
	/// Moves fromFruit from a to b and toFruit from b to a.
	/// </summary>
	void planSwipe(int state, Point a, Point b, Fruit fromFruit, Fruit toFruit, int delay) {
		List<StateChange> list = new List<StateChange>();
		list.Add(StateChange.create(state, a, SwipeTime, delay, fromFruit.ID, new PointPtr(b.x, b.y), true));
		list.Add(StateChange.create(state, b, SwipeTime, delay, toFruit.ID, new PointPtr(a.x, a.y), true));
		core.algorithm.taskPlanner.addTasks(list);
	}
}
