/*
 * Runs a two-step tutorial on the boss aims, advanced by the Continue button rather than by a
 * booster. In step 1, Continue calls onAnimationEnd, which opens step 2 because the stored step is
 * 1. In step 2, Continue skips, while a finished animation calls passed. No booster flag is set,
 * so there is no onEndAdditionalAction override.
 */
using UnityEngine;

public class LevelTutorial_Boss : LevelTutorial
{
    const string TutorialID = "12-Level";
    LevelTutorial_Boss (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // Ignores signals that arrive after the end, because the listeners stay attached.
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

        // Continue is shown here, and the circle is wider (100) than its base radius (80). There
        // is no arrow.
        Tutorial tutorial = createCircleOverlay (getCenterPosition(level_scene.panel.aims.aimPlace.gameObject), 80, Translation._ ("The boss of circus offends animals. Let's show him who is the head of the circus!"), TutorialGirlPosition.Center, showContinue:true, circleRadiusHorizontal:100, showSkip:true, tutorialArrow:false, tutorialArrowAngle:0, tutorialArrowSize:50);

        tutorial.signalSkipTutorialClick.AddListener(skip);
        // Continue reuses onAnimationEnd so that step choice stays in one switch. With the stored
        // step at 1, it opens step2.
        tutorial.signalContinueTutorialClick.AddListener(onAnimationEnd);
        showMoveOverlay(tutorial);
    }
    void step2 ()
    {
        tutorial_status.moveToStep (2);

        Tutorial tutorial = createCircleOverlay (getCenterPosition(level_scene.panel.aims.bossAimsBackground.gameObject), 50, Translation._ ("Let's throw this fruits and the boss will run away!"), TutorialGirlPosition.UpperEdge, showContinue:true, circleRadiusHorizontal:60, showSkip:true, tutorialArrow:false, tutorialArrowAngle:0, tutorialArrowSize:50);

        tutorial.signalSkipTutorialClick.AddListener(skip);
        // In step 2, Continue ends the tutorial through skip, not passed.
        tutorial.signalContinueTutorialClick.AddListener(skip);
        showMoveOverlay(tutorial);
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_Boss tutorial = new LevelTutorial_Boss(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Wraps the private startTutorial in a runner for callers.
        return new LevelTutorialRunner(startTutorial);
    }
}
