/*
 * Runs a two-step cotton candy tutorial made of two hinted moves onto (1,4): first from (1,3),
 * then, after the first finished board animation, from (1,5). The next animation end calls passed.
 */
using UnityEngine;
using System.Collections.Generic;
using DevToDev.Analytics;

public class LevelTutorial_TaskBeeHoney : LevelTutorial
{
	private const string TutorialID = "28-Level";

	private LevelTutorial_TaskBeeHoney(LevelScene scene) : base(TutorialID, scene)
	{
	}

	private void start()
	{
		// Subscribing before step1 lets the first move's animation reach onAnimationEnd, and
		// swipes hide the shown overlay.
		level_scene.blockUI();
		level_scene.manager.signalSwipe.AddListener(hideOverlay);
		level_scene._animation.signalAnimationFinished.AddListener(onAnimationEnd);

		step1 ();
	}

	private void onAnimationEnd()
	{
		// Once ended is set, later animation ends are ignored.
		if (ended) {
			return;
		}

		if (tutorial_status.getStep() == 1) {
			step2 ();
		} else if (tutorial_status.getStep() == 2) {
			passed();
		}
	}

	private void step1()
	{
		tutorial_status.startTutorial();

		// Both moves list the same cells (0,4) and (2,4), which together with the target (1,4)
		// make row 4 run 0, 1, 2.
		GameMove move = new GameMove(new Point (1, 3), new Point (1, 4), new List<Point> () {
			new Point(0, 4), new Point(2, 4)
		});

		Tutorial ol=createMoveOverlay( Translation._("You can use this vehicle to create cotton candy."), false, move,
			true, TutorialGirlPosition.UpperEdge, false);
		ol.signalSkipTutorialClick.AddListener (skip);
		// Continue is wired to skip as well, so it also ends the tutorial.
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol, move);
	}

	private void step2()
	{
		tutorial_status.moveToStep(2);		

		GameMove move = new GameMove(new Point (1, 5), new Point (1, 4), new List<Point> () {
			new Point(0, 4), new Point(2, 4)
		});

		Tutorial ol=createMoveOverlay( Translation._("Now you can collect the cotton candy."), false, move,
			true, TutorialGirlPosition.UpperEdge, false);
		ol.signalSkipTutorialClick.AddListener (skip);
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol, move);
	}

	private static void startTutorial(LevelScene scene)
	{
		LevelTutorial_TaskBeeHoney cl = new LevelTutorial_TaskBeeHoney(scene);
		cl.start();
	}

	public static LevelTutorialRunner Tutorial()
	{
		return new LevelTutorialRunner(startTutorial);
	}
}
