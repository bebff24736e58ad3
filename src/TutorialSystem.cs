/*
 * Shared machinery for in-level tutorials. LevelTutorialRunner pairs a start action with a
 * condition that defaults to always true. LevelTutorial is the base for tutorial scripts: it
 * builds overlays that highlight a move on the board or cut an elliptical hole around a point,
 * tracks one active overlay, and on end restores input, removes hints and records the result once.
 * TutorialStatus reports tutorial and step start and finish events to Statistics2 and refuses to
 * report the end twice.
 */
using System.Collections.Generic;
using UnityEngine;


public class LevelTutorialRunner
{
    public delegate bool Checker(LevelScene scene);
    public delegate void Runner(LevelScene scene);

    public Checker isTimeForTutorial;
    public Runner startTutorial;

    public LevelTutorialRunner(Runner startTutorial, Checker isTimeForTutorial = null)
    {
        // A null checker is replaced by one that always returns true, so the tutorial starts at
        // the first check.
        if (isTimeForTutorial == null)
            isTimeForTutorial = (scene) => { return true; };

        this.isTimeForTutorial = isTimeForTutorial;
        this.startTutorial = startTutorial;
    }
}


public class LevelTutorial
{
    protected LevelScene level_scene;
    protected TutorialStatus tutorial_status;
    protected Tutorial active_overlay;
    protected bool ended = false;

    protected LevelTutorial(string id, LevelScene scene)
    {
        level_scene = scene;
        tutorial_status = new TutorialStatus(id);
    }

    protected void skip()
    {
        onEnd();
    }

    protected void passed()
    {
        // Passed is logged first, so the fullTutorialSkipped call inside onEnd returns early
        // because the status is already finished.
        tutorial_status.fullTutorialPassed();
        onEnd();
    }

    /// <summary>
    /// skip and passed both end here; ended turns any later call into a no-op.
    /// </summary>
    protected void onEnd()
    {
        // Prevent second clear
        if (ended)
            return;

        level_scene.unblockUI();

        // Это должен быть вызван в любом случае
        tutorial_status.fullTutorialSkipped();
        ended = true;

        // Hide the overlay
        addOverlay(null);

        // Clears the swipe restriction so the whole board accepts input again.
        level_scene.user_input.setOnlySwipePoints(null);
        level_scene._animation.removeHintArrow();

        onEndAdditionalAction();
    }

    protected void showMoveOverlay(Tutorial tutorial, GameMove move = null)
    {
        addOverlay(tutorial);

        if (move != null)
        {
            level_scene._animation.setHintInfo(move);
            level_scene._animation.showHint(true);
            // While this overlay is shown, only the move's swipe and to points accept swipes.
            level_scene.user_input.setOnlySwipePoints(new List<Point>() { move.swipe, move.to });
        }
        else
        {
            level_scene._animation.setHintInfo(null);
            level_scene.user_input.setOnlySwipePoints(null);
        }
    }

    protected Tutorial createMoveOverlay(
        string text,
        bool showContinue,
        GameMove move,
        bool showSkip = true,
        TutorialGirlPosition girlPosition = TutorialGirlPosition.Top,
        bool tutorialArrow = false,
        float tutorialArrowAngle = 0.0f,
        float tutorialArrowSize = 50.0f,
        Vector2 tutorialArrowPosition = default(Vector2)
    )
    {
        // Highlighted cells are swipe, to, every detonate point and then any highlight points;
        // duplicates are kept.
        var highlight = new List<Point>() { move.swipe, move.to };
        highlight.AddRange(move.detonate);
        if (move.highlight != null)
            highlight.AddRange(move.highlight);

        // Create overlay
        var tutorial = Tutorial.createExtended(level_scene, level_scene.levelTutorialTableMove, showContinue,
            girlPosition, showSkip,
            tutorialArrow, tutorialArrowAngle, tutorialArrowSize, tutorialArrowPosition
        );
        tutorial.tutorialText = text;

        // Prepare overlay to highlight points
        level_scene.prepareTutorialOverlay(tutorial.tableRenderer, highlight);

        return tutorial;
    }

    // Returns position on this layer for given object on scene
    public static Vector2 getCenterPosition(GameScene scene, GameObject obj)
    {
        Vector3 point = obj.transform.position;
        // Converts the world position into the scene's local space, the same space used for circle
        // centers and arrow positions.
        Vector3 p = scene.transform.InverseTransformPoint(point);
        return new Vector2(p.x, p.y);
    }

    protected Vector2 getCenterPosition(GameObject obj)
    {
        return getCenterPosition(level_scene, obj);
    }

    protected Vector2 getPointPosition(Point p)
    {
        // Maps a board point to world space and then to scene-local coordinates.
        Vector2 real_pos = level_scene._animation.tablePointToRealWorldSpace(p);
        Vector3 pos = level_scene.transform.InverseTransformPoint(new Vector3(real_pos.x, real_pos.y, 0.0f));
        return new Vector2(pos.x, pos.y);
    }
    
