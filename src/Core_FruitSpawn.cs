using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// New fruits: the board's first fill and the refill, in the level's colours, handed to the
/// creators that may replace them.
/// </summary>
public class Core_FruitSpawn {
	ShuffleMatch3Core core;
	List<int> colors;
	List<RandomFruitCreator> startCreators = new List<RandomFruitCreator>();
	List<RandomFruitCreator> refillCreators = new List<RandomFruitCreator>();

	public void init(ShuffleMatch3Core core) {
		this.core = core;
		int count = Mathf.Min(core.level_info.colors, StandartCombinations.allowedColors.Count);
		colors = StandartCombinations.allowedColors.GetRange(0, count);
	}

	/// <summary>
	/// Asked in order for each cell of the first fill, after a normal fruit is put in it; the
	/// first fruit returned takes the cell.
	/// </summary>
	public void addStartFruitCreator(RandomFruitCreator creator) {
		startCreators.Add(creator);
	}

	/// <summary>
	/// The same for each fruit of a refill.
	/// </summary>
	public void addRefillFruitCreator(RandomFruitCreator creator) {
		refillCreators.Add(creator);
	}

	public int getColorsCount() {
		return colors.Count;
	}

	/// <summary>
	/// Spawns the first allowed colour not spawned yet.
	/// </summary>
	public void addFruitColor(List<int> allowed) {
		foreach (int color in allowed) {
			if (!colors.Contains(color)) {
				colors.Add(color);
				return;
			}
		}
	}

	public int getRandomColor() {
		return URandom.getArrayRandomElement<int>(colors);
	}

	public static bool canHoldFruit(Cell cell) {
		return cell != null && cell.showable && !cell.blockMovement;
	}

	/// <summary>
	/// Fills every empty cell, choosing colours that make no line of three with the cells
	/// below and to the left.
	/// </summary>
	public void fillTable() {
		Table table = core.algorithm.table;
		table.forEach(delegate (Cell cell, Point p) {
			if (canHoldFruit(cell) && cell.fruit == null) {
				List<int> allowed = new List<int>();
				foreach (int color in colors) {
					if (!sameColor(table, p, -1, 0, color) && !sameColor(table, p, 0, -1, color)) {
						allowed.Add(color);
					}
				}
				int chosen = URandom.getArrayRandomElement<int>(allowed.Count > 0 ? allowed : colors);
				cell.fruit = new Fruit(core.algorithm.NextID, chosen, StandartFruitType.Normal);
				create(startCreators, cell, p);
			}
		});
	}

	static bool sameColor(Table table, Point p, int dx, int dy, int color) {
		return Cell.getCellColor(table.getCell2(p.x + dx, p.y + dy)) == color
			&& Cell.getCellColor(table.getCell2(p.x + 2 * dx, p.y + 2 * dy)) == color;
	}

	/// <summary>
	/// Puts a new fruit into the empty cell at p and returns it.
	/// </summary>
	public Fruit createFruit(Point p) {
		Cell cell = core.algorithm.table.getCell(p);
		cell.fruit = new Fruit(core.algorithm.NextID, getRandomColor(), StandartFruitType.Normal);
		create(refillCreators, cell, p);
		return cell.fruit;
	}

	static void create(List<RandomFruitCreator> creators, Cell cell, Point p) {
		foreach (RandomFruitCreator creator in creators) {
			Fruit fruit = creator(p);
			if (fruit != null) {
				cell.fruit = fruit;
				return;
			}
		}
	}
}
