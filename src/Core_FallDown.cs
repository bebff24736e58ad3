/*
 * Moves fruits down after a detonation and records each fruit's path for the animation. fallDown
 * repeats two passes until neither changes the board. In the first, fillFromAbove fills every
 * empty cell that can hold a fruit, scanning each column from the bottom row up. Only when that
 * pass moves nothing does slideDiagonally shift a single fruit. Both passes append segments to a
 * per-fruit FallDownMovement through addSegments, and once the board is still each moved fruit
 * gets one MoveFruitDown task at its final cell. movements, order and spawned are rebuilt at the
 * start of each fallDown call.
 */
using System.Collections.Generic;

/// <summary>
/// Gravity toward y = 0: fruits fall through holes, stop above cells that block movement, slide
/// down diagonally past them, and new fruits enter above the top row.
/// </summary>
public class Core_FallDown {
	/// <summary>
	/// Duration for each row dropped; a segment never costs less than one of these.
	/// </summary>
	public const int FallTimeOneCell = 100;

	/// <summary>
	/// Portal-out cell to its portal-in cell: what falls into the in cell comes out at the out
	/// cell.
	/// </summary>
	public Dictionary<Point, Point> portals = new Dictionary<Point, Point>();

	ShuffleMatch3Core core;
	Dictionary<Fruit, FallDownMovement> movements;
	List<Fruit> order;
	/// <summary>
	/// Counts, per column, the fruits that entered from above during this call, so that each new
	/// one starts one row higher than the last.
	/// </summary>
	int[] spawned;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	public void fallDown() {
		Table table = core.algorithm.table;
		movements = new Dictionary<Fruit, FallDownMovement>();
		order = new List<Fruit>();
		spawned = new int[table.width];
		Dictionary<Fruit, Point> ends = new Dictionary<Fruit, Point>();
		bool changed = true;
		while (changed) {
			changed = false;
			for (int x = 0; x < table.width; x++) {
				for (int y = 0; y < table.height; y++) {
					Cell cell = table.getCell2(x, y);
					if (Core_FruitSpawn.canHoldFruit(cell) && cell.fruit == null && fillFromAbove(table, x, y)) {
						changed = true;
					}
				}
			}
			// Slides happen one at a time and only after straight falls are done. After each
			// slide, the cells above can fill straight down before the next slide.
			if (!changed) {
				changed = slideDiagonally(table);
			}
		}

		List<StateChange> list = new List<StateChange>();
		table.forEach(delegate (Cell cell, Point p) {
			if (cell.fruit != null && movements.ContainsKey(cell.fruit)) {
				ends[cell.fruit] = p;
			}
		});
		// Tasks follow the order in which fruits first moved, and each fruit's duration is the sum
		// of its segments. For example, a two-row fall then a slide gives 200 + 100 = 300. A moved
		// fruit not found on the board at the end gets no task.
		foreach (Fruit fruit in order) {
			FallDownMovement movement = movements[fruit];
			int duration = 0;
			foreach (FallDownMovement.Timing timing in movement.segmentsTiming) {
				duration += timing.duration;
			}
			Point end;
			if (ends.TryGetValue(fruit, out end)) {
				list.Add(StateChange.create(CoreStates.MoveFruitDown, end, duration, 0, fruit.ID, movement, true));
			}
		}
		if (list.Count > 0) {
			TaskPlanner planner = core.algorithm.taskPlanner;
			planner.addTasksWithDelayAsLastTimeframe(planner.getLastTaskEndTime(), list);
		}
	}