    public static Tutorial createCircleOverlayStatic(
        ISceneLayer scene,
        GameObject prefab,
        Vector2 circleCenter,
        float circleRadius,
        string text,
        TutorialGirlPosition hintPostion,
        bool showContinue = false,
        float circleRadiusHorizontal = 0.0f,
        bool showSkip = true,
        bool tutorialArrow = false,
        float tutorialArrowAngle = 0.0f,
        float tutorialArrowSize = 50.0f,
        Vector2 tutorialArrowPosition = default(Vector2)
    )
    {
        // Create overlay
        var tutorial = Tutorial.createExtended(
            scene,
            prefab,
            showContinue,
            hintPostion,
            showSkip,
            tutorialArrow,
            tutorialArrowAngle,
            tutorialArrowSize,
            tutorialArrowPosition
        );

        tutorial.tutorialText = text;

        // Create ellipsoid cutout
        var panel = tutorial.overlay.uipanel;

        // A zero horizontal radius means a circle. For example, radius 70 with horizontal radius
        // 100 gives a clip 200 wide and 140 tall, centered on circleCenter.
        if (circleRadiusHorizontal == 0.0f)
            circleRadiusHorizontal = circleRadius;

        // The Vector4 is center x, center y, width and height of the panel clip, so both radii are
        // doubled.
        panel.baseClipRegion = new Vector4(circleCenter.x, circleCenter.y, circleRadiusHorizontal * 2, circleRadius * 2);

        return tutorial;
    }

    protected Tutorial createCircleOverlay(
        Vector2 circleCenter,
        float circleRadius,
        string text,
        TutorialGirlPosition hintPostion,
        bool showContinue = false,
        float circleRadiusHorizontal = 0.0f,
        bool showSkip = true,
        bool tutorialArrow = false,
        float tutorialArrowAngle = 0.0f,
        float tutorialArrowSize = 50.0f,
        Vector2 tutorialArrowPosition = default(Vector2)
    )
    {
        return createCircleOverlayStatic(
            level_scene,
            level_scene.levelTutorialCircle,
            circleCenter,
            circleRadius,
            text,
            hintPostion,
            showContinue,
            circleRadiusHorizontal,
            showSkip,
            tutorialArrow,
            tutorialArrowAngle,
            tutorialArrowSize,
            tutorialArrowPosition
        );
    }

    // Hides overlays (if any)
    protected void hideOverlay()
    {
        // Once the tutorial has ended, onEnd has already cleared the overlay, so nothing more is
        // done.
        if (!ended)
            addOverlay(null);
    }

    // Sets new active overlay
    protected void addOverlay(Tutorial overlay)
    {
        // Hide old one (if any)
        if (active_overlay != null)
        {
            // The old overlay is hidden before the new one is stored; passing null only clears it.
            active_overlay.hide();
            active_overlay = null;
        }

        if (overlay != null)
        {
            active_overlay = overlay;
        }
    }

    /// <summary>
    /// Hook for subclasses, called last in onEnd after input and hints are restored.
    /// </summary>
    protected virtual void onEndAdditionalAction()
    {
    }
}

public class TutorialStatus
{

    private string tutorial_id;
    private bool finished;
    /// <summary>
    /// Steps count from 1, and a step id is the tutorial id plus "-Step" plus the number, so id T
    /// at step 2 becomes "T-Step2".
    /// </summary>
    private int active_step = 1;

    public TutorialStatus(string tutorial_id)
    {
        this.tutorial_id = tutorial_id;
    }

    // Start full tutorial
    public void startTutorial()
    {
        Statistics2.logTutorialStart(tutorial_id);
        _startTutorial();
    }
    
    // Start tutorial step
    void _startTutorial()
    {
        string step_id = tutorial_id + "-Step" + active_step;
        Statistics2.logTutorialStart(step_id);
    }

    public int getStep()
    {
        return active_step;
    }

    // End tutorial step
    void _endTutorial(TutorialState result)
    {
        string step_id = tutorial_id + "-Step" + active_step;
        Statistics2.logTutorialFinish(step_id, result);
    }

    public void moveToStep(int id)
    {
        // Closes the current step as Passed before switching, so each step change logs one finish
        // and then one start.
        _endTutorial(TutorialState.Passed);
        active_step = id;
        _startTutorial();
    }

    // End the full tutorial
    public void fullTutorialPassed()
    {
        // The first call of fullTutorialPassed or fullTutorialSkipped wins; later calls log
        // nothing.
        if (finished)
            return;

        finished = true;

        // The current step is closed with the same result before the tutorial as a whole.
        _endTutorial(TutorialState.Passed);

        Statistics2.logTutorialFinish(tutorial_id, TutorialState.Passed);
    }

    public void fullTutorialSkipped()
    {
        if (finished)
            return;

        finished = true;

        _endTutorial(TutorialState.Skipped);
        Statistics2.logTutorialFinish(tutorial_id, TutorialState.Skipped);
    }

}
