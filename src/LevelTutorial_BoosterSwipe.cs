/*
 * Runs a four-step tutorial for the Swipe booster. Step 1 circles the booster button, and using
 * the booster or a finished animation opens step 2. Step 2 installs a click hook on the
 * ShuffleMatch3Core input and waits for a click on cell (6, 7). That click, or a finished
 * animation, opens step 3, which guides placing the fruit on the neighbouring cell (6, 6). The
 * next finished animation opens step 4, a guided three-in-a-row move, and any later one reaches
 * passed. The on_cell_click field is the state that the hook and step 2 share, and step 3 clears
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_BoosterSwipe : LevelTutorial
{
    const string TutorialID = "14-Level";
    const Booster BoosterID = Booster.Swipe;
    LevelTutorial_BoosterSwipe (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // The listeners stay attached after the end, so late signals must be ignored here.
        if (ended)
            return;
        switch (tutorial_status.getStep ())
        {
            case 1:
            step2 ();
            break;
            case 2:
            step3 ();
            break;
            case 3:
            step4 ();
            break;
            // Catches step 4, and also any stored value other than 1 to 3, so every such value
            // ends the tutorial.
            default:
            passed ();
            break;
        }
    }

    /// <summary>
    /// The callback that the core's click hook forwards to. While it is null, the hook does nothing
    /// for the tutorial.
    /// </summary>
    Core_Input.HookPointPtr on_cell_click = null;
    void addOnCellClickHook()
    {
        // Nothing checks the result for null, so the level must carry this extension before step 2
        // runs.
        ShuffleMatch3Core core = level_scene.manager.algorithm.getExtension<ShuffleMatch3Core> (ShuffleMatch3Core.ID);
        // Assignment replaces any earlier hook instead of adding to it. The hook stays installed
        // afterwards but has no effect once on_cell_click is null.
        core.input.hook_setClickPoint = (PointPtr point) =>
        {
            if (point != null && on_cell_click != null)
            {
                on_cell_click(point);
            }
        };
    }

    void step1 ()
    {
        level_scene.signalBoosterUsed.AddListener ((Booster arg0) => { onAnimationEnd (); });
        level_scene.panel.boosterPanel.makeBoosterUnlimited (BoosterID);
        level_scene.no_booster_tutorial = true;
        tutorial_status.startTutorial ();
        Vector2 circlePosition = getCenterPosition(level_scene.panel.boosterPanel.getBoosterButton (BoosterID).gameObject);

        Tutorial tutorial = createCircleOverlay (circlePosition, 65, Translation._ ("When the level is complicated, you can use the Swipe Booster. Click on this button to activate it."), TutorialGirlPosition.Center, showContinue:false, circleRadiusHorizontal:60, showSkip:true, tutorialArrow:true, tutorialArrowAngle:135, tutorialArrowSize:100, tutorialArrowPosition:circlePosition + new Vector2(-80, 80));

        showMoveOverlay(tutorial);
        level_scene._animation.setHintInfo (null);
        level_scene.user_input.setOnlySwipePoints (new List<Point>());

        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
    }
    void step2 ()
    {
        tutorial_status.moveToStep (2);
        addOnCellClickHook();

        Point apply_point = new Point(6, 7);
        // The comparison is done field by field because the hook delivers a PointPtr, not a Point.
        on_cell_click = (PointPtr point) =>
        {
            if (point.x == apply_point.x && point.y == apply_point.y)
            {
                // Clearing the callback first means that a repeated click on (6, 7) cannot advance
                // the tutorial a second time.
                on_cell_click = null;
                step3();
            }
        };

        GameMove move = new GameMove (apply_point, apply_point);

        string usage_info = ProductId.getBoosterInfo (BoosterID).usageDescription;

        Vector2 arrow_offset = getPointPosition(apply_point);

        Tutorial tutorial = createMoveOverlay (usage_info + " " + Translation._ ("Let's choose this cell!"), false, move, true, TutorialGirlPosition.Bottom, true, -45, 100, arrow_offset + new Vector2(65, -65));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    void step3 ()
    {
        // Cleared here as well because step 3 can also be reached from onAnimationEnd while the
        // step 2 callback is still waiting.
        on_cell_click = null;
        tutorial_status.moveToStep (3);
        // (6, 6) is one row away from (6, 7), which makes it the nearby cell that the text asks
        // for.
        Point apply_point = new Point(6, 6);
        GameMove move = new GameMove (apply_point, apply_point);
        Vector2 arrow_offset = getPointPosition(apply_point);
        Tutorial tutorial = createMoveOverlay (Translation._ ("Then you should decide where to put the chosen fruit. You can choose only the nearby cell. Let's put this fruit here."), false, move, true, TutorialGirlPosition.Bottom, true, -45, 100, arrow_offset + new Vector2(65, -65));
        tutorial.signalSkipTutorialClick.AddListener(skip);
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial, move);
    }

    void step4 ()
    {
        tutorial_status.moveToStep (4);

        Point p = new Point(6, 6);
        Point px = new Point(6, 5);

        // After (6, 6) moves to (6, 5), that cell sits between (5, 5) and (7, 5), which gives
        // three in a row along row 5.
        GameMove move = new GameMove (p, px, new List<Point>{new Point(5, 5), new Point(7, 5)}, false, true);
        // The arrow arguments are off here: false, angle 0, size 50, default position.
        Tutorial tutorial = createMoveOverlay (Translation._ ("Look! The Booster helped us. Now we can combine these fruits to create a detonation!"), false, move, true, TutorialGirlPosition.Bottom, false, 0, 50, default(Vector2));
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
        LevelTutorial_BoosterSwipe tutorial = new LevelTutorial_BoosterSwipe(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
