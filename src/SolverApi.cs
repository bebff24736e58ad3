using System.Collections.Generic;
using System.Collections;

using UnityEngine;


#if UNITY_IOS
#endif

public class SolverApi
{
  private static LevelScene lastScene = null;

  private static LevelScene.Params getLevelTask(string code)
  {
    JSONObject jsonObject = new JSONObject(code); 

    Collection collection = LevelManager.Instance.activeCollection;
    collection.setLevelJSON (999, jsonObject);

    LevelInfo level = new LevelInfo (collection, 999);

    LevelScene.Params args = new LevelScene.Params();
    args.level = level;
    args.noTaskPopUp = true;


    collection.levelResources.addFile(level.background);
    return args;
  }

  private static void openLevelScene(LevelScene.Params args)
  {
    LevelScene.openSceneSync(args, delegate(LevelScene scene) {
      lastScene = scene;
    });
  }

  public static string serializeTable()
  {
    return lastScene.manager.serializeTable();
  }

  public static void openLevel(string code)
  {
    LevelScene.Params args = SolverApi.getLevelTask(code);
    
    SolverApi.openLevelScene(args);
  }

  public static SolverLevelResult solveLevel(string code)
  {
    LevelScene.Params args = SolverApi.getLevelTask(code);

    ConsoleSolver solver = new ConsoleSolver(args.level);

    return solver.solveOnce();

  }

 
	private static IEnumerator solverLevelMultipleAsync(string code, int times, CallbackSolverList callback)
	{
		LevelScene.Params args = SolverApi.getLevelTask (code);
		
		List<SolverLevelResult> result = new List<SolverLevelResult> ();
		for (int i = 0; i < times; ++i)
		{
			ConsoleSolver solver = new ConsoleSolver (args.level);
			result.Add (solver.solveOnce ());

            yield return 0;
        }

		callback (result);
    }

	public static void solverLevelMultiple (string code, int times, CallbackSolverList callback)
	{
		EachSecond.Instance.StartCoroutine (solverLevelMultipleAsync(code, times, callback));
	}

	public static void showSolver(string code) {
    LevelScene.Params args = SolverApi.getLevelTask(code);

    args.customInput = ConsoleSolver.getInteractiveInput();

    SolverApi.openLevelScene(args);
  } 
  
  public static void unlockAllCollections ()
  {
    Player player = Api.Instance.currentPlayer;
    
    for (int i = 0; i < 1000; ++i ) {
      player.level.Add (1000);
    }
  }
  
  public static void openCollection ()
  {
    LevelManager.Instance.openActiveCollection (null);
  }

  public static void init()
  {
    SolverWebGLBridge.init ();
  }
}
