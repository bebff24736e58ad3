/*
 * Runs a single-step tutorial that guides one swap and calls passed when the next animation
 * finishes. start blocks the UI, hides the overlay on every swipe and sends finished animations to
 * onAnimationEnd. The only step shows a move overlay built from fixed cells, and both Skip and
 * Continue lead to skip.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_FruitCreator : LevelTutorial
{
    const string TutorialID = "21-Level";
    LevelTutorial_FruitCreator (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // Ignores signals after the end, because the listener stays attached.
        if (ended)
            return;
        switch (tutorial_status.getStep ())
        {
            // Only step 1 exists, so the first finished animation ends the tutorial.
            case 1:
            passed ();
            break;
        }
    }

    void step1 ()
    {
        tutorial_status.startTutorial ();

        Point axis1 = new Point(3, 4);
        Point axis2 = new Point(3, 3);
        // Together with axis2 (3, 3), these cells form the row (2, 3), (3, 3), (4, 3).
        List<Point> go_to_axis1_points = new List<Point>{new Point(2, 3), new Point(4, 3)};
        // This extra cell, (4, 4), goes in through GameMove's sixth argument.
        List<Point> additional_symbols = new List<Point>{new Point(4, 4)};

        GameMove move = new GameMove (axis1, axis2, go_to_axis1_points, false, true, additional_symbols);
        Tutorial tutorial = createMoveOverlay (Translation._ ("This bush will help you to grow new strawberry."), false, move, true, TutorialGirlPosition.Bottom, false, 0, 50, default(Vector2));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_FruitCreator tutorial = new LevelTutorial_FruitCreator(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
