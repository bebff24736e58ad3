/*
 * Runs a bonus sequence that clears special fruits and converts normal fruits into bonus points.
 * addBonusScore resets detonateIteration, detonates every special fruit on the board one at a time
 * until none remain, converts random normal fruits into lines or bombs, and then detonates those
 * as well. The number of conversions is capped by the remaining moves. detonateIteration counts
 * detonation rounds and decides whether a fruit colour is added after each round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zen.Assets;

public class Default_BonusScore
{
	private Algorithm algorithm;

	private ComboUtils comboUtils;

	private const int AddBonusFruitInterval = 150;

	private const int ReplacementTime = 350;

	private const int BonusFruitScore = 3000;

	private int detonateIteration;

	/// <summary>
	/// Indexed by the current colour count. A colour is added while the entry is at least
	/// detonateIteration, e.g. with 3 colours the entry is 5, so a colour is added in rounds 0 to
	/// 5.
	/// </summary>
	private static List<int> addColorsOnIteration = new List<int>

	{
		0, 0, 0, 5, 15, 30, 50, 100
	};

	/// <summary>
	/// These are templates only: their type and line direction are copied, and the colour comes
	/// from the fruit being replaced.
	/// </summary>
	private static Fruit[] replacements = new Fruit[]
	{
		new Fruit(0, 0, StandartFruitType.Line, StandartFruitLineDirection.Horizontal),
		new Fruit(0, 0, StandartFruitType.Line, StandartFruitLineDirection.Vertical),
		new Fruit(0, 0, StandartFruitType.Bomb, 0)
	};

	public Default_BonusScore(Algorithm algorithm, ComboUtils comboUtils)
	{
		this.algorithm = algorithm;
		this.comboUtils = comboUtils;
	}

	private bool hasSpecialFruit(Cell cell)
	{
		if (Cell.canSwipeCell(cell) && Cell.hasFruit(cell))
		{
			Fruit fruit = cell.fruit;
			if (fruit.type == StandartFruitType.Bomb || fruit.type == StandartFruitType.Line || fruit.type == StandartFruitType.Super)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scans from the last row back to row 0, left to right within a row. Returns the first
	/// swipeable cell holding a bomb, line or super fruit, or null.
	/// </summary>
	private PointPtr findSpecialFruit()
	{
		for (int i = this.algorithm.table.height - 1; i >= 0; i--)
		{
			for (int j = 0; j < this.algorithm.table.width; j++)
			{
				Cell cell = this.algorithm.table.getCell2(j, i);
				if (this.hasSpecialFruit(cell))
				{
					return new PointPtr(j, i);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Each round handles one fruit: it sets delayedDetonation to 1 when it is 0, leaves other
	/// values unchanged, and lets detonateAndFallDownMatching resolve the board before the next
	/// search.
	/// </summary>
	private void detonateSpecialFruitsOnBoard()
	{
		for (PointPtr specialPoint = this.findSpecialFruit(); specialPoint != null; specialPoint = this.findSpecialFruit())
		{
			Cell cell = this.algorithm.table.getCell(specialPoint);
			if (cell.fruit.delayedDetonation == 0)
			{
				cell.fruit.delayedDetonation = 1;
			}
			this.comboUtils.core.detonation.detonateAndFallDownMatching();
			int colorsCount = this.comboUtils.core.fruitSpawn.getColorsCount();
			if (Default_BonusScore.addColorsOnIteration[colorsCount] >= this.detonateIteration)
			{
				this.comboUtils.core.fruitSpawn.addFruitColor(StandartCombinations.allowedColors);
			}
			this.detonateIteration++;
		}
	}

	private void placeSpecialFruits()
	{
		// The placement animations start when the last planned task ends.
		int delay = this.algorithm.taskPlanner.getLastTaskEndTime();
		List<Point> special_places = new List<Point>();
		this.algorithm.table.forEach(delegate(Cell cell, Point p)
		{
			if (Cell.hasFruit(cell) && cell.fruit.type == StandartFruitType.Normal)
			{
				special_places.Add(p);
			}
		});

		// Only as many fruits as moves remain are converted, e.g. 12 normal fruits and 5 moves
		// convert 5 random ones.
		int max = Math.Min(special_places.Count, this.comboUtils.core.game_status.moves);
		URandom.shuffleArray<Point>(special_places);
		special_places = special_places.GetRange(0, max);
		if (special_places.Count > 0)
		{
			foreach (Point point in special_places)
			{
				Cell cell = this.algorithm.table.getCell(point);
				Fruit template = URandom.getArrayRandomElement<Fruit>(Default_BonusScore.replacements);
				// The new fruit gets a fresh ID and keeps the old colour. The cell switches at
				// once, while the old fruit's ID drives the replace animation.
				Fruit bonusFruit = new Fruit(this.algorithm.NextID, cell.fruit.color, template.type, template.lineDirection);
				Fruit oldFruit = cell.fruit;
				cell.fruit = bonusFruit;
				FigureDetonation info = FigureDetonation.createFromPoint(point);
				Default_DetonateInfo detonation_info = new Default_DetonateInfo();
				detonation_info.replacementFruit = bonusFruit;
				StateChange action = StateChange.create(DefaultFruitStates.PlaceBonusFruit, point, ReplacementTime, delay, oldFruit.ID, detonation_info, true);
				info.addPointScore(point, BonusFruitScore, oldFruit);
				info.addAnimationAction(point, action);
				this.comboUtils.core.calculateDetonation.sendToAnimation(info, 0);
				// Each conversion starts 150 after the previous one.
				delay = delay + AddBonusFruitInterval;
			}
		}
	}

	public void addBonusScore()
	{
		this.detonateIteration = 0;
		this.detonateSpecialFruitsOnBoard();
		this.placeSpecialFruits();
		this.detonateSpecialFruitsOnBoard();
	}
}
