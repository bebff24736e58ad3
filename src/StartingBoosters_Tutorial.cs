/*
 * Runs the starting-booster tutorial before a chosen level. onBeforeLevel returns a
 * ChooseTutorialRunner whose predicate fires only on the tutorial level while the booster's
 * KeyValue flag is still 0, and whose start delegate opens the level pop-up in tutorial mode. When
 * the pop-up opens, the GUI is blocked except for the booster's button and a circle overlay
 * explains the booster; clicking that booster, continuing or skipping ends it. onEnd writes the
 * flag so the tutorial is not offered again.
 */
using UnityEngine;
using UnityEngine.Events;

public class StartingBoosters_Tutorial  {
  private LevelInfo level_info;
  private ChooseLevelScene scene;

  private Booster booster;
  private CallbackVoid callback;
  
  private Tutorial tutorial;
  private BlockGUI blockGUI;  
  private BoosterButton booster_button;
  private UnityAction<Booster> on_booster_click;

  private void onEnd () {
    if (tutorial != null) {
      tutorial.hide();  
    }
  
    if (blockGUI != null)
    {
        blockGUI.unblockGUI();
    }

    if (callback != null) 
    {
      callback ();
    }
    // Clearing callback makes the caller's callback run at most once across repeated onEnd calls.
    callback = null;
    scene = null;
    if (booster_button != null)
    {
      booster_button.signalOnClick.RemoveListener(on_booster_click);
    }
    KeyValue.writeInt (TutorialID(booster), 1);
  }


  private void onPopUpOpened (LevelPopUp pop_up)
  {
    // The flag is written as soon as the pop-up opens, so the tutorial counts as seen even if no
    // panel or button is found.
    KeyValue.writeInt (TutorialID(booster), 1);
    StartingBoosterPanel panel = pop_up.startingBoosterPanel;
      
    if (panel != null)
    {
      panel.uncheckAll();
      BoosterButton button = panel.getBoosterButton(booster);
      
      if (button != null)
      {
        blockGUI = new BlockGUI(scene.gameObject);
        
        blockGUI.blockLayer (pop_up.gameObject);
        blockGUI.ignoreLayer (button.gameObject);
        
        // Once the overlay is shown, onEnd no longer calls the caller's callback.
        callback = null;
        
        Vector2 position = LevelTutorial.getCenterPosition(scene, button.gameObject);
        
        tutorial = LevelTutorial.createCircleOverlayStatic (
          pop_up, // CirclePopUp
          scene.levelTutorialCircle, // CircleOverlay
          position, // position
          65f, // Initial Radius
          BoosterManager.Instance.getBoosterDescription(booster).description, // message
          TutorialGirlPosition.Top,// Position
          false, // double tap
          60f, // MAx Delta Radius
          true, // Show information
          true, // Animate
          45, // Time to animate
          100, // Speed
          position + Vector2.one * 80f // message transform position
          );
        
        on_booster_click = delegate(Booster clicked_booster) 
         {
            // Only a click reporting this tutorial's booster ends it.
            if (clicked_booster == booster)
            {
              onEnd();            
            }
        }; 
        booster_button = button;
        button.signalOnClick.AddListener(on_booster_click);
        
        tutorial.signalContinueTutorialClick.AddListener (onEnd);
        tutorial.signalSkipTutorialClick.AddListener (onEnd);
      }
    }
  }

  private void start () {
    // With none of this booster owned, the tutorial ends at once, which also marks it seen.
    if (BoosterManager.Instance.getBoosterQuantity(booster) == 0)
    {
      onEnd();
      return;
    }

    LevelPopUp.Params args = new LevelPopUp.Params();
    args.tutorialMode = true;

    if (!scene.openLevelPopUp (level_info.levelId, args, onPopUpOpened))
    {
      onEnd();
    }
  }

  private static string TutorialID (Booster booster) {
    // One key per booster value, so value 3 gives Tut-Starting-Booster-3.
    return "Tut-Starting-Booster-" + (int)booster;
  }
  
  private static bool isTimeForTutorial (int next_level, int tutorial_level, Booster booster)
  {
		if (next_level == tutorial_level) {
			return KeyValue.readInt (TutorialID(booster), 0) == 0;
		}
	
		return false;
  }

  private static void startTutorial (ChooseLevelScene scene, Booster booster, int level, CallbackVoid callback)
  {
    LevelInfo level_info = LevelManager.Instance.getLevelById (level);

    if (level_info == null)
      {
        // An unknown level skips the tutorial and hands control straight back.
        callback();
        return;
      } 

		StartingBoosters_Tutorial tutorial = new StartingBoosters_Tutorial();
    tutorial.booster = booster;
    tutorial.callback = callback;
    tutorial.level_info = level_info;

    tutorial.scene = scene;

    tutorial.start();
  }

  public static ChooseTutorialRunner onBeforeLevel (int level, Booster booster) 
  {
    return new ChooseTutorialRunner (
      delegate(ChooseLevelScene scene, CallbackVoid callback) {
        startTutorial (scene, booster, level, callback);
      },
      delegate(int next_level_id) {
        return isTimeForTutorial (next_level_id, level, booster);
      });
  }
}
