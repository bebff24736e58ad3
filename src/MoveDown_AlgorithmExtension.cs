/*
 * After each detonation, every fruit of this kind is checked. One standing on a cell with the
 * layer is detonated as a one-point figure centred on itself and sent to the animation. Each other
 * fruit adds to three sums: the rows still to drop to the next layer cell below, the blocking
 * cells on that way, and whether the cell right below blocks. The sums are averaged and handed to
 * the solver. The callback is registered through getDetonationFinishedCallbacks, and its result
 * says whether any fruit was collected.
 */
using System.Collections.Generic;

/// <summary>
/// The sinking fruits of one kind in one game: once a detonation is over, those on their layer
/// go off; while the solver simulates, it gets how far the others still have to go.
/// </summary>
public class MoveDown_AlgorithmExtension : CustomFruit_AlgorithmExtension
{
	MoveDownFeature.Config md_config;

	public MoveDown_AlgorithmExtension(CustomFruit_Config config, MoveDownFeature.Config md_config) : base(config)
	{
		this.md_config = md_config;
	}

	bool onDetonationFinished(bool has_something_detonated)
	{
		Table table = algorithm.table;
		int layerId = md_config.detonateOnLayerId;
		bool collected = false;
		MoveDownStats stats = new MoveDownStats();
		stats.info = md_config.solverInfo;
		int count = 0;
		table.forEach(delegate (Cell cell, Point p) {
			if (cell.fruit == null || cell.fruit.type != config.fruitType)
			{
				return;
			}
			if (LayerFeature.getCount(cell, layerId) > 0)
			{
				FigureDetonation info = FigureDetonation.createFromPoint(p);
				info.figureCenterFruit = cell.fruit;
				onFruitDetonated(0, info, p, cell, false);
				core.calculateDetonation.sendToAnimation(info, 0);
				collected = true;
				return;
			}
			count++;
			// Walks down from the row below. Fruit at y=5 with the layer at y=2 stops at y=2,
			// height 3. With no layer below, y ends at 0, height 5. A fruit on row 0 gives y=-1,
			// no loop and, after Max, height 0.
			int y = p.y - 1;
			while (y > 0 && LayerFeature.getCount(table.getCell2(p.x, y), layerId) == 0)
			{
				y--;
			}
			stats.averageHeight += p.y - System.Math.Max(y, 0);
			// The target row itself is counted too. The y2 >= 0 bound covers y=-1.
			for (int y2 = p.y - 1; y2 >= y && y2 >= 0; y2--)
			{
				Cell below = table.getCell2(p.x, y2);
				if (below != null && below.blockMovement)
				{
					stats.averageBlocked++;
				}
			}
			Cell next = table.getCell2(p.x, p.y - 1);
			if (next != null && next.blockMovement)
			{
				stats.averageNotMovable++;
			}
		});
		// Collected fruits are not in count. When none are left off their layer, no stats are
		// sent.
		if (count > 0)
		{
			stats.averageHeight /= count;
			stats.averageBlocked /= count;
			stats.averageNotMovable /= count;
			core.solver.setMoveDownStats(config.fruitType, stats);
		}
		return collected;
	}

	public override List<DetonationFinishedCallback> getDetonationFinishedCallbacks()
	{
		return new List<DetonationFinishedCallback>() { onDetonationFinished };
	}
}
