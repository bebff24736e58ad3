/*
 * Runs a two-step tutorial of guided swaps. start blocks the UI, hides the overlay on every swipe
 * and sends finished animations to onAnimationEnd. The first finished animation opens step 2, and
 * the next calls passed. Each step shows a move overlay for fixed board cells, with both Skip and
 * Continue bound to skip.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_FruitLine : LevelTutorial
{
    const string TutorialID = "2-Level";
    LevelTutorial_FruitLine (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // The listener is not removed, so signals after the end must be ignored.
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

        Point p = new Point (2, 3);
        Point px = new Point(2, 2);

        // Moving (2, 3) into (2, 2) completes row 2 from x = 0 to 3. Those are the four fruits
        // that the text names.
        GameMove move = new GameMove (p, px, new List<Point>{new Point(0, 2), new Point(1, 2), new Point(3, 2)}, false, true);
        // The arrow arguments are off: false, angle 0, size 50, default position.
        Tutorial tutorial = createMoveOverlay (Translation._ ("Let's connect these 4 fruits together."), false, move, true, TutorialGirlPosition.UpperEdge, false, 0, 50, default(Vector2));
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
        Tutorial tutorial = createMoveOverlay (Translation._ ("Wow! We have created something special! Let's try to collect this fruit!"), false, move, true, TutorialGirlPosition.UpperEdge, false, 0, 50, default(Vector2));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        // The swap's finished animation, with the step now at 2, calls passed.
        showMoveOverlay(tutorial, move);
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_FruitLine tutorial = new LevelTutorial_FruitLine(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
