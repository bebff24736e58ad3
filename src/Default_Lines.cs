/*
 * Creates and detonates line fruits, which sweep a row, a column or both. placeLineInFigure queues
 * a line fruit when a figure is a single line of four. lineFruit is the per-cell handler that
 * removes the line and sweeps outward, giving cells further away later delays. comboProcessor
 * handles a line swapped with a line or a bomb, and applyLineBooster sweeps a cross at a chosen
 * point. Each path records animations in a FigureDetonation and passes the swept cells to the
 * shared detonation expansion.
 */
using System.Collections.Generic;
using UnityEngine;
using Zen.Assets;

public class Default_Lines
{
	private Algorithm algorithm;

	private ComboUtils comboUtils;

	private const int CreateLineScore = 30;

	private const int DetonateLineScore = 50;

	private const int LinePropagationTime = 80;

	private const int DetonationTime = 180;

	public Default_Lines(Algorithm algorithm, ComboUtils comboUtils)
	{
		this.algorithm = algorithm;
		this.comboUtils = comboUtils;
	}

	public void placeLineInFigure(FigureDetonation info)
	{
		Figure figure = info.figure;
		if (figure.lines.Count == 1)
		{
			Line l = figure.lines[0];
			if (l.size() == 4)
			{
				// Uses the colour of figureCenterFruit; an unsupported colour gets no line fruit.
				if (!this.comboUtils.isColorSupportedForCombos(info.figureCenterFruit))
				{
					return;
				}
				SwipeInfo lastSwipeInfo = this.comboUtils.core.swipe.getLastSwipeInfo();
				PointPtr pointPtr = this.comboUtils.findEmptySpaceForSpecialFruit(l, lastSwipeInfo, info);
				// A null result from findEmptySpaceForSpecialFruit means no line fruit is placed.
				if (pointPtr != null)
				{
					Fruit replaced = this.algorithm.table.getCell(pointPtr).fruit;
					int lineDirection = StandartFruitLineDirection.Vertical;
					// A run with a fixed x (a column) makes a horizontal line fruit, and a run
					// along a row makes a vertical one.
					if (l.begin.x == l.end.x)
					{
						lineDirection = StandartFruitLineDirection.Horizontal;
					}
					info.figureCenter = pointPtr;
					info.addPointScore(pointPtr, CreateLineScore * this.comboUtils.getIterationCoeficient(), replaced);
					Fruit fruit = new Fruit(this.algorithm.NextID, replaced.color, StandartFruitType.Line, lineDirection);
					this.comboUtils.core.solver.onFruitCreated(fruit);
					info.replaceFruitsDuringDetonation[pointPtr] = fruit;
				}
			}
		}
	}

	/// <summary>
	/// mode maps an (along, 0) offset onto one axis. The x of the mapped board size sets how many
	/// steps run from point in both directions. A cell i steps away gets delay plus 80 times i,
	/// e.g. 3 steps gives delay + 240. Entries are assigned by indexer, so repeated points
	/// overwrite.
	/// </summary>
	private void propagateLine(Point.Modifier mode, int delay, Point point, FigureDetonation info, Dictionary<Point, int> expansion)
	{
		Table table = this.algorithm.table;
		int length = mode(new Point(table.width, table.height)).x;
		for (int i = 1; i < length; i++)
		{
			Point offset = mode(new Point(i, 0));
			Point before = new Point(point.x - offset.x, point.y - offset.y);
			Point after = new Point(point.x + offset.x, point.y + offset.y);
			if (table.getCell(before) != null)
			{
				expansion[before] = delay + i * LinePropagationTime;
			}
			if (table.getCell(after) != null)
			{
				expansion[after] = delay + i * LinePropagationTime;
			}
		}
	}

	private void createLineEffect(int delay, FigureDetonation info, Point point, int lineDirection, int textureId)
	{
		Default_DetonateInfo detonation_info = new Default_DetonateInfo();
		detonation_info.showLineDirection = true;
		detonation_info.lineDirection = lineDirection;
		StateChange action = StateChange.create(DefaultFruitStates.DetonateLine, point, DetonationTime, delay, textureId, detonation_info, true);
		info.addAnimationAction(point, action);
		Dictionary<Point, int> expansion = new Dictionary<Point, int>();
		// Both runs the horizontal and the vertical sweep into the same expansion.
		if (lineDirection == StandartFruitLineDirection.Horizontal || lineDirection == StandartFruitLineDirection.Both)
		{
			this.propagateLine(Point.Horizontal, delay, point, info, expansion);
		}
		if (lineDirection == StandartFruitLineDirection.Vertical || lineDirection == StandartFruitLineDirection.Both)
		{
			this.propagateLine(Point.Vertical, delay, point, info, expansion);
		}
		this.comboUtils.core.calculateDetonation.expandDetonation(expansion, info);
	}

