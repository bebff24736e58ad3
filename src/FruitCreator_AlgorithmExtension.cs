/*
 * Drops a fruit next to a fruit creator each time its layer is hit. onLayerHit puts a plain fruit
 * of the creator's colour into the first free neighbour and reports it to the solver. It then adds
 * a one-cell move from the creator's cell to the hit's detonation, started after the hit's delay.
 */
using System.Collections.Generic;

/// <summary>
/// A fruit creator in one game: a hit drops a fruit next to it, counted by the solver as made
/// by a creator.
/// </summary>
public class FruitCreator_AlgorithmExtension : LayerFeature_AlgorithmExtension
{
	int color;

	public FruitCreator_AlgorithmExtension(LayerFeature.Config config, int color) : base(config)
	{
		this.color = color;
	}

	protected override bool onLayerHit(int delay, FigureDetonation info, Point p, Cell cell)
	{
		// Tried in this order: for p = (3, 4) that is (3, 3), (2, 4), (4, 4), (3, 5). The break
		// stops at the first fruit made, so a hit makes at most one fruit, and none when no
		// neighbour is free.
		Point[] targets = { new Point(p.x, p.y - 1), new Point(p.x - 1, p.y), new Point(p.x + 1, p.y), new Point(p.x, p.y + 1) };
		foreach (Point q in targets)
		{
			Cell target = algorithm.table.getCell(q);
			if (Core_FruitSpawn.canHoldFruit(target) && target.fruit == null)
			{
				Fruit fruit = new Fruit(algorithm.NextID, color, StandartFruitType.Normal);
				target.fruit = fruit;
				core.solver.onFruitCreated(fruit);
				FallDownMovement movement = new FallDownMovement();
				movement.newFruit = fruit;
				movement.moveFruit = fruit;
				movement.startPoint = p;
				movement.segments.Add(new List<Point>() { p, q });
				FallDownMovement.Timing timing = new FallDownMovement.Timing();
				timing.duration = Core_FallDown.FallTimeOneCell;
				movement.segmentsTiming.Add(timing);
				info.addAnimationAction(q, StateChange.create(CoreStates.MoveFruitDown, q, timing.duration, delay, fruit.ID, movement, true));
				break;
			}
		}
		return true;
	}
}
