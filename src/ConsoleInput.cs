/*
 * Drives a match-3 game with moves chosen by a SolverAlgorithm instead of touches. In
 * non-interactive mode startTrackingTouch runs a synchronous loop of solver moves; in interactive
 * mode each finished swipe animation schedules the next move 1.5 seconds later. Win, lose and
 * no-move signals from the game manager, the 100-move cap, a solver with no move and a rejected
 * swipe all lead to endGame, which reports the move count and the manager's score to the callback.
 * resetInput must run before each game because it clears the counters and flags.
 */
using UnityEngine;

public class ConsoleInput : ShuffleMatch3Input
{
	private SolverAlgorithm solver;
    bool interactive;
	CallbackSolver endGameCallback;
	int moves_made;
	bool ended;
	bool started;

	ShuffleMatch3Core manager;

	/// <param name="solver">Solver algorithm</param>
	/// <param name="interactive">If There active mode when User make moves himself</param>
	/// <param name="endGameCallback">If there non active mode or End of interactive game</param>
	public void resetInput(SolverAlgorithm solver, bool interactive, CallbackSolver endGameCallback)
	{
		this.solver = solver;
        this.interactive = interactive;
		this.endGameCallback = endGameCallback;

		moves_made = 0;
		ended = false;
		started = false;
    }
    
    public override void setGameManager (ShuffleMatch3Core manager)
	{
		this.manager = manager;
		
		manager.signalLoseNoMoves.AddListener (onLose);
		manager.signalLose.AddListener (onLose);
        manager.signalWin.AddListener(onWin);
	}
    
    public override void init (AnimationInterface animation)
	{
		animation.signalAnimationFinished.AddListener (onEndOfSwipe);
	}

	
	void onLose ()
	{
		// A loss is reported as 200 moves, twice the 100-move cap at which counting stops.
		moves_made = 200;
		endGame ();
	}

	void onWin ()
	{
        endGame();
	}

	void onEndOfSwipe ()
	{
        if (!interactive) return;


        // The first animation end before any move starts the run instead of counting as a move.
        if (!started)
        {
            startTrackingTouch ();
            return;
        }

        moves_made++;
		if (moves_made >= 100)
		{
			endGame ();
		}
		else
		{
			nextMoveInteractive ();
		}
	}

    void startMoves()
    {
        while (nextMove())
        {
            moves_made++;
            if (moves_made >= 100)
            {
                endGame();
                return;
            }
        }
    }

    public void startCalculations ()
	{
        if (!started)
        {
            startTrackingTouch();
            return;
        }
	}

	void nextMoveInteractive ()
    {
        EachSecond.waitSeconds(1.5f, delegate ()
        {
            nextMove();
        });
	}
    
    bool nextMove ()
    {
        if (ended)
        {
            return false;
        }
    
		if (solver != null)
		{
			GameMove move = solver.getNextMove (manager);

			if (move == null) {
                onLose ();
                return false;
			}
            
            // A false result from the swipe ends the game rather than trying another move.
            bool made_move = manager.swipe.swipe (move.swipe, move.to);

            if (!made_move)
            {
                endGame();
                return false;
            }

            return true;
		}
        else
        {
            endGame();
        }

        return false;
	}
    
	public override void startTrackingTouch ()
	{
        started = true;

		if (interactive)
		{
            nextMoveInteractive();
		}
		else
		{
			startMoves ();
		}
	}

    void endGame()
    {
		ended = true;
        SolverLevelResult result = new SolverLevelResult();
        result.moves = moves_made;
		result.score = manager.game_status.score;
        endGameCallback(result);
    }

}
