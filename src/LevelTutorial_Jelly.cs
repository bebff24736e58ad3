/*
 * Runs the two-step balloon tutorial of its level: step1 shows a hinted move, the first finished
 * board animation opens step2's circled hint, and the next one marks the tutorial passed.
 */
using UnityEngine;
using System.Collections.Generic;
using DevToDev.Analytics;

public class LevelTutorial_Jelly : LevelTutorial
{
	private const string TutorialID = "3-Level";

	private LevelTutorial_Jelly(LevelScene scene) : base(TutorialID, scene)
	{
	}

	/// <summary>
	/// The listeners are added before step1 so the animation of the hinted move is caught; any
	/// swipe hides the current overlay.
	/// </summary>
	private void start()
	{
		level_scene.blockUI();
		level_scene.manager.signalSwipe.AddListener(hideOverlay);
		level_scene._animation.signalAnimationFinished.AddListener(onAnimationEnd);

		step1 ();
	}

	private void onAnimationEnd()
	{
		// Once ended is set, later animation ends do nothing.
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

		// The target (5,6) together with (3,6) and (4,6) gives three cells with second coordinate
		// 6 and first coordinates 3, 4 and 5.
		GameMove move = new GameMove(new Point (5, 5), new Point (5, 6),
			new List<Point> () {
				new Point(3,6), new Point(4,6)
		});

		Tutorial ol=createMoveOverlay( Translation._("We should collect the balloons."), false, move,
			true, TutorialGirlPosition.Bottom, false);
		ol.signalSkipTutorialClick.AddListener (skip);
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol,move);
	}

	private void step2()
	{
		tutorial_status.moveToStep(2);		

		Tutorial ol=createCircleOverlay(getPointPosition(new Point(4, 4)), 230, Translation._("The Bim Bom wants you to collect all balloons."),
			TutorialGirlPosition.Top, true, 150, true);
		ol.signalSkipTutorialClick.AddListener (skip);
		ol.signalContinueTutorialClick.AddListener (skip);
		showMoveOverlay(ol, null);
	}

	private static void startTutorial(LevelScene scene)
	{
		LevelTutorial_Jelly cl = new LevelTutorial_Jelly(scene);
		cl.start();
	}

	public static LevelTutorialRunner Tutorial()
	{
		return new LevelTutorialRunner(startTutorial);
	}
}
