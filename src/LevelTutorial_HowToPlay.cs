/*
 * Runs the two-step opening tutorial. start blocks the UI, hides the overlay on every swipe and
 * sends finished animations to onAnimationEnd. Step 1 guides one swap, and its finished animation
 * opens step 2. Step 2 circles the aims panel instead of a move, and its Skip and Continue both
 * lead to skip. An animation finishing while the step is 2 calls passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_HowToPlay : LevelTutorial
{
    const string TutorialID = "1-Level";
    LevelTutorial_HowToPlay (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // The listener stays attached, so signals after the end are ignored here.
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
        Point p = new Point(2, 5);
        Point px = new Point(2, 4);
        // Moving (2, 5) into (2, 4) completes row 4 from x = 0 to 2 with (0, 4) and (1, 4).
        GameMove move = new GameMove (p, px, new List<Point>{new Point(0, 4), new Point(1, 4)}, false, true);
        // The arrow arguments are off: false, angle 0, size 50, default position.
        Tutorial tutorial = createMoveOverlay (Translation._ ("Help me to collect these green apples!"), false, move, true, TutorialGirlPosition.Bottom, false, 0, 50, default(Vector2));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    void step2 ()
    {
        tutorial_status.moveToStep (2);
        // The circle is stretched to a horizontal radius of 230 against a base radius of 80, so
        // the ellipse spans the wide aims panel.
        Tutorial tutorial = createCircleOverlay (getCenterPosition(level_scene.panel.aims.aimPlace.gameObject), 80, Translation._ ("You should complete all orders"), TutorialGirlPosition.Center, showContinue:true, circleRadiusHorizontal:230, showSkip:true, tutorialArrow:false, tutorialArrowAngle:0, tutorialArrowSize:50);

        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        // No move is passed, so this overlay only shows the circled panel.
        showMoveOverlay(tutorial);
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_HowToPlay tutorial = new LevelTutorial_HowToPlay(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
