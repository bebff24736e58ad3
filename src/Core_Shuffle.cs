using System.Collections.Generic;

/// <summary>
/// Rearranges the movable fruits so that nothing matches and at least one move exists.
/// </summary>
public class Core_Shuffle {
	public const int ShuffleTime = 1000;
	public const int Attempts = 100;

	ShuffleMatch3Core core;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	/// <summary>
	/// animate plans the shuffle's steps; own_calculation opens and closes a calculation for
	/// it (the shuffle booster). False, with the board unchanged, when no arrangement works.
	/// </summary>
	public bool shuffle(bool animate, bool own_calculation) {
		Table table = core.algorithm.table;
		List<Point> points = new List<Point>();
		List<Fruit> fruits = new List<Fruit>();
		table.forEach(delegate (Cell cell, Point p) {
			if (Cell.canSwipeCell(cell)) {
				points.Add(p);
				fruits.Add(cell.fruit);
			}
		});
		List<Fruit> arranged = new List<Fruit>(fruits);
		bool found = false;
		for (int i = 0; i < Attempts && !found; i++) {
			URandom.shuffleArray<Fruit>(arranged);
			place(table, points, arranged);
			found = core.findMoves.findFigures().Count == 0;
			if (found) {
				core.findMoves.findMoves();
				found = core.findMoves.moves.Count > 0;
			}
		}
		if (!found) {
			place(table, points, fruits);
			core.findMoves.findMoves();
			return false;
		}

		if (animate) {
			if (own_calculation) {
				core.gameRunner.startAnimationCalculation();
			}
			TaskPlanner planner = core.algorithm.taskPlanner;
			List<StateChange> list = new List<StateChange>();
			list.Add(StateChange.createNoPoint(CoreStates.ShuffleInfo, ShuffleTime, 0, 0, null));
			for (int i = 0; i < points.Count; i++) {
				ShuffleReplacement replacement = new ShuffleReplacement();
				replacement.oldPoint = points[fruits.IndexOf(arranged[i])];
				replacement.newPoint = points[i];
				list.Add(StateChange.create(CoreStates.ShufflePoint, points[i], ShuffleTime, 0, arranged[i].ID, replacement, true));
			}
			planner.addTasksWithDelayAsLastTimeframe(planner.getLastTaskEndTime(), list);
			if (own_calculation) {
				core.gameRunner.finishAnimationCalculation();
			}
		}
		return true;
	}

	static void place(Table table, List<Point> points, List<Fruit> fruits) {
		for (int i = 0; i < points.Count; i++) {
			table.getCell(points[i]).fruit = fruits[i];
		}
	}
}
