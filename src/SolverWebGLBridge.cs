/*
 * Provides the init hook SolverApi.init calls; its body is empty.
 */
using UnityEngine;

public class SolverWebGLBridge
{
  public static void init()
  {
  }
}
