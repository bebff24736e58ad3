/*
 * Runs a one-step tutorial for the Shuffle booster. start blocks the UI, hides the overlay on
 * every swipe and sends finished animations to onAnimationEnd. Step 1 also listens for booster
 * use, so while the stored step is 1, either using the booster or the next finished animation
 * calls passed. The booster is made unlimited and no_booster_tutorial is set in step 1, and
 * onEndAdditionalAction clears that flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial_BoosterShuffle : LevelTutorial
{
    const string TutorialID = "17-Level";
    const Booster BoosterID = Booster.Shuffle;
    LevelTutorial_BoosterShuffle (LevelScene scene) : base (TutorialID, scene) { }

    void start ()
    {
        level_scene.blockUI ();
        level_scene.manager.signalSwipe.AddListener (hideOverlay);
        level_scene._animation.signalAnimationFinished.AddListener (onAnimationEnd);
        step1 ();
    }

    void onAnimationEnd ()
    {
        // The listeners stay attached, so signals that arrive after the tutorial has ended are
        // dropped here.
        if (ended)
            return;
        // Only step 1 has a case, so any other stored step value does nothing.
        switch (tutorial_status.getStep ())
        {
            case 1:
            passed ();
            break;
        }
    }

    void step1 ()
    {
        // Lets a booster use end the tutorial by the same path as a finished animation.
        level_scene.signalBoosterUsed.AddListener ((Booster arg0) => { onAnimationEnd (); });
        level_scene.panel.boosterPanel.makeBoosterUnlimited (BoosterID);
        level_scene.no_booster_tutorial = true;
        tutorial_status.startTutorial ();
        Vector2 circlePosition = getCenterPosition(level_scene.panel.boosterPanel.getBoosterButton (BoosterID).gameObject);

        // The arrow is offset up and to the left of the button, at (-80, 80), with angle 135.
        // Unlike the bomb tutorial, there is no skip button here.
        Tutorial tutorial = createCircleOverlay (circlePosition, 65, Translation._ ("I have another booster for you. You can shuffle the fruits on the table anytime."), TutorialGirlPosition.Center, showContinue:false, circleRadiusHorizontal:60, showSkip:false, tutorialArrow: true, tutorialArrowAngle:135, tutorialArrowSize:100, tutorialArrowPosition:circlePosition + new Vector2(-80, 80));

        showMoveOverlay(tutorial);
        level_scene._animation.setHintInfo (null);
        // An empty point list leaves no board cell offered for swiping while the button is
        // circled.
        level_scene.user_input.setOnlySwipePoints (new List<Point>());

        tutorial.signalSkipTutorialClick.AddListener(skip);
        // Skip is hidden and Continue is off, yet both clicks still lead to skip.
        tutorial.signalContinueTutorialClick.AddListener(skip);
    }

    protected override void onEndAdditionalAction()
    {
        level_scene.no_booster_tutorial = false;
    }

    static void startTutorial (LevelScene scene)
    {
        LevelTutorial_BoosterShuffle tutorial = new LevelTutorial_BoosterShuffle(scene);
        tutorial.start();
    }

    public static LevelTutorialRunner Tutorial()
    {
        // Gives callers a runner around the private startTutorial.
        return new LevelTutorialRunner(startTutorial);
    }
}
