/// <summary>
/// Callback that receives a single solver level result.
/// </summary>
public delegate void CallbackSolver(SolverLevelResult result);