	/// <summary>
	/// The nearest fruit above falls into (x, y), or a new one enters when nothing blocks the
	/// way up; false when a blocking cell is in the way. Above a portal-out cell the way goes on
	/// at its portal-in cell.
	/// </summary>
	bool fillFromAbove(Table table, int x, int y) {
		Point to = new Point(x, y);
		List<Point> jumps = new List<Point>();
		Point current = to;
		Point source;
		Fruit created = null;
		while (true) {
			Point next;
			if (portals.TryGetValue(current, out next)) {
				jumps.Add(current);
				jumps.Add(next);
			} else {
				next = new Point(current.x, current.y + 1);
			}
			if (next.y >= table.height) {
				// A new fruit starts above the board: with height 8, the first one spawned in a
				// column starts at y 8 and the second at y 9.
				source = new Point(next.x, table.height + spawned[next.x]);
				spawned[next.x]++;
				created = core.fruitSpawn.createFruit(to);
				break;
			}
			Cell above = table.getCell(next);
			// Holes (null cells) and empty cells that can hold a fruit are passed through, and the
			// search keeps climbing.
			if (above == null || (Core_FruitSpawn.canHoldFruit(above) && above.fruit == null)) {
				current = next;
				continue;
			}
			// A cell that cannot hold a fruit stops the fill, so the cells under an obstacle wait
			// for slideDiagonally.
			if (above.blockMovement || !above.showable) {
				return false;
			}
			source = next;
			table.getCell(to).fruit = above.fruit;
			above.fruit = null;
			break;
		}

		// jumps holds out/in pairs, nearest first. The path is built from the source downward, so
		// the pairs are read from the last one. Each portal segment ends at an in cell, and the
		// next segment starts one cell above the matching out cell. With no portals, a fruit
		// falling from (2,5) into (2,3) gives the single segment (2,5) to (2,3).
		List<List<Point>> segments = new List<List<Point>>();
		List<int> portalSegments = new List<int>();
		List<Point> segment = new List<Point>() { source };
		for (int i = jumps.Count - 2; i >= 0; i -= 2) {
			segment.Add(jumps[i + 1]);
			portalSegments.Add(segments.Count);
			segments.Add(segment);
			segment = new List<Point>() { new Point(jumps[i].x, jumps[i].y + 1), jumps[i] };
		}
		// to is appended unless the last segment already ends there and has at least two points.
		if (!segment[segment.Count - 1].Equals(to) || segment.Count < 2) {
			segment.Add(to);
		}
		segments.Add(segment);
		addSegments(table.getCell(to).fruit, created, segments, portalSegments, false);
		return true;
	}

	bool slideDiagonally(Table table) {
		for (int y = 0; y < table.height - 1; y++) {
			for (int x = 0; x < table.width; x++) {
				Cell cell = table.getCell2(x, y);
				if (!Core_FruitSpawn.canHoldFruit(cell) || cell.fruit != null) {
					continue;
				}
				foreach (int dx in new int[] { -1, 1 }) {
					Cell from = table.getCell2(x + dx, y + 1);
					if (Cell.canSwipeCell(from)) {
						Fruit fruit = from.fruit;
						from.fruit = null;
						cell.fruit = fruit;
						List<List<Point>> segments = new List<List<Point>>();
						segments.Add(new List<Point>() { new Point(x + dx, y + 1), new Point(x, y) });
						addSegments(fruit, null, segments, new List<int>(), true);
						return true;
					}
				}
			}
		}
		return false;
	}

	void addSegments(Fruit fruit, Fruit newFruit, List<List<Point>> segments, List<int> portalSegments, bool diagonal) {
		FallDownMovement movement;
		// Only a fruit's first move creates its movement, which fixes its start point and
		// newFruit; later falls and slides extend that movement.
		if (!movements.TryGetValue(fruit, out movement)) {
			movement = new FallDownMovement();
			movement.newFruit = newFruit;
			movement.moveFruit = fruit;
			movement.startPoint = segments[0][0];
			movements[fruit] = movement;
			order.Add(fruit);
		}
		// Portal indices count from the segments passed in, so they are shifted by the number of
		// segments this fruit already has.
		foreach (int i in portalSegments) {
			movement.portalSegment.Add(movement.segments.Count + i);
		}
		foreach (List<Point> segment in segments) {
			FallDownMovement.Timing timing = new FallDownMovement.Timing();
			// The cost is the number of rows dropped times FallTimeOneCell, with a minimum of one
			// row; a diagonal slide drops one row, so it costs 100.
			timing.duration = FallTimeOneCell * System.Math.Max(1, System.Math.Abs(segment[0].y - segment[segment.Count - 1].y));
			movement.segments.Add(segment);
			movement.segmentsTiming.Add(timing);
		}
		movement.lastDiagonal = diagonal;
	}
}
