/*
 * Runs a one-step ship tutorial: step1 shows a hinted move, and the first board animation that
 * finishes while the status is at step 1 calls passed.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using DevToDev.Analytics;

public class LevelTutorial_TaskCake : LevelTutorial
{
	private const string TutorialID = "7-Level";

	private LevelTutorial_TaskCake(LevelScene scene) : base(TutorialID, scene)
	{
	}

	private void start()
	{
		level_scene.blockUI();
		level_scene.manager.signalSwipe.AddListener(hideOverlay);
		// Added before step1 so the hinted move's animation is caught; swipes hide the overlay.
		level_scene._animation.signalAnimationFinished.AddListener(onAnimationEnd);

		step1 ();
	}

	private void onAnimationEnd()
	{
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

		// (1,5), (2,5) and (3,5) form the row the move reaches; the second list is the
		// neighbouring row, at second coordinate 4.
		GameMove move = new GameMove(new Point (2, 6), new Point (2, 5), new List<Point> () {
			new Point(1, 5), new Point(3, 5)
		}, new List<Point> () {
			new Point(1, 4), new Point(2, 4), new Point(3, 4)
		});

		Tutorial ol=createMoveOverlay( Translation._("We need a ship for our trip! Let's collect all the ships!"), false, move,
			true, TutorialGirlPosition.Bottom, false);
		ol.signalSkipTutorialClick.AddListener (skip);
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol,move);
	}

	private static void startTutorial(LevelScene scene)
	{
		LevelTutorial_TaskCake cl = new LevelTutorial_TaskCake(scene);
		cl.start();
	}

	public static LevelTutorialRunner Tutorial()
	{
		return new LevelTutorialRunner(startTutorial);
	}
}
