/*
 * Turns matched figures into bomb fruits and detonates them in two stages. placeBombInFigure
 * queues a new bomb at a figure's first intersection point. bombFruit is the per-cell handler: the
 * first hit blasts at radius 1 and leaves the bomb marked with BombRadius1Next, and a later hit
 * blasts again and removes it. comboProcessor handles two swapped bombs by pre-marking one for a
 * radius-2 finish. Each blast records its own animation and feeds the square of cells around it
 * into the shared detonation expansion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zen.Assets;

public class Default_Bomb
{
	private Algorithm algorithm;
	
	private ComboUtils comboUtils;

	private const int CreateBombScore = 40;

	private const int DetonateBombScore = 50;

	/// <summary>
	/// Animation length passed to StateChange.create for the bomb's own blast.
	/// </summary>
	private const int DetonationTime = 1000;

	/// <summary>
	/// Added to the bomb's delay before the surrounding cells start to detonate.
	/// </summary>
	private const int DetonationNearDelay = 700;

	/// <summary>
	/// Sentinels stored in Fruit.delayedDetonation. They are negative, so they never fall into the
	/// positive countdown that bombFruit decrements.
	/// </summary>
	private const int BombRadius1Next = -1;

	private const int BombRadius2Next = -2;

	public Default_Bomb(Algorithm algorithm, ComboUtils comboUtils)
	{
		this.algorithm = algorithm;
		this.comboUtils = comboUtils;
	}

	public void placeBombInFigure(FigureDetonation info)
	{
		Figure figure = info.figure;
		// Only figures with a non-empty intersections list get a bomb, and the first entry becomes
		// its position.
		if (figure.intersections.Count > 0)
		{
			Point point = figure.intersections[0];
			Cell cell = this.algorithm.table.getCell(point);
			// The fruit there must exist, have a combo-supported colour and pass canPlaceFruit, or
			// no bomb is made.
			if (Cell.hasFruit(cell) && this.comboUtils.isColorSupportedForCombos(cell.fruit) && this.comboUtils.canPlaceFruit(point, cell.fruit, info))
			{
				info.figureCenter = point;
				// Creation score is 40 times the iteration coefficient, e.g. 80 at coefficient 2.
				info.addPointScore(point, CreateBombScore * this.comboUtils.getIterationCoeficient(), cell.fruit);
				Fruit fruit = new Fruit(this.algorithm.NextID, cell.fruit.color, StandartFruitType.Bomb, 0);
				this.comboUtils.core.solver.onFruitCreated(fruit);
				// The bomb is not written to the cell here; it is keyed by point in
				// replaceFruitsDuringDetonation, to be swapped in during the detonation.
				info.replaceFruitsDuringDetonation[point] = fruit;
			}
		}
	}

	/// <summary>
	/// Adds every on-board cell in the (2r+1) by (2r+1) square around p, except p itself, all with
	/// the same delay: radius 1 gives up to 8 cells and radius 2 up to 24.
	/// </summary>
	private void expandForBomb(Point p, Dictionary<Point, int> expansion, int delay, int radius)
	{
		Table table = this.algorithm.table;
		for (int i = p.x - radius; i <= p.x + radius; i++)
		{
			for (int j = p.y - radius; j <= p.y + radius; j++)
			{
				Point point = new Point(i, j);
				if (!p.Equals(point))
				{
					// getCell returns null for off-board points, which are skipped.
					if (table.getCell(point) != null)
					{
						expansion.Add(point, delay);
					}
				}
			}
		}
	}

	/// <summary>
	/// Records the bomb's own animation at delay, then detonates its neighbourhood
	/// DetonationNearDelay later, e.g. delay 0 hits neighbours at 700.
	/// </summary>
	private void detonateBombAnimation(int delay, FigureDetonation info, Point point, int bombRadius, int textureId, int state)
	{
		Default_DetonateInfo detonation_info = new Default_DetonateInfo();
		detonation_info.bombRadius = bombRadius;
		StateChange action = StateChange.create(state, point, DetonationTime, delay, textureId, detonation_info, true);
		info.addAnimationAction(point, action);
		Dictionary<Point, int> expansion = new Dictionary<Point, int>();
		this.expandForBomb(point, expansion, delay + DetonationNearDelay, bombRadius);
		this.comboUtils.core.calculateDetonation.expandDetonation(expansion, info);
	}

	public FruitDetonationResult bombFruit(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor)
	{
		// Bombs react only to a direct hit, not to being next to a detonation.
		if (is_neighboor)
		{
			return null;
		}
		Fruit fruit = cell.fruit;
		if (fruit.type == StandartFruitType.Bomb)
		{
			// A countdown above 1 postpones the blast: each pass decrements it and leaves the bomb
			// in place.
			if (fruit.delayedDetonation > 1)
			{
				fruit.delayedDetonation--;
				return null;
			}
			int iterationCoeficient = this.comboUtils.getIterationCoeficient();
			info.addPointScore(point, DetonateBombScore * iterationCoeficient, fruit);
			int bombRadius = 1;
			int state = 0;
			// BombRadius1Next marks a bomb that has already blown once. This second blast removes it.
			if (fruit.delayedDetonation == BombRadius1Next)
			{
				state = DefaultFruitStates.DetonateBomb2;
				cell.fruit = null;
			}
			else if (fruit.delayedDetonation == BombRadius2Next)
			{
				state = DefaultFruitStates.DetonateBomb2;
				cell.fruit = null;
				bombRadius = 2;
			}
			else
			{
				// First blast: radius 1, and the bomb stays on the board, marked so the next hit
				// finishes it.
				state = DefaultFruitStates.DetonateBomb1;
				fruit.delayedDetonation = BombRadius1Next;
			}
			this.detonateBombAnimation(delay, info, point, bombRadius, fruit.ID, state);
			this.comboUtils.core.aims.onAimIsCollected(delay, info, point, this.comboUtils.Task_AimFruits, fruit.color);
			return this.comboUtils.createFruitNormalResult(fruit, delay);
		}
		return null;
	}

	/// <summary>
	/// Bomb+bomb: the bomb at other is erased, and the center bomb is marked BombRadius2Next and
	/// blown at radius 2 right away.
	/// </summary>
	private void detonateBombBomb(int delay, Point center, Point other)
	{
		FigureDetonation info = FigureDetonation.createFromPoint(center);
		this.comboUtils.simpleEraseCell(delay, info, other);
		info.addFigureScore(DetonateBombScore * this.comboUtils.getIterationCoeficient());
		Cell cell = this.algorithm.table.getCell(center);
		cell.fruit.delayedDetonation = BombRadius2Next;
		this.detonateBombAnimation(delay, info, center, 2, cell.fruit.ID, DefaultFruitStates.DetonateBomb1);
		this.comboUtils.core.calculateDetonation.sendToAnimation(info, 0);
	}
	
	/// <summary>
	/// Returns true for a bomb+bomb swap, and detonates only when detonate is set, so callers can
	/// test a swap first. The destination cell becomes the center.
	/// </summary>
	public bool comboProcessor(SwipeInfo info, bool detonate)
	{
		int swipeType = info.swipeCell.fruit.type;
		int toType = info.toCell.fruit.type;
		if (swipeType == StandartFruitType.Bomb && toType == StandartFruitType.Bomb)
		{
			if (detonate)
			{
				this.detonateBombBomb(0, info.to, info.swipe);
			}
			return true;
		}
		return false;

	}
}
