/*
 * Callback that receives a list of solver level results.
 */
using System.Collections.Generic;
public delegate void CallbackSolverList(List<SolverLevelResult> result);
