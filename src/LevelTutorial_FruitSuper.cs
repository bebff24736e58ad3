/*
 * Runs a two-step tutorial of guided swaps. start blocks the UI, hides the overlay on every swipe
 * and sends finished animations to onAnimationEnd. Step 1's move lines up five cells, and its
 * finished animation opens step 2. Step 2 guides a swap with an empty point list, and the next
 * finished animation calls passed. Skip and Continue both lead to skip.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_FruitSuper : LevelTutorial
{
    const string TutorialID = "5-Level";
    LevelTutorial_FruitSuper (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // Late signals are dropped once the tutorial has ended.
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

        Point p = new Point (2, 4);
        Point px = new Point(2, 3);

        // Moving (2, 4) into (2, 3) completes row 3 from x = 0 to 4, which gives the five fruits
        // the text counts.
        GameMove move = new GameMove (p, px, new List<Point>{new Point(0, 3), new Point(1, 3), new Point(3, 3), new Point(4, 3)}, false, true);
        Tutorial tutorial = createMoveOverlay (Translation._ ("Look! Here are 5 fruits! Let's collect all of them!"), false, move, true, TutorialGirlPosition.UpperEdge, false, 0, 50, default(Vector2));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    void step2 ()
    {
        // The step is stored before the overlay is built, so the next animation end calls passed.
        tutorial_status.moveToStep (2);

        // Unlike step 1, no extra points are listed, and the fourth argument is true. The swap is
        // between (2, 2) and (2, 3), the cell that step 1 filled.
        GameMove move = new GameMove (new Point(2, 2), new Point(2, 3), new List<Point>(), true, true);
        Tutorial tutorial = createMoveOverlay (Translation._ ("Wonderful! You have created a magical fruit! We can try to combine it with other fruit."), false, move, true, TutorialGirlPosition.UpperEdge, false, 0, 50, default(Vector2));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_FruitSuper tutorial = new LevelTutorial_FruitSuper(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
