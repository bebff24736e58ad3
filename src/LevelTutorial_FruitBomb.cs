/*
 * Runs a two-step tutorial of guided swaps. start blocks the UI, hides the overlay on every swipe
 * and sends finished animations to onAnimationEnd. The first finished animation moves from step 1
 * to step 2, and the second calls passed. Each step builds a GameMove from fixed cells and shows
 * it with a move overlay. Skip and Continue both lead to skip.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_FruitBomb : LevelTutorial
{
    const string TutorialID = "4-Level";
    LevelTutorial_FruitBomb (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // Late animation signals after the end are dropped, since the listener is not removed.
        if (ended)
            return;
        switch (tutorial_status.getStep ())
        {
            case 1:
            step2 ();
            break;
            case 2:
            passed ();
            break;
        }
    }

    void step1 ()
    {
        tutorial_status.startTutorial ();
        Point p = new Point (3, 3);
        Point px = new Point(2, 3);
        // Moving (3, 3) into (2, 3) puts that cell in a row with (1, 3) and (0, 3) and in a column
        // with (2, 4) and (2, 2). That is five cells crossing at (2, 3).
        GameMove move = new GameMove (p, px, new List<Point>{new Point(1, 3), new Point(0, 3), new Point(2, 4), new Point(2, 2)}, false, true);
        // The last four arguments turn the arrow off: false, angle 0, size 50, default position.
        Tutorial tutorial = createMoveOverlay (Translation._ ("Let's create a figure from these fruits!"), false, move, true, TutorialGirlPosition.UpperEdge, false, 0, 50, default(Vector2));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    void step2 ()
    {
        tutorial_status.moveToStep (2);

        Point p = new Point (3, 1);
        Point px = new Point(2, 1);

        // Swapping (3, 1) into (2, 1) forms a column of three in x = 2 with (2, 0) and (2, 2).
        GameMove move = new GameMove (p, px, new List<Point>{new Point(2, 0), new Point(2, 2)}, false, true);
        Tutorial tutorial = createMoveOverlay (Translation._ ("Wonderful! Let's connect these fruits to create something special!"), false, move, true, TutorialGirlPosition.UpperEdge, false, 0, 50, default(Vector2));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        // Passing the move makes the overlay guide that swap. Its finished animation then calls
        // passed.
        showMoveOverlay(tutorial, move);
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_FruitBomb tutorial = new LevelTutorial_FruitBomb(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
