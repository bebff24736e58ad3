using System.Collections.Generic;

/// <summary>
/// What the standard pieces share: the core, the normal fruit, the AimFruits task and the
/// helpers for placing and erasing pieces.
/// </summary>
public class ComboUtils {
	public ShuffleMatch3Core core;
	public Default_NormalFruit normalFruit;
	public int Task_AimFruits;

	/// <summary>
	/// Custom fruit types whose cell a new special piece may take.
	/// </summary>
	public HashSet<int> autoReplacementTypes = new HashSet<int>();

	public ComboUtils(ShuffleMatch3Core core) {
		this.core = core;
		Task_AimFruits = FeatureManager.Instance.getTaskTypeByName("AimFruits").id;
	}

	public int getIterationCoeficient() {
		return core.detonation.iteration;
	}

	public FruitDetonationResult createFruitNormalResult(Fruit fruit, int delay) {
		return new FruitDetonationResult();
	}

	public bool isColorSupportedForCombos(Fruit fruit) {
		return fruit != null && StandartCombinations.allowedColors.Contains(fruit.color);
	}

	/// <summary>
	/// The fruit at p goes off into the piece put there, and no piece is put there yet.
	/// </summary>
	public bool canPlaceFruit(Point p, Fruit fruit, FigureDetonation info) {
		return fruit != null && info.getReplacementFruit(p) == null
			&& (fruit.type == StandartFruitType.Normal || autoReplacementTypes.Contains(fruit.type));
	}

	/// <summary>
	/// Where on the line a special piece goes: the swiped cells first, then the line's cells in
	/// order; null when none can take it.
	/// </summary>
	public PointPtr findEmptySpaceForSpecialFruit(Line line, SwipeInfo last, FigureDetonation info) {
		List<Point> points = Core_FindMoves.getLinePoints(line);
		List<Point> candidates = new List<Point>();
		if (last != null) {
			candidates.Add(last.to);
			candidates.Add(last.swipe);
		}
		candidates.AddRange(points);
		foreach (Point p in candidates) {
			Cell cell = core.algorithm.table.getCell(p);
			if (points.Contains(p) && cell != null && canPlaceFruit(p, cell.fruit, info)) {
				return new PointPtr(p.x, p.y);
			}
		}
		return null;
	}

	/// <summary>
	/// Takes the fruit off the cell with the normal detonation.
	/// </summary>
	public void simpleEraseCell(int delay, FigureDetonation info, Point p) {
		Cell cell = core.algorithm.table.getCell(p);
		if (Cell.hasFruit(cell)) {
			normalFruit.removePointAsNormalFruit(delay, info, p, cell.fruit);
			cell.fruit = null;
		}
	}
}
