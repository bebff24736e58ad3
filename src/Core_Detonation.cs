using System.Collections.Generic;

/// <summary>
/// The cascade: matched figures and pending pieces go off pass after pass, with a fall and a
/// refill before each pass, until the board is still.
/// </summary>
public class Core_Detonation {
	ShuffleMatch3Core core;

	/// <summary>
	/// The pass of the cascade, from 1; scores are multiplied by it.
	/// </summary>
	public int iteration = 1;

	/// <summary>
	/// Something was sent to the animation since prepareForDetonation.
	/// </summary>
	public bool somethingDetonated;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	public void prepareForDetonation(int stateTag) {
		iteration = 1;
		somethingDetonated = false;
	}

	/// <summary>
	/// The cascade after a move or a booster, then the moves check and the animation of the
	/// calculation, each of which a simulation skips.
	/// </summary>
	public void startDetonation(bool user_initiated, bool skip_moves_check, bool skip_animation) {
		detonateEverything(user_initiated);
		if (!skip_moves_check) {
			core.findMoves.findMoves();
			if (core.findMoves.moves.Count == 0 && !core.shuffle.shuffle(true, false)) {
				core.gameRunner.noMoves = true;
			}
		}
		if (!skip_animation) {
			core.gameRunner.finishAnimationCalculation();
		}
	}

	/// <summary>
	/// The cascade, again while a finished hook reports that it changed the board.
	/// </summary>
	void detonateEverything(bool user_initiated) {
		foreach (DetonationStartCallback callback in core.algorithm.detonationStartCallbacks) {
			callback(user_initiated);
		}
		bool changed = true;
		while (changed) {
			detonateAndFallDownMatching();
			changed = false;
			foreach (DetonationFinishedCallback callback in core.algorithm.detonationFinishedCallbacks) {
				if (callback(somethingDetonated)) {
					changed = true;
				}
			}
		}
	}

	public void detonateAndFallDownMatching() {
		Table table = core.algorithm.table;
		TaskPlanner planner = core.algorithm.taskPlanner;
		while (true) {
			core.fallDown.fallDown();
			List<Figure> figures = core.findMoves.findFigures();
			List<Point> pending = new List<Point>();
			table.forEach(delegate (Cell cell, Point p) {
				if (cell.fruit != null && cell.fruit.delayedDetonation != 0) {
					pending.Add(p);
				}
			});
			if (figures.Count == 0 && pending.Count == 0) {
				break;
			}
			planner.addTasksWithDelayAsLastTimeframe(planner.getLastTaskEndTime(), new List<StateChange>());
			HashSet<Point> detonated = new HashSet<Point>();
			foreach (Figure figure in figures) {
				detonateFigure(figure, detonated);
			}
			foreach (Point p in pending) {
				if (!detonated.Contains(p) && Cell.hasFruit(table.getCell(p))) {
					FigureDetonation info = FigureDetonation.createFromPoint(p);
					info.figureCenterFruit = table.getCell(p).fruit;
					core.calculateDetonation.processFigurePoint(info, p, 0, 0);
					core.calculateDetonation.sendToAnimation(info, 0);
				}
			}
			iteration++;
		}
	}

	/// <summary>
	/// The placers may put a special piece into the figure; then every cell of it goes off and
	/// its neighbours are hit as neighbours.
	/// </summary>
	void detonateFigure(Figure figure, HashSet<Point> detonated) {
		List<Point> points = Core_FindMoves.getFigurePoints(figure);
		Line first = figure.lines[0];
		Point center = figure.intersections.Count > 0 ? figure.intersections[0]
			: new Point((first.begin.x + first.end.x) / 2, (first.begin.y + first.end.y) / 2);
		FigureDetonation info = new FigureDetonation(figure);
		info.figureCenter = center;
		info.figureCenterFruit = core.algorithm.table.getCell(center).fruit;
		foreach (PlaceSpecialFruitsInFigure placer in core.algorithm.specialFruitPlacers) {
			placer(info);
		}
		foreach (Point p in points) {
			core.calculateDetonation.processFigurePoint(info, p, 0, 0);
			detonated.Add(p);
		}
		HashSet<Point> neighbours = new HashSet<Point>();
		foreach (Point p in points) {
			foreach (Point n in Core_FindMoves.getNeighbours(p)) {
				if (!points.Contains(n) && neighbours.Add(n)) {
					core.calculateDetonation.processFigurePoint(info, n, 0, 1);
				}
			}
		}
		core.calculateDetonation.sendToAnimation(info, 0);
	}
}
