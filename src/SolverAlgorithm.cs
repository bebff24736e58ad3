/*
 * Picks the next move for a solver run: it scores every move the game currently finds, drops moves
 * that force a loss, and picks at random from the upper part of the ranking, where a higher
 * solver_quality narrows that part toward the best moves.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SolverAlgorithm
{	
	public delegate void Callback(GameMove move);
    public delegate float MoveScoreCalculator(SolverMoveStatistics stats);

    MoveScoreCalculator calculator;
	
	List<GameMove> moves;
	ShuffleMatch3Core manager;

    float solver_quality;

    public SolverAlgorithm(MoveScoreCalculator calculator, float solver_quality)
    {
        this.calculator = calculator;
        this.solver_quality = solver_quality;
    }

	private void calculateMovesScore()
	{
		List<GameMove> finished_moves = new List<GameMove>();
		for (int i = 0; i < moves.Count; i++)
		{
            SolverMoveStatistics stats = manager.solver.getMoveStatistics (moves[i]);
            if (!stats.forceLose)
            {
                moves[i].scoreFloat = calculator(stats);
                finished_moves.Add(moves[i]);
            }
		}
		
		moves = finished_moves;
	}

	public GameMove getNextMove(ShuffleMatch3Core manager)
	{
		moves = new List<GameMove> (manager.findMoves.moves);
		this.manager = manager;
		
		// A single available move is returned unscored, even if it would force a loss.
		if (moves.Count == 1)
		{
			return moves[0];
		}
		
		calculateMovesScore ();

        if (moves.Count == 0)
        {
            return null;
        }

		// Sorts ascending by the score difference scaled by 100000 and truncated, so the last
		// moves score highest.
		moves.Sort ((x, y) => (int)((x.scoreFloat - y.scoreFloat) * 100000));
		
		GameMove first = moves [0];
		GameMove last = moves [moves.Count - 1];

		if (first.scoreFloat == last.scoreFloat)
		{
			// get random
			return URandom.getArrayRandomElement<GameMove>(moves);
		}
		
		// get better moves
		List<GameMove> better_moves = new List<GameMove> ();
		
		// Moves tied with the lowest score are left out of the pool.
		foreach (GameMove move in moves)
		{
			if (move.scoreFloat != first.scoreFloat)
			{
				better_moves.Add(move);
			}
		}
		
		// With quality 0.5, 9 better moves give floor(4.5) = 4 top moves; 3 give 1, raised to 2; a
		// single better move stays 1.
		int better_moves_count = Mathf.FloorToInt((1-solver_quality)*better_moves.Count);
        if (better_moves_count < 2)
        {
            better_moves_count = Math.Min(2, better_moves.Count);
        }
		List<GameMove> moves_list = better_moves.GetRange(better_moves.Count-better_moves_count, better_moves_count);		
		
		GameMove  res = URandom.getArrayRandomElement<GameMove> (moves_list);

		System.GC.Collect();

		return res;
	}
}
