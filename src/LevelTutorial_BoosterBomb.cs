/*
 * Runs a two-step tutorial for the Bomb booster, driven by the scene's animation-finished and
 * booster-used signals. start blocks the UI, hides the overlay on every swipe and sends finished
 * animations to onAnimationEnd, which reads the stored step to decide what comes next. Step 1
 * circles the booster button. Using the booster opens step 2, which points at one board cell, and
 * the next finished animation calls passed. The no_booster_tutorial flag set in step 1 is cleared
 * again in onEndAdditionalAction.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_BoosterBomb : LevelTutorial
{
    const string TutorialID = "9-Level";
    const Booster BoosterID = Booster.Bomb;
    LevelTutorial_BoosterBomb (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // The listeners stay attached, so late signals must be ignored once the tutorial has
        // ended.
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
        // Using the booster counts as finishing step 1. This listener is never removed, so a
        // booster use during step 2 also reaches onAnimationEnd and calls passed.
        level_scene.signalBoosterUsed.AddListener ((Booster arg0) => { onAnimationEnd (); });
        level_scene.panel.boosterPanel.makeBoosterUnlimited (BoosterID);
        level_scene.no_booster_tutorial = true;
        tutorial_status.startTutorial ();
        Vector2 circlePosition = getCenterPosition(level_scene.panel.boosterPanel.getBoosterButton (BoosterID).gameObject);

        // The arrow sits at circlePosition + (80, 80) at 45 degrees. For example, a button centred
        // at (100, 200) puts the arrow at (180, 280).
        Tutorial tutorial = createCircleOverlay (circlePosition, 65, Translation._ ("You are playing extremely well! Here is a new Booster which will help you play faster. Let's give it a try!"), TutorialGirlPosition.Center, showContinue:false, circleRadiusHorizontal:60, showSkip:true, tutorialArrow:true, tutorialArrowAngle:45, tutorialArrowSize:100, tutorialArrowPosition:circlePosition + Vector2.one * 80);

        showMoveOverlay(tutorial);
        level_scene._animation.setHintInfo (null);
        // The list is empty, so during step 1 no board cell is offered for swiping.
        level_scene.user_input.setOnlySwipePoints (new List<Point>());

        tutorial.signalSkipTutorialClick.AddListener(skip);
        // Continue is hidden here (showContinue:false), but it is still bound to skip, the same as
        // the skip button.
        tutorial.signalContinueTutorialClick.AddListener(skip);
    }
    void step2 ()
    {
        tutorial_status.moveToStep (2);
        Point c = new Point (0, 3);
        // From and to are the same cell, so the guided move is a single tap on (0, 3).
        GameMove move = new GameMove (c, c);
        string usage_info = ProductId.getBoosterInfo (BoosterID).usageDescription;

        Vector2 arrow_offset = getPointPosition(c);

        // The last four arguments repeat step 1's arrow settings: shown, 45 degrees, size 100,
        // placed at the cell position + (65, 65).
        Tutorial tutorial = createMoveOverlay (usage_info + " " + Translation._ ("Let's try here!"), false, move, true, TutorialGirlPosition.UpperEdge, true, 45, 100, arrow_offset + Vector2.one * 65);
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    protected override void onEndAdditionalAction()
    {
        // Clears the flag that step 1 set.
        level_scene.no_booster_tutorial = false;
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_BoosterBomb tutorial = new LevelTutorial_BoosterBomb(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial so that callers get a runner without needing the private
        // constructor.
        return new LevelTutorialRunner(startTutorial);
    }
}
