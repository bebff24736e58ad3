using System.Collections.Generic;

/// <summary>
/// Turns on, for a level, the features whose pieces a replacement pool can create.
/// </summary>
public class ReplacementFeature {
	/// <summary>
	/// Each kind's feature has the kind's name as its id; kinds that are plain special fruits
	/// need none.
	/// </summary>
	public static void enableFeature(LevelInfo level, List<ReplacementPair> replacements) {
		foreach (ReplacementPair pair in replacements) {
			Feature feature = FeatureManager.Instance.getFeature(pair.replacement.ToString());
			if (feature != null) {
				feature.enableFeature(level);
			}
		}
	}
}
