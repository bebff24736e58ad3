/*
 * Turns a cell hit by a detonation into a piece drawn from a weighted pool. Kinds that createFruit
 * can build become a new fruit that replaces the old one during the detonation and is reported to
 * the solver. Any other kind, or a Spiral whose type is not registered, is placed as a layer
 * through LayerFeature.placeLayer under the kind's name. init must run before applyReplacement,
 * because it looks up the core whose spawn, solver and combinations the replacement uses.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a cell into a weighted random piece of the pool: a special fruit, a spiral, or a layer
/// of the feature named like the kind.
/// </summary>
public class Replacement_AlgorithmExtension : AlgorithmExtension {
	List<ReplacementPair> replacements;
	ShuffleMatch3Core core;

	public Replacement_AlgorithmExtension(int extensionId, List<ReplacementPair> replacements) : base(extensionId) {
		this.replacements = replacements;
	}

	public override void init() {
		core = algorithm.getExtension<ShuffleMatch3Core>(ShuffleMatch3Core.ID);
	}

	/// <summary>
	/// Rolls in [0, total) and subtracts each weight in turn. With weights 3 and 1, rolls 0 to 2
	/// give the first kind and roll 3 gives the second. When every weight is zero, the last entry
	/// is returned; an empty pool throws there.
	/// </summary>
	Replacement pick() {
		int total = 0;
		foreach (ReplacementPair pair in replacements) {
			total += pair.weight;
		}
		int roll = Random.Range(0, total);
		foreach (ReplacementPair pair in replacements) {
			roll -= pair.weight;
			if (roll < 0) {
				return pair.replacement;
			}
		}
		return replacements[replacements.Count - 1].replacement;
	}

	Fruit createFruit(Replacement kind, int color) {
		switch (kind) {
		case Replacement.StripedFruit:
			int direction = Random.Range(0, 2) == 0 ? StandartFruitLineDirection.Horizontal : StandartFruitLineDirection.Vertical;
			return new Fruit(algorithm.NextID, color, StandartFruitType.Line, direction);
		case Replacement.Bomb:
			return new Fruit(algorithm.NextID, color, StandartFruitType.Bomb);
		case Replacement.SuperFruit:
			return new Fruit(algorithm.NextID, 0, StandartFruitType.Super);
		case Replacement.Spiral:
			int type;
			if (FeatureManager.Instance.getFruitTypeMap().TryGetValue(SpiralFeature.FeatureName, out type)) {
				return new Fruit(algorithm.NextID, 0, type);
			}
			// Returning null here sends a Spiral down the layer path.
			return null;
		default:
			return null;
		}
	}

	public void applyReplacement(int delay, FigureDetonation info, Point p, Cell cell) {
		Replacement kind = pick();
		Fruit fruit = createFruit(kind, core.fruitSpawn.getRandomColor());
		if (fruit != null) {
			info.replaceFruitsDuringDetonation[p] = fruit;
			core.solver.onFruitCreated(fruit);
		}
		// The flag tells the removal whether a new fruit takes the point.
		core.standartCombinations.removePointFruitExtended(delay, info, p, fruit != null);
		if (fruit == null) {
			LayerFeature.placeLayer(algorithm, kind.ToString(), p, info);
		}
	}
}
