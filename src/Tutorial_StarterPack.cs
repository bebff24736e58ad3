/*
 * One-shot tutorial on the level-selection scene that points at the sale button when the
 * "StarterPack" sale is active and the next level matches. onBeforeLevel returns a runner that
 * wraps isTimeForTutorial and startTutorial. start blocks every collider in the scene except the
 * sale button and shows a circle overlay with an arrow. It ends either through skip or continue,
 * which first run the callback, or through a sale-button click, which ends without running it.
 */
using System.Collections.Generic;
using UnityEngine;


/*
 * Starterpack tutorial launcher code
 */

public class Tutorial_StarterPack
{
    ChooseLevelScene scene;
    CallbackVoid callback;
    Tutorial tutorial;
    BlockGUI blockGUI;
        
    /// <summary>
    /// Static, so it covers all instances; it is held only in memory.
    /// </summary>
    static bool AlreadyShown = false;

    /// <summary>
    /// Both end paths arrive here. tutorial.hide fades the overlay and later destroys it.
    /// </summary>
    void onEnd()
    {
        if (tutorial != null)
        {
            tutorial.hide();
        }
        
        // Unblock gui
        if (blockGUI != null)
            blockGUI.unblockGUI();

        // Clearing the callback means that a later onSkip, or the sale-click path, does not run
        // it.
        callback = null;
        // Removing the listener keeps a later sale click from calling onEnd again on this
        // instance.
        if (scene != null)
            scene.saleButton.signalSaleClick.RemoveListener(onEnd);
        scene = null;

        // Mark as shown
        AlreadyShown = true;
    }

    /// <summary>
    /// The callback runs before onEnd because onEnd clears it.
    /// </summary>
    void onSkip()
    {
        // Game start
        if (callback != null)
            callback();
        onEnd();
    }

    void start()
    {
        SaleButton sb = scene.saleButton;
        // The center is in scene-local space; the arrow is placed 120 right and 120 down from it
        // and rotated -45 degrees.
        Vector2 circle_center = LevelTutorial.getCenterPosition(scene, sb.gameObject);
        
        // Block GUI
        blockGUI = new BlockGUI(scene.gameObject);
        // Turns the sale button's colliders back on after blockLayer disabled everything.
        blockGUI.ignoreLayer(sb.gameObject);

        // Prepare overlay
        tutorial = LevelTutorial.createCircleOverlayStatic(
            scene, 
            scene.levelTutorialCircle,
            circle_center, 
            70.0f, 
            Translation._("There is a special offer for you. Try it!"), 
            TutorialGirlPosition.Bottom,
            circleRadiusHorizontal:100.0f,
            tutorialArrow:true,
            tutorialArrowAngle:-45.0f,
            tutorialArrowSize:150.0f,
            tutorialArrowPosition:circle_center + new Vector2(120, -120)
        );

        // Skip overlay
        tutorial.signalSkipTutorialClick.AddListener(onSkip);

        // Continue will end the tutorial
        tutorial.signalContinueTutorialClick.AddListener(onSkip);
        // Clicking the sale button ends the tutorial without running the callback.
        sb.signalSaleClick.AddListener(onEnd);

        // Mark as shown
        AlreadyShown = true;
    }

    static void startTutorial(ChooseLevelScene scene, CallbackVoid callback)
    {
        Tutorial_StarterPack tut = new Tutorial_StarterPack();
        tut.scene = scene;
        tut.callback = callback;
        tut.start();
    }

    static bool isTimeForTutorial(int next_level, int tutorial_level)
    {
        if (AlreadyShown)
            return false;

        // Both conditions must hold: with tutorial level 10, it fires only when the next level is
        // 10 and the "StarterPack" sale is active.
        if (next_level == tutorial_level && SaleManager.Instance.isSaleActive("StarterPack"))
            return true;

        return false;
    }
    
    // Called before each level
    public static ChooseTutorialRunner onBeforeLevel(int level)
    {
        return new ChooseTutorialRunner(
            (ChooseLevelScene scene, CallbackVoid callback) => 
            {
                startTutorial(scene, callback);
            },
            (int next_level_id) => 
            {
                // The level captured from onBeforeLevel is compared with each next level id.
                return isTimeForTutorial(next_level_id, level);
            }
        );
    }
}


// Rough Blocker class - blocks gui by painfully checking every box collider in children.
// Some should remain unblocked, including those that are handled by ignoreLayer.
public class BlockGUI
{
    /// <summary>
    /// Only colliders that were active and enabled at blocking time are kept, so unblockGUI leaves
    /// the others off.
    /// </summary>
    List<BoxCollider2D> colliders = new List<BoxCollider2D>();
    
    public BlockGUI(GameObject parent)
    {
        blockLayer(parent);
    }

    /// <summary>
    /// Can be called more than once; each call appends to the same list, so unblockGUI restores all
    /// of them.
    /// </summary>
    public void blockLayer(GameObject parent)
    {
        // Disable all colliders
        var cc = parent.GetComponentsInChildren<BoxCollider2D>();

        foreach(var c in cc)
            if (c.isActiveAndEnabled)
                colliders.Add(c);

        setCollidersValue(colliders, false);
    }

    void setCollidersValue(IEnumerable<BoxCollider2D> list, bool value)
    {
        foreach (var obj in list)
        {
            // Colliders on UIButton objects are toggled through isEnabled instead of the
            // collider's own enabled flag.
            var button = obj.GetComponent<UIButton>();
            
            if (button != null)
                button.isEnabled = value; // Button path
            else
                obj.enabled = value; // Collider path
        }
    }

    /// <summary>
    /// Turns on every box collider under layer, whatever its state was before blocking.
    /// </summary>
    public void ignoreLayer(GameObject layer)
    {
        // Enable some colliders
        var cc = layer.GetComponentsInChildren<BoxCollider2D>();
        setCollidersValue(cc, true);
    }

    public void unblockGUI()
    {
        setCollidersValue(colliders, true);
    }
}
