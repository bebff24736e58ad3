/*
 * Spreads chocolate from each cell that has a maker layer, once per move of the player. The
 * detonation-start callback records whether the player started the cascade. The finished callback
 * uses up that flag, so cascades that the game starts itself spread nothing. Each maker picks one
 * random swipeable Normal neighbour with no layers, removes its fruit into a shared detonation
 * record and gives that cell one chocolate layer. The record goes to the animation only if
 * something spread.
 */
using System.Collections.Generic;

/// <summary>
/// Chocolate makers in one game: each spreads once per move of the player.
/// </summary>
public class ChocolateMaker_AlgorithmExtension : LayerFeature_AlgorithmExtension
{
	int chocolateExtensionId;
	bool user_move;

	public ChocolateMaker_AlgorithmExtension(LayerFeature.Config config, int chocolateExtensionId) : base(config)
	{
		this.chocolateExtensionId = chocolateExtensionId;
	}

	void onDetonationStart(bool user_initiated)
	{
		user_move = user_initiated;
	}

	bool onDetonationFinished(bool has_something_detonated)
	{
		if (!user_move)
		{
			return false;
		}
		// The flag is cleared before spreading, so any later finish within the same move returns
		// without spreading again.
		user_move = false;
		LayerFeature_AlgorithmExtension chocolate = algorithm.getExtension<LayerFeature_AlgorithmExtension>(chocolateExtensionId);
		FigureDetonation info = FigureDetonation.createEmpty();
		bool spread = false;
		algorithm.table.forEach(delegate (Cell cell, Point p) {
			if (getCount(p) == 0)
			{
				return;
			}
			List<Point> targets = new List<Point>();
			foreach (Point q in Core_FindMoves.getNeighbours(p))
			{
				Cell target = algorithm.table.getCell(q);
				if (Cell.canSwipeCell(target) && target.fruit.type == StandartFruitType.Normal && target.layers.Count == 0)
				{
					targets.Add(q);
				}
			}
			if (targets.Count > 0)
			{
				Point q = URandom.getArrayRandomElement<Point>(targets);
				core.standartCombinations.removePointFruitExtended(0, info, q, false);
				chocolate.addLayer(q, 1);
				spread = true;
			}
		});
		if (spread)
		{
			core.calculateDetonation.sendToAnimation(info, 0);
		}
		return false;
	}

	public override List<DetonationStartCallback> getDetonationStartCallbacks()
	{
		return new List<DetonationStartCallback>() { onDetonationStart };
	}

	public override List<DetonationFinishedCallback> getDetonationFinishedCallbacks()
	{
		return new List<DetonationFinishedCallback>() { onDetonationFinished };
	}
}
