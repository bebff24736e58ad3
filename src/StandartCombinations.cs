using System.Collections.Generic;

/// <summary>
/// The standard pieces (normal, line, bomb, super), their combos, the cell boosters, the
/// starting boosters and the end-of-level bonus.
/// </summary>
public class StandartCombinations : Feature {
	/// <summary>
	/// The colours that spawn and that make special pieces.
	/// </summary>
	public static List<int> allowedColors;
	public static int ExtensionId;

	public override void init() {
		StateId stateId = CoreShuffleMatch3.stateId;
		DefaultFruitStates.DetonateNormal = stateId.createState(StateTags.Fusion);
		DefaultFruitStates.DetonateLine = stateId.createState(StateTags.Fusion);
		DefaultFruitStates.DetonateBomb1 = stateId.createState(StateTags.Fusion);
		DefaultFruitStates.DetonateBomb2 = stateId.createState(StateTags.Fusion);
		DefaultFruitStates.DetonateSuperCenter = stateId.createState(StateTags.Fusion);
		DefaultFruitStates.DetonateSuperReplace = stateId.createState(StateTags.Fusion);
		DefaultFruitStates.PlaceBonusFruit = stateId.createState(StateTags.Fusion);
		ExtensionId = AlgorithmExtension.assignExtensionID();
	}

	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level) {
		return new List<AlgorithmExtension>() { new StandartCombinations_AlgorithmExtension(ExtensionId) };
	}
}
