/// <summary>
/// Scores a move as a float from its solver move statistics.
/// </summary>
public delegate float MoveScoreCalculator(SolverMoveStatistics stats);
