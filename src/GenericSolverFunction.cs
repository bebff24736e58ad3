/*
 * Scores a candidate move from its SolverMoveStatistics as the plain sum of five parts: aim
 * progress, special fruits created, layer changes, move-down penalties and timer penalties.
 * SolverAlgorithm receives getMoveScore as its MoveScoreCalculator and prefers higher totals.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenericSolverFunction
{
    /// <summary>
    /// Penalty indexed by a timer's remaining count: 1 gives -10, 3 gives -5, while 0, 9 and 10
    /// give nothing; counts of 11 or more are skipped.
    /// </summary>
    private static List<float> timersPenalty = new List<float>() { 0f, -10f, -8f, -5f, -3f, -1f, -0.5f, -0.1f, -0.05f, 0f, 0f };

    
	private const float AimsCompletedCoef = 0.5f;
	private const float AimsCollectedCoef = 0.45f;
	
	private const float CreateStripedFruit = 2.0f;
	private const float CreateBombFruit = 2.5f;
	private const float CreateSuperFruit = 5.0f;
	
	private const float FruitCreatorCreateFruit = 1.5f;
	private const float OtherFruitCreated = 1.5f;

	public static float getScoreForAims (SolverMoveStatistics stats)
	{
		float collectedScore = 0;
		float collectedMaxScore = 0;
		
		foreach (AimStats aim_stats in stats.aimStats)
		{
			float score = aim_stats.collectedByMove * aim_stats.aim.aimInfo.hardness;
			collectedScore += score;
			collectedMaxScore += score;
		}

		float finishedScore = 0; // Finished Score
		float finishedMaxScore = 0;

		foreach (AimPart part in stats.finishedOrders)
		{
			finishedScore += part.aimInfo.hardness;
			finishedMaxScore += part.aimInfo.hardness;
		}

		foreach (AimPart part in stats.tasks.aimParts)
		{			
			if (part.remaining != 0)
			{
				finishedMaxScore += part.aimInfo.hardness;
				collectedMaxScore += part.remaining * part.aimInfo.hardness;
			}
		}

		// The result weighs collected and finished hardness: collecting 4 items of hardness 2
		// gives 8 times 0.45 = 3.6, and one finished order of hardness 3 adds 1.5, for 5.1.
		return collectedScore * AimsCollectedCoef + finishedScore * AimsCompletedCoef;
	}
	
	public static float getCreatedFruitsScore(SolverMoveStatistics stats)
	{
		float score = 0;
		
		// Each entry maps a fruit type to its created count; for example 2 line fruits and 1 bomb
		// score 2 times 2.0 plus 2.5 = 6.5.
		foreach (var pair in stats.fruitCreated)
		{
			int type = pair.Key;
			int count = pair.Value;

			// Normal fruit is scored as fruit created by a fruit creator.
			if (type == StandartFruitType.Normal)
			{
				score += count * FruitCreatorCreateFruit;
				continue;
			}

			if (type == StandartFruitType.Bomb)
			{
				score += count * CreateBombFruit;
				continue;
			}
			
			if (type == StandartFruitType.Line)
			{
				score += count * CreateStripedFruit;
				continue;
			}

			if (type == StandartFruitType.Super)
			{
				score += count * CreateSuperFruit;
				continue;
			}
			
			// other fruits
			score += count * OtherFruitCreated;
		}
		
		return score;
	}
	
	public static float getLayersScore(SolverMoveStatistics stats)
	{
        float score = 0;
        
		foreach (var layer_stat in stats.layersStats.Values)
		{
			LayerInfo info = layer_stat.layerInfo;
			
			// Each layer's own solverScoreCreate and solverScoreRemove weights turn added and
			// removed counts into score, so their signs come from LayerInfo.
			score += info.solverScoreCreate * layer_stat.added + info.solverScoreRemove * layer_stat.removed;
		}
		
		return score;
	}
	
	public static float getMoveDownScore (SolverMoveStatistics stats)
	{
        float score = 0;
		foreach (MoveDownStats move_stat in stats.moveDownStats.Values)
		{
			MoveDownInfo info = move_stat.info;
			
			// Averages from the move-down stats are scaled by the penalty fields of their
			// MoveDownInfo.
			score += move_stat.averageHeight   * info.HEIGHT_PENALTY
				+    move_stat.averageBlocked  * info.BLOCKED_PENALTY
				+	 move_stat.averageNotMovable * info.NOT_MOVED_PENALTY;
		}
		
		return score;
	}

    public static float getTimersScore(SolverMoveStatistics stats)
    {
        float score = 0;
        foreach (int remaining in stats.timersRemaining)
        {
            if (remaining < timersPenalty.Count) score += timersPenalty[remaining];
        }
        return score;
    }
	
    public static float getMoveScore (SolverMoveStatistics stats)
	{
		float score = 0;

		float aims_score = getScoreForAims (stats);
		float created_score = getCreatedFruitsScore (stats);
		float layer_score = getLayersScore (stats);
		float move_down_score = getMoveDownScore (stats);
        float timersScore = getTimersScore (stats);

		score += aims_score;
		score += created_score;
		score += layer_score;
		score += move_down_score;
        score += timersScore;
		
		return score;
	
	}

}
