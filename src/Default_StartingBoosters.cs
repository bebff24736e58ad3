/*
 * Places the starting boosters selected for a level. placeStartingBoosters turns each selected
 * booster into offers: one super, or two for bomb/stripe. addStartFruits then upgrades random
 * normal fruits if there are enough, and otherwise reserves random empty cells. createBooster is
 * registered with fruitSpawn as a start fruit creator. When it is called for a reserved point, it
 * upgrades the fruit in that cell with the matching offer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zen.Assets;

public class Default_StartingBoosters
{
	private Algorithm algorithm;

	private ComboUtils comboUtils;

	/// <summary>
	/// Counts the bomb/stripe offers applied so far: the first becomes a bomb, later ones become
	/// lines.
	/// </summary>
	private int bomb_stripe_offer;

	private List<Booster> offers = new List<Booster>();

	private List<Point> place_points = new List<Point>();

	public Default_StartingBoosters(Algorithm algorithm, ComboUtils comboUtils)
	{
		this.algorithm = algorithm;
		this.comboUtils = comboUtils;
		this.comboUtils.core.fruitSpawn.addStartFruitCreator(new RandomFruitCreator(this.createBooster));
	}

	private void applyOffer(int offer_i, Cell cell)
	{
		Fruit fruit = cell.fruit;
		Booster booster = this.offers[offer_i];
		if (booster == Booster.Start_BombStripe)
		{
			if (this.bomb_stripe_offer == 0)
			{
				fruit.type = StandartFruitType.Bomb;
			}
			else
			{
				int lineDirection = StandartFruitLineDirection.Horizontal;
				// Random.value lies in [0, 1], so about half the lines come out vertical.
				if (UnityEngine.Random.value >= 0.5)
				{
					lineDirection = StandartFruitLineDirection.Vertical;
				}
				fruit.type = StandartFruitType.Line;
				fruit.lineDirection = lineDirection;
			}
			this.bomb_stripe_offer++;
		}
		else if (booster == Booster.Start_Super)
		{
			// Super fruits carry colour 0.
			fruit.color = 0;
			fruit.type = StandartFruitType.Super;
		}
	}

	private Fruit createBooster(Point p)
	{
		// offers[i] goes to place_points[i], so the point's index picks which booster it gets.
		if (this.place_points.Count > 0 && this.place_points.Contains(p))
		{
			Cell cell = this.algorithm.table.getCell(p);
			int offer_i = this.place_points.IndexOf(p);
			this.applyOffer(offer_i, cell);
			return cell.fruit;
		}
		return null;
	}

	public void placeStartingBoosters()
	{
		List<Booster> starting_boosters = this.comboUtils.core.boosters.starting_boosters;
		if (starting_boosters.Contains(Booster.Start_Super))
		{
			this.addOffer(Booster.Start_Super, 1);
		}
		if (starting_boosters.Contains(Booster.Start_BombStripe))
		{
			this.addOffer(Booster.Start_BombStripe, 2);
		}
		if (this.offers.Count > 0)
		{
			this.addStartFruits();
		}
	}

	private void addOffer(Booster booster, int quantity)
	{
		for (int i = 0; i < quantity; i++)
		{
			this.offers.Add(booster);
		}
	}

	public void addStartFruits()
	{
		if (this.offers.Count > 0)
		{
			List<Point> candidates_later = new List<Point>();
			List<Cell> candidates_now = new List<Cell>();
			this.algorithm.table.forEach(delegate(Cell cell, Point point)
			{
				if (cell != null && cell.showable && !cell.blockMovement && cell.fruit == null)
				{
					candidates_later.Add(point);
				}
				if (Cell.canSwipeCell(cell) && cell.fruit.type == StandartFruitType.Normal)
				{
					candidates_now.Add(cell);
				}
			});
			// All offers are applied at once only when swipeable normal fruits are at least as
			// many as the offers. E.g. 3 offers with 2 candidates fall back to reserving up to 3
			// empty cells.
			if (candidates_now.Count >= this.offers.Count)
			{
				URandom.shuffleArray<Cell>(candidates_now);
				int count = this.offers.Count;
				for (int i = 0; i < count; i++)
				{
					this.applyOffer(i, candidates_now[i]);
				}
			}
			else
			{
				URandom.shuffleArray<Point>(candidates_later);
				int max = Math.Min(candidates_later.Count, this.offers.Count);
				if (max > 0)
				{
					this.place_points = candidates_later.GetRange(0, max);
				}
			}
		}
	}
}
