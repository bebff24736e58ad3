/*
 * Runs the first registered tutorial whose check accepts the player's next level as one step of a
 * mini-route, or continues at once when none matches. The list is built once in the static
 * constructor, and its order decides priority because the search returns the first match. The
 * continuation handed to the tutorial is wrapped so that repeated calls advance the route only
 * once.
 */
using System.Collections.Generic;

public class ChooseLevelTutorials {
	private static List<ChooseTutorialRunner> Tutorials;

	static ChooseLevelTutorials() {
		List<ChooseTutorialRunner> tutorials = new List<ChooseTutorialRunner>();
		// Each entry pairs a level check with a runner; the levels are 2, 13, 24, 29 and 32.
		tutorials.Add(Tutorial_LevelClick.onBeforeLevel(2, TutorialGirlPosition.UpperEdge));
		tutorials.Add(Tutorial_StarterPack.onBeforeLevel(13));
		tutorials.Add(StartingBoosters_Tutorial.onBeforeLevel(24, Booster.Start_Super));
		tutorials.Add(StartingBoosters_Tutorial.onBeforeLevel(29, Booster.Start_BombStripe));
		tutorials.Add(StartingBoosters_Tutorial.onBeforeLevel(32, Booster.Start_Moves5));
		ChooseLevelTutorials.Tutorials = tutorials;
	}

	/// <summary>
	/// The closure's flag is shared by all calls to the returned delegate, so the first call runs
	/// `fn` and later calls do nothing.
	/// </summary>
	private static CallbackVoid ensureOnlyOnce(CallbackVoid fn) {
		bool called = false;
		return delegate () {
			if (!called) {
				called = true;
				fn();
			}
		};
	}

	private static ChooseTutorialRunner getNextTutorial() {
		int next_level_id = LevelManager.Instance.playerNextLevel;
		foreach (var tut in ChooseLevelTutorials.Tutorials) {
			if (tut.isTimeForTutorial(next_level_id)) {
				return tut;
			}
		}
		return null;
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		var next_tutorial = ChooseLevelTutorials.getNextTutorial();

		if (next_tutorial != null) {
			callback = ChooseLevelTutorials.ensureOnlyOnce(callback);
			next_tutorial.startTutorial(scene as ChooseLevelScene, callback);
		} else {
			callback();
		}
	}
}
