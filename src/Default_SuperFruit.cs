/*
 * Creates and detonates super fruits, which act on every fruit of one colour or on the whole
 * board. placeSuperInFigure queues a super for a figure that has a line of five or more.
 * superFruit, the per-cell handler, blasts the most common colour. comboProcessor pairs a super
 * with another super (the whole board), a line or bomb (that colour becomes delayed lines or
 * bombs) or a coloured fruit (that colour is detonated). Each path goes through
 * detonateMagicFruits, which removes and scores the center and schedules the other points with
 * delays that grow with distance from the board's middle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zen.Assets;

public class Default_SuperFruit
{
	private delegate Fruit FruitReplacement(int detonation_delay);

	private Algorithm algorithm;

	private ComboUtils comboUtils;

	private const int CreateSuperScore = 100;

	private const int DetonateSuperScore = 500;

	public const int SuperFlyTime = 400;

	public const int SuperDetonate = 250;

	/// <summary>
	/// Delay after the center's blast before the other points start.
	/// </summary>
	public const int SuperStartOther = 200;

	/// <summary>
	/// Added delay per unit of distance from the board's middle.
	/// </summary>
	public const int SuperPropagationTime = 60;

	public const int SuperReplaceTime = 100;

	public Default_SuperFruit(Algorithm algorithm, ComboUtils comboUtils)
	{
		this.algorithm = algorithm;
		this.comboUtils = comboUtils;
	}

	/// <summary>
	/// Returns the first line of the figure with size 5 or more, or null.
	/// </summary>
	private Line findLineForSuper(Figure figure)
	{
		foreach (Line current in figure.lines)
		{
			if (current.size() >= 5)
			{
				return current;
			}
		}
		return null;
	}

	public FruitDetonationResult superFruit(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor)
	{
		if (is_neighboor)
		{
			return null;
		}
		Fruit fruit = cell.fruit;
		if (fruit.type == StandartFruitType.Super)
		{
			// A countdown above 1 postpones the blast, as it does for bombs and lines.
			if (fruit.delayedDetonation > 1)
			{
				fruit.delayedDetonation--;
				return null;
			}
			// autostart is false here, so this info is not sent to animation by this call.
			this.detonateMagicFruitWithMaxColor(delay, point, info, false);
			return this.comboUtils.createFruitNormalResult(fruit, delay);
		}
		return null;
	}

	public void placeSuperInFigure(FigureDetonation info)
	{
		Line line = this.findLineForSuper(info.figure);
		if (line != null)
		{
			SwipeInfo lastSwipeInfo = this.comboUtils.core.swipe.getLastSwipeInfo();
			PointPtr pointPtr = this.comboUtils.findEmptySpaceForSpecialFruit(line, lastSwipeInfo, info);
			if (pointPtr != null)
			{
				Fruit replaced = this.algorithm.table.getCell(pointPtr).fruit;
				info.figureCenter = pointPtr;
				info.addPointScore(pointPtr, CreateSuperScore * this.comboUtils.getIterationCoeficient(), replaced);
				// The super gets colour 0, the same as the starting super booster.
				Fruit fruit = new Fruit(this.algorithm.NextID, 0, StandartFruitType.Super, 0);
				this.comboUtils.core.solver.onFruitCreated(fruit);
				info.replaceFruitsDuringDetonation[pointPtr] = fruit;
			}
		}
	}

	/// <summary>
	/// The new bomb takes f_color's colour and a delayedDetonation countdown of detonation_delay
	/// passes.
	/// </summary>
	private Fruit replaceWithBomb(Fruit f_color, int detonation_delay)
	{
		return new Fruit(this.algorithm.NextID, f_color.color, StandartFruitType.Bomb, 0)
		{
			delayedDetonation = detonation_delay
		};
	}

	private Default_SuperFruit.FruitReplacement getBombReplacement(Fruit f_color)
	{
		// Captures f_color, so replaceAndDetonateSuperPoints only has to supply the pass count.
		return (int detonation_delay) => this.replaceWithBomb(f_color, detonation_delay);
	}

	private Fruit replaceWithLine(Fruit f_color, int detonation_delay)
	{
		int lineDirection = StandartFruitLineDirection.Horizontal;
		// Range(0, 2) on ints returns 0 or 1, giving an even split between directions.
		if (UnityEngine.Random.Range(0, 2) == 1)
		{
			lineDirection = StandartFruitLineDirection.Vertical;
		}
		return new Fruit(this.algorithm.NextID, f_color.color, StandartFruitType.Line, lineDirection)
		{
			delayedDetonation = detonation_delay
		};
	}

	private Default_SuperFruit.FruitReplacement getLineReplacement(Fruit f_color)
	{
		return (int detonation_delay) => this.replaceWithLine(f_color, detonation_delay);
	}

	public bool comboProcessor(SwipeInfo info, bool detonate)
	{
		int swipeType = info.swipeCell.fruit.type;
		int toType = info.toCell.fruit.type;
		if (swipeType == StandartFruitType.Super || toType == StandartFruitType.Super)
		{
			Point main;
			Fruit f_color;
			Point point;
			if (swipeType == StandartFruitType.Super)
			{
				main = info.swipe;
				point = info.to;
				f_color = info.toCell.fruit;
			}
			else
			{
				main = info.to;
				point = info.swipe;
				f_color = info.swipeCell.fruit;
			}
			// Super, line and bomb are tested before plain colour, so a special partner triggers
			// its combo instead of a colour clear. A partner with no colour and no special type
			// returns false.
			if (f_color.type == StandartFruitType.Super)
			{
				if (detonate)
				{
					this.detonateMagicAll(0, main, point);
				}
				return true;
			}
			if (f_color.type == StandartFruitType.Line)
			{
				if (detonate)
				{
					this.detonateMagicFruitWithDefinedColor(0, main, f_color.color, this.getLineReplacement(f_color));
				}
				return true;
			}
			if (f_color.type == StandartFruitType.Bomb)
			{
				if (detonate)
				{
					this.detonateMagicFruitWithDefinedColor(0, main, f_color.color, this.getBombReplacement(f_color));
				}
				return true;
			}
			if (Fruit.hasColor(f_color))
			{
				if (detonate)
				{
					this.detonateMagicFruitWithDefinedColor(0, main, f_color.color, null);
				}
				return true;
			}
		}
		return false;
	}

	private void detonateMagicFruitWithDefinedColor(int delay, Point point, int color, Default_SuperFruit.FruitReplacement replacements = null)
	{
		Dictionary<int, List<Point>> colorGroups = this.groupFruitsByColor();
		List<Point> points = colorGroups[color];
		this.detonateMagicFruits(delay, point, points, null, replacements, true);
	}

	/// <summary>
	/// Buckets points by getCellColor. Negative colours and fruits whose delayedDetonation is not 0
	/// are left out.
	/// </summary>
	private Dictionary<int, List<Point>> groupFruitsByColor()
	{
		Dictionary<int, List<Point>> each_color_elements = new Dictionary<int, List<Point>>();
		this.algorithm.table.forEach(delegate(Cell curr_cell, Point point)
		{
			int cellColor = Cell.getCellColor(curr_cell);
			if (cellColor >= 0 && curr_cell.fruit.delayedDetonation == 0)
			{
				if (!each_color_elements.ContainsKey(cellColor))
				{
					each_color_elements[cellColor] = new List<Point>();
				}
				each_color_elements[cellColor].Add(point);
			}
		});
		return each_color_elements;
	}

	/// <summary>
	/// Super+super: the partner is removed as a normal fruit and processed first. Then every point
	/// visited by the table's forEach, except main, is detonated from main.
	/// </summary>
	private void detonateMagicAll(int delay, Point main, Point second)
	{
		FigureDetonation info = FigureDetonation.createFromPoint(second);
		Cell cell = this.algorithm.table.getCell(second);
		this.comboUtils.normalFruit.removePointAsNormalFruit(delay, info, second, cell.fruit, null);
		cell.fruit = null;
		this.comboUtils.core.calculateDetonation.processFigurePoint(info, second, delay, 0);
		List<Point> points = new List<Point>();
		this.algorithm.table.forEach(delegate(Cell table_cell, Point p)
		{
			if (!p.Equals(main))
			{
				points.Add(p);
			}
		});
		this.detonateMagicFruits(delay, main, points, info, null, true);
	}

	private Dictionary<Point, int> getSuperDetonationDelay(int delay, List<Point> points)
	{
		Table table = this.algorithm.table;
		// The board's middle in cell coordinates: a 9x9 board gives (4, 4), and an 8x8 board gives
		// (3.5, 3.5).
		Vector2 center = new Vector2(table.width - 1, table.height - 1) * 0.5f;
		Dictionary<Point, int> delays = new Dictionary<Point, int>();
		foreach (Point current in points)
		{
			float distance = Vector2.Distance(center, current);
			// E.g. a point at distance 3 from the middle gets delay + 180.
			delays[current] = delay + Mathf.RoundToInt(distance * SuperPropagationTime);
		}
		return delays;
	}

	private void detonateSuperPoints(int delay, List<Point> points, FigureDetonation info)
	{
		Dictionary<Point, int> expansion = this.getSuperDetonationDelay(delay, points);
		this.comboUtils.core.calculateDetonation.expandDetonation(expansion, info);
	}

	/// <summary>
	/// Nothing is detonated here directly. Each normal fruit becomes the replacement with a
	/// countdown, other fruits with no countdown get the same countdown, and fruits already
	/// counting down keep theirs.
	/// </summary>
	private void replaceAndDetonateSuperPoints(int delay, List<Point> points, FigureDetonation info, Default_SuperFruit.FruitReplacement replacements)
	{
		Dictionary<Point, int> delays = this.getSuperDetonationDelay(delay, points);
		for (int i = 0; i < points.Count; i++)
		{
			Point point = points[i];
			Cell cell = this.algorithm.table.getCell(point);
			Fruit fruit = cell.fruit;
			// The replace animation starts at the computed delay, which already includes the base.
			StateChange action = StateChange.create(DefaultFruitStates.DetonateSuperReplace, point, SuperReplaceTime, delays[point], fruit.ID, null, true);
			// The pass count depends on the row, shorter for higher y.
			int passes = this.algorithm.table.height - point.y + 1;
			if (cell.fruit.type == StandartFruitType.Normal)
			{
				Fruit replacement = replacements(passes);
				// The replacement rides on the action's argument.
				action.argument = replacement;
				cell.fruit = replacement;
			}
			else if (cell.fruit.delayedDetonation == 0)
			{
				cell.fruit.delayedDetonation = passes;
			}
			info.addAnimationAction(point, action);
		}
	}

	/// <summary>
	/// A null info starts a fresh FigureDetonation at center. The center cell is emptied before
	/// processFigurePoint runs on it.
	/// </summary>
	private void detonateMagicFruits(int delay, Point center, List<Point> points, FigureDetonation info, Default_SuperFruit.FruitReplacement replacements = null, bool autostart = true)
	{
		if (info == null)
		{
			info = FigureDetonation.createFromPoint(center);
		}
		Cell centerCell = this.algorithm.table.getCell(center);
		Fruit centerFruit = centerCell.fruit;
		centerCell.fruit = null;
		this.comboUtils.core.calculateDetonation.processFigurePoint(info, center, delay, 0);
		StateChange action = StateChange.create(DefaultFruitStates.DetonateSuperCenter, center, 650, delay, centerFruit.ID, null, true);
		info.addAnimationAction(center, action);
		int iterationCoeficient = this.comboUtils.getIterationCoeficient();
		// Scores 500 times the coefficient, e.g. 1000 at coefficient 2, with no fruit attached.
		info.addPointScore(center, iterationCoeficient * DetonateSuperScore, null);
		int othersDelay = delay + SuperStartOther;
		if (replacements != null)
		{
			this.replaceAndDetonateSuperPoints(othersDelay, points, info, replacements);
		}
		else
		{
			this.detonateSuperPoints(othersDelay, points, info);
		}
		if (autostart)
		{
			this.comboUtils.core.calculateDetonation.sendToAnimation(info, 0);
		}
	}

	private void detonateMagicFruitWithMaxColor(int delay, Point point, FigureDetonation info, bool autostart = true)
	{
		List<Point> points = this.findMaxFruitsOnTable();
		this.detonateMagicFruits(delay, point, points, info, null, autostart);
	}

	/// <summary>
	/// Ties go to the colour visited last, because &gt;= replaces the pick on equal counts. With no
	/// colours found, it returns an empty list.
	/// </summary>
	private List<Point> findMaxFruitsOnTable()
	{
		Dictionary<int, List<Point>> colorGroups = this.groupFruitsByColor();
		List<int> colors = new List<int>(colorGroups.Keys);
		if (colors.Count == 0)
		{
			return new List<Point>();
		}
		int maxColor = colors[0];
		int count = colorGroups[maxColor].Count;
		foreach (int current in colors)
		{
			List<Point> colorPoints = colorGroups[current];
			if (colorPoints.Count >= count)
			{
				count = colorPoints.Count;
				maxColor = current;
			}
		}
		return colorGroups[maxColor];
	}
}
