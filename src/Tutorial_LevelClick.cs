/*
 * Shows an overlay on the level map that points the player at one level icon. onBeforeLevel
 * returns a ChooseTutorialRunner whose predicate matches only the given level, with no stored
 * flag, and whose start delegate blocks the scene except for that icon and then draws a circle
 * overlay around it. Continuing, skipping or clicking any level ends it through onEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_LevelClick
{
    private TutorialGirlPosition position;
    int level;
    ChooseLevelScene scene;

    Tutorial tutorial;
    BlockGUI blockGUI;

    void onEnd ()
    {
        // Fields are cleared after use, so a second onEnd call does nothing beyond resetting
        // scene.
        if (tutorial != null)
        {
            tutorial.hide();
            tutorial = null;
        }
        
        if (blockGUI != null)
        {
            blockGUI.unblockGUI();
            blockGUI = null;
        }

        scene = null;
    }
    
    /// <summary>
    /// Unlike the booster tutorial, no KeyValue flag is read here, so it is offered every time the
    /// next level matches.
    /// </summary>
    private static bool isTimeForTutorial (int next_level, int tutorial_level)                                       
    {                                                                                                                                                                                                           
        if (next_level == tutorial_level)                                                                                                                                                                       
        {                                                                                                           
            return true;
        }
        
        return false;
    }
    
    IEnumerator showOverlay (ParallaxNode node)
    {        
      yield return 0;
     
     // Bounds are measured only after two frames have passed.
     yield return 0;
        UIWidget widget = node.gameObject.GetComponent<UIWidget>();

        Bounds bounds = widget.CalculateBounds (scene.transform);
        Vector2 center = new Vector2(bounds.center.x, bounds.center.y);
        // Half the widget's width is the radius; for 40, the circle radius is 60 and the message
        // goes to center plus (80, 80).
        float radius = bounds.extents.x;

        tutorial = LevelTutorial.createCircleOverlayStatic(scene, 
            scene.levelTutorialCircle,
            center, 
            radius * 1.5f,  
            Translation._("Let's click here to open the Level!"), 
            position,
            false,
            radius * 1.5f,
            true,
            true,
            45f, 
            100, 
            center + Vector2.one * radius * 2);
        
        tutorial.signalSkipTutorialClick.AddListener (onEnd);
        tutorial.signalContinueTutorialClick.AddListener (onEnd);
  
        // Clicking any level icon ends the tutorial, not only the highlighted one.
        scene.parallaxBackground.signalOnLevelClick.AddListener (delegate(int arg0) 
        {
            onEnd();
        });
    }

    void start ()
    {
        // Without an icon for the level, nothing is blocked or shown.
        if (!scene.parallaxBackground._level_icons.ContainsKey (level))
        {
            return;
        }

        ParallaxNode node = scene.parallaxBackground._level_icons[level];

        if (scene.parallaxBackground._my_photo != null)
        {
            scene.parallaxBackground._my_photo.gameObject.SetActive (false);
        }

        // Blocks the whole scene except the level icon before the overlay appears.
        blockGUI = new BlockGUI (scene.gameObject);
   

        blockGUI.ignoreLayer (node.gameObject);

        scene.StartCoroutine (showOverlay (node));
    }

    private static void startTutorial(ChooseLevelScene scene, TutorialGirlPosition position, int level)
    {
        Tutorial_LevelClick tutorial = new Tutorial_LevelClick ();
        tutorial.position = position;
        tutorial.level = level;
        tutorial.scene = scene;

        tutorial.start();
    }

    public static ChooseTutorialRunner onBeforeLevel(int level, TutorialGirlPosition position) 
    {
        return new ChooseTutorialRunner (
            delegate(ChooseLevelScene scene, CallbackVoid callback) {
              startTutorial(scene, position, level);
            },
            delegate(int next_level_id) {
              return isTimeForTutorial(next_level_id, level);
            });
    }
}