	public FruitDetonationResult lineFruit(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor)
	{
		if (is_neighboor)
		{
			return null;
		}
		Fruit fruit = cell.fruit;
		if (fruit.type == StandartFruitType.Line)
		{
			// A countdown above 1 postpones the blast, the same way it does for bombs.
			if (fruit.delayedDetonation > 1)
			{
				fruit.delayedDetonation--;
				return null;
			}
			// Unlike a bomb, a line leaves the board on its first blast.
			cell.fruit = null;
			int iterationCoeficient = this.comboUtils.getIterationCoeficient();
			info.addPointScore(point, DetonateLineScore * iterationCoeficient, fruit);
			this.createLineEffect(delay, info, point, fruit.lineDirection, fruit.ID);
			this.comboUtils.core.aims.onAimIsCollected(delay, info, point, this.comboUtils.Task_AimFruits, fruit.color);
			return this.comboUtils.createFruitNormalResult(fruit, delay);
		}
		return null;
	}

	/// <summary>
	/// Line+line: both fruits are erased, and a cross in both directions is swept from center.
	/// </summary>
	private void detonateLineLine(int delay, Point center, Point other)
	{
		FigureDetonation info = FigureDetonation.createFromPoint(center);
		this.comboUtils.simpleEraseCell(delay, info, center);
		this.comboUtils.simpleEraseCell(delay, info, other);
		info.addFigureScore(DetonateLineScore * this.comboUtils.getIterationCoeficient());
		this.addLineSplashIfCan(delay, info, center, StandartFruitLineDirection.Both);
		this.comboUtils.core.calculateDetonation.sendToAnimation(info, 0);
	}

	private void addLineSplashIfCan(int delay, FigureDetonation info, Point center, int lineDirection)
	{
		// Points off the board (getCell null) are skipped, so splashes beyond the edge are
		// dropped.
		if (this.algorithm.table.getCell(center) != null)
		{
			this.createLineEffect(delay, info, center, lineDirection, 0);
		}
	}

	/// <summary>
	/// Line+bomb: after both fruits are erased, a cross from center plus vertical sweeps from the
	/// left and right neighbours and horizontal sweeps from the cells above and below clear three
	/// rows and three columns. The side sweeps start 80 later.
	/// </summary>
	private void detonateLineBomb(int delay, Point center, Point other)
	{
		FigureDetonation info = FigureDetonation.createFromPoint(center);
		this.comboUtils.simpleEraseCell(delay, info, center);
		this.comboUtils.simpleEraseCell(delay, info, other);
		info.addFigureScore(DetonateLineScore * this.comboUtils.getIterationCoeficient());
		int x = center.x;
		int y = center.y;
		this.addLineSplashIfCan(delay, info, center, StandartFruitLineDirection.Both);
		this.addLineSplashIfCan(delay + 80, info, new Point(x - 1, y), StandartFruitLineDirection.Vertical);
		this.addLineSplashIfCan(delay + 80, info, new Point(x + 1, y), StandartFruitLineDirection.Vertical);
		this.addLineSplashIfCan(delay + 80, info, new Point(x, y - 1), StandartFruitLineDirection.Horizontal);
		this.addLineSplashIfCan(delay + 80, info, new Point(x, y + 1), StandartFruitLineDirection.Horizontal);
		this.comboUtils.core.calculateDetonation.sendToAnimation(info, 0);
	}

	/// <summary>
	/// Detonates whatever is at p through the shared point processing, then sweeps a cross from p.
	/// </summary>
	public void applyLineBooster(Point p)
	{
		FigureDetonation info = FigureDetonation.createFromPoint(p);
		this.comboUtils.core.calculateDetonation.processFigurePoint(info, p, 0, 0);
		this.addLineSplashIfCan(0, info, p, StandartFruitLineDirection.Both);
		this.comboUtils.core.calculateDetonation.sendToAnimation(info, 0);
	}

	/// <summary>
	/// Checks the fruit on the other side of the swap. Line+line and line+bomb count as combos; a
	/// line with any other fruit returns false, and swaps with no line are left to the other
	/// processors.
	/// </summary>
	public bool comboProcessor(SwipeInfo info, bool detonate)
	{
		int swipeType = info.swipeCell.fruit.type;
		int toType = info.toCell.fruit.type;
		if (swipeType == StandartFruitType.Line || toType == StandartFruitType.Line)
		{
			Fruit fruit = null;
			if (swipeType == StandartFruitType.Line)
			{
				fruit = info.toCell.fruit;
			}
			else
			{
				fruit = info.swipeCell.fruit;
			}
			if (fruit.type == StandartFruitType.Line)
			{
				if (detonate)
				{
					this.detonateLineLine(0, info.to, info.swipe);
				}
				return true;
			}
			if (fruit.type == StandartFruitType.Bomb)
			{
				if (detonate)
				{
					this.detonateLineBomb(0, info.to, info.swipe);
				}
				return true;
			}
		}
		return false;

	}
}	
