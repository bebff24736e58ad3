/*
 * A custom-fruit extension that does nothing of its own on detonation. It passes each detonation
 * of its fruit to the Replacement_AlgorithmExtension found by the id it was given.
 */
using UnityEngine;

public class MysteryCell_AlgorithmExtension : CustomFruit_AlgorithmExtension
{
	int replacementExtensionId;
	Replacement_AlgorithmExtension replacementExtension;

	public MysteryCell_AlgorithmExtension(CustomFruit_Config config, int replacementExtensionId) : base(config)
	{
		this.replacementExtensionId = replacementExtensionId;
	}

	public override void init()
	{
		base.init();
		// The lookup runs in init, after base.init. The replacement extension must already be
		// registered in the algorithm under the same id, otherwise onFruitDetonated has nothing to
		// call.
		replacementExtension = algorithm.getExtension<Replacement_AlgorithmExtension>(replacementExtensionId);
	}
	
	protected override bool onFruitDetonated(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor)
	{
		// The detonation delay, info, point and cell are passed through unchanged. The hook itself
		// always returns false.
		replacementExtension.applyReplacement(delay, info, point, cell);
		return false;
	}
}
