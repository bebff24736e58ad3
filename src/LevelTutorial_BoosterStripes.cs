/*
 * Runs a two-step tutorial for the Stripes booster. start blocks the UI, hides the overlay on
 * every swipe and sends finished animations to onAnimationEnd, which picks the next action from
 * the stored step. Step 1 circles the booster button. Using the booster, or a finished animation,
 * opens step 2, which guides a tap on cell (0, 7), and the next finished animation calls passed.
 * The no_booster_tutorial flag set in step 1 is reset in onEndAdditionalAction.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_BoosterStripes : LevelTutorial
{
    const string TutorialID = "11-Level";
    const Booster BoosterID = Booster.Stripes;
    LevelTutorial_BoosterStripes (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // The listeners are never removed, so this check keeps later signals from reopening a step
        // after the tutorial has ended.
        if (ended)
            return;
        switch (tutorial_status.getStep ())
        {
            case 1:
            // Step 1 ends either when the booster is used, through the listener added in step1, or
            // when an animation finishes.
            step2 ();
            break;
            case 2:
            passed ();
            break;
        }
    }

    void step1 ()
    {
        // This listener stays for the whole tutorial, so a booster use in step 2 also calls
        // passed.
        level_scene.signalBoosterUsed.AddListener ((Booster arg0) => { onAnimationEnd (); });
        level_scene.panel.boosterPanel.makeBoosterUnlimited (BoosterID);
        level_scene.no_booster_tutorial = true;
        tutorial_status.startTutorial ();
        Vector2 circlePosition = getCenterPosition(level_scene.panel.boosterPanel.getBoosterButton (BoosterID).gameObject);

        // The arrow sits at circlePosition + (80, 80) at 45 degrees. For example, a button at (50,
        // 120) gives (130, 200).
        Tutorial tutorial = createCircleOverlay (circlePosition, 65, Translation._ ("We have something powerful! Let's click here to activate this booster!"), TutorialGirlPosition.Center, showContinue:false, circleRadiusHorizontal:60, showSkip:true, tutorialArrow:true, tutorialArrowAngle:45, tutorialArrowSize:100, tutorialArrowPosition:circlePosition + Vector2.one * 80);

        showMoveOverlay(tutorial);
        level_scene._animation.setHintInfo (null);
        // An empty list means no board cell is offered for swiping while the booster button is
        // circled.
        level_scene.user_input.setOnlySwipePoints (new List<Point>());

        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
    }

    void step2 ()
    {
        tutorial_status.moveToStep (2);
        Point c = new Point (0, 7);
        // Using the same cell as both from and to makes the guided move a single tap on (0, 7).
        GameMove move = new GameMove (c, c);
        string usage_info = ProductId.getBoosterInfo (BoosterID).usageDescription;

        Vector2 arrow_offset = getPointPosition(c);

        // The arrow is placed below and to the right at the cell position + (65, -65), angled at
        // -45. For example, a cell at (40, 500) gives (105, 435).
        Tutorial tutorial = createMoveOverlay (usage_info + " " + Translation._ ("Let's try here!"), false, move, true, TutorialGirlPosition.Bottom, true, -45, 100, arrow_offset + new Vector2(65, -65));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    protected override void onEndAdditionalAction()
    {
        // Resets the flag that step 1 set.
        level_scene.no_booster_tutorial = false;
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_BoosterStripes tutorial = new LevelTutorial_BoosterStripes(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
