/*
 * Runs a one-step hat tutorial: step1 hints a move from (2,5) to (2,4), and the first board
 * animation that ends while at step 1 calls passed.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using DevToDev.Analytics;

public class LevelTutorial_TaskHoneyBear : LevelTutorial
{
	private const string TutorialID = "16-Level";

	private LevelTutorial_TaskHoneyBear(LevelScene scene) : base(TutorialID, scene)
	{
	}

	private void start()
	{
		level_scene.blockUI();
		level_scene.manager.signalSwipe.AddListener(hideOverlay);
		level_scene._animation.signalAnimationFinished.AddListener(onAnimationEnd);

		step1 ();
	}

	private void onAnimationEnd()
	{
		// Stops the handler once ended is set.
		if (ended) {
			return;
		}

		if (tutorial_status.getStep() == 1) {
			passed();
		}
	}

	private void step1()
	{
		tutorial_status.startTutorial();

		// (0,4) and (1,4) with the target (2,4) give first coordinates 0, 1, 2 on row 4; the
		// second list holds the single cell (0,3).
		GameMove move = new GameMove(new Point (2, 5), new Point (2, 4), new List<Point> () {
			new Point(0, 4), new Point(1, 4)
		}, new List<Point> () {
			new Point(0, 3)
		});

		Tutorial ol=createMoveOverlay( Translation._("The rabbit is hiding in this hat!"), false, move,
			true, TutorialGirlPosition.Bottom, false);
		// Both buttons end the tutorial through skip.
		ol.signalSkipTutorialClick.AddListener (skip);
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol, move);
	}

	private static void startTutorial(LevelScene scene)
	{
		LevelTutorial_TaskHoneyBear cl = new LevelTutorial_TaskHoneyBear(scene);
		cl.start();
	}

	public static LevelTutorialRunner Tutorial()
	{
		return new LevelTutorialRunner(startTutorial);
	}
}
