/*
 * Runs the two-step tutorial for moving animals down: step1 hints a move from (2,4) to (2,3), the
 * first finished board animation opens step2's circled hint at (4,8), and the next one calls
 * passed.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using DevToDev.Analytics;

public class LevelTutorial_TaskAnimals : LevelTutorial
{
	private const string TutorialID = "45-Level";

	private LevelTutorial_TaskAnimals(LevelScene scene) : base(TutorialID, scene)
	{
	}

	private void start()
	{
		// Both listeners go on before step1 so the hinted move's animation is handled; a swipe
		// hides whatever overlay is shown.
		level_scene.blockUI();
		level_scene.manager.signalSwipe.AddListener(hideOverlay);
		level_scene._animation.signalAnimationFinished.AddListener(onAnimationEnd);

		step1 ();
	}

	private void onAnimationEnd()
	{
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

		// (1,3) and (3,3) flank the target (2,3); the second list covers column 3 from row 8 down
		// to 0, except row 3, which the first list holds.
		GameMove move = new GameMove(new Point (2, 4), new Point (2, 3), new List<Point> () {
			new Point(1, 3), new Point(3, 3)
		}, new List<Point> () {
			new Point(3, 8),new Point(3, 7),new Point(3, 6),new Point(3, 4),new Point(3, 5),new Point(3, 2),new Point(3, 1),new Point(3, 0)
		});

		Tutorial ol=createMoveOverlay( Translation._("You should move animal down to the ball"), false, move,
			true, TutorialGirlPosition.Top, false);
		ol.signalSkipTutorialClick.AddListener (skip);
		// Continue and skip both call skip, so either button ends the tutorial.
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol,move);
	}

	private void step2()
	{
		tutorial_status.moveToStep(2);		

		Tutorial ol=createCircleOverlay(getPointPosition(new Point(4, 8)), 200, Translation._("There are some more animals! You should move all them down!"),
			TutorialGirlPosition.Bottom, true, 170, true);
		ol.signalSkipTutorialClick.AddListener (skip);
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol, null);
	}

	private static void startTutorial(LevelScene scene)
	{
		LevelTutorial_TaskAnimals cl = new LevelTutorial_TaskAnimals(scene);
		cl.start();
	}

	public static LevelTutorialRunner Tutorial()
	{
		return new LevelTutorialRunner(startTutorial);
	}
}
