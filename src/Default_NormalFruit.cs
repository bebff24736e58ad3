/*
 * Removes plain fruits during detonation and registers itself as comboUtils.normalFruit, so other
 * handlers can reuse removePointAsNormalFruit. normalFruit scores the fruit, puts any queued
 * replacement fruit in its place, picks a sound, and records the removal animation.
 */
using UnityEngine;

public class Default_NormalFruit
{
	private ComboUtils comboUtils;

	private const int MaxNormalSoundId = 8;

	public const int DetonationTime = 180;

	public Default_NormalFruit(Algorithm algorithm, ComboUtils comboUtils)
	{
		this.comboUtils = comboUtils;
		this.comboUtils.normalFruit = this;
	}

	public void removePointAsNormalFruit(int delay, FigureDetonation info, Point point, Fruit f, Default_DetonateInfo detonation_info = null)
	{
		if (detonation_info == null)
		{
			detonation_info = new Default_DetonateInfo();
		}
		StateChange action = StateChange.create(DefaultFruitStates.DetonateNormal, point, DetonationTime, delay,  f.ID, detonation_info, true);
		info.addAnimationAction(point, action);
	}

	public FruitDetonationResult normalFruit(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor)
	{
		if (is_neighboor)
		{
			return null;
		}
		Fruit fruit = cell.fruit;
		if (fruit.type == StandartFruitType.Normal)
		{
			cell.fruit = null;
			int iterationCoeficient = this.comboUtils.getIterationCoeficient();
			// A flat 20 per fruit times the iteration coefficient, added to the figure rather than
			// to a point.
			info.addFigureScore(20 * iterationCoeficient);
			Default_DetonateInfo detonation_info = new Default_DetonateInfo();
			Fruit replacementFruit = info.getReplacementFruit(point);
			if (replacementFruit != null)
			{
				detonation_info.replacementFruit = replacementFruit;
				// Sound id 0 is used when a replacement fruit takes the cell.
				detonation_info.normalSoundId = 0;
				cell.fruit = replacementFruit;
			}
			else
			{
				// Otherwise the sound follows the coefficient, capped at 8, e.g. coefficient 11
				// plays sound 8.
				detonation_info.normalSoundId = iterationCoeficient;
				if (detonation_info.normalSoundId > MaxNormalSoundId)
				{
					detonation_info.normalSoundId = MaxNormalSoundId;
				}
			}
			this.removePointAsNormalFruit(delay, info, point, fruit, detonation_info);
			this.comboUtils.core.aims.onAimIsCollected(delay, info, point, this.comboUtils.Task_AimFruits, fruit.color);
			return this.comboUtils.createFruitNormalResult(fruit, delay);
		}
		return null;
	}

	/// <summary>
	/// Runs the shared per-point processing at p with zero delay, then starts the animation.
	/// </summary>
	public void applyBombBooster(Point p)
	{
		FigureDetonation info = FigureDetonation.createFromPoint(p);
		this.comboUtils.core.calculateDetonation.processFigurePoint(info, p, 0, 0);
		this.comboUtils.core.calculateDetonation.sendToAnimation(info, 0);
	}
}
