/*
 * Runs one headless solver playthrough of a level: it builds a fresh game, swaps in the instant
 * ConsoleAnimation, attaches a non-interactive ConsoleInput and returns the move count with the
 * animation's accumulated score. getInteractiveInput instead prepares an input that plays visibly
 * and ignores the result.
 */
using System.Collections.Generic;

using UnityEngine;

public class ConsoleSolver
{
    private const float SolverQuality = 0.5f;
    static GameObject obj = new GameObject();
    
    LevelInfo level;

    public ConsoleSolver(LevelInfo level)
    {
        this.level = level;
        // Changes the passed LevelInfo itself, so every run on it gets a 100-move budget.
        level.moves = 100;
    }

    public static ConsoleInput getInteractiveInput ()
    {
        ConsoleInput input = NGUITools.AddMissingComponent<ConsoleInput>(EachSecond.Instance.gameObject);
        
        SolverAlgorithm solver = new SolverAlgorithm(new SolverAlgorithm.MoveScoreCalculator(GenericSolverFunction.getMoveScore), SolverQuality);
        input.resetInput(solver, true, delegate(SolverLevelResult result) 
        {
            
        });
        
        return input;
    }

	public SolverLevelResult solveOnce()
	{
        ShuffleMatch3Core manager = ShuffleMatch3Core.createGame(level, new List<Booster>());

        ConsoleAnimation animation = NGUITools.AddMissingComponent<ConsoleAnimation>(obj);
        animation.resetScore ();

        ConsoleInput input = NGUITools.AddMissingComponent<ConsoleInput>(EachSecond.Instance.gameObject);
        
        manager.gameRunner.setAnimation (animation);

		bool finished = false;
				
		SolverAlgorithm solver = new SolverAlgorithm (new SolverAlgorithm.MoveScoreCalculator(GenericSolverFunction.getMoveScore), SolverQuality);
		SolverLevelResult _result = null;		
		
		input.resetInput (solver, false, delegate (SolverLevelResult result) {
			if (finished) {
				return;
			}
			
			finished = true;
			_result = result;
        });
        
		manager.algorithm.setUserInput (input);
		
		manager.startGame ();
		
		manager.gameRunner.startGame ();
		
		input.startCalculations ();
		
		// Relies on the non-interactive run finishing inside startCalculations, so the callback
		// has already set _result; finished keeps only the first result if endGame fires twice.
		_result.score = animation.score;
		
		Debug.LogWarning (_result.toJSON ().ToString ());
		return _result;
	}
}
