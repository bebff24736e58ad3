/*
 * Holds a scene's panel depth, default 20, excluded from Unity serialization.
 */
using UnityEngine;

public class ISceneLayer : MonoBehaviour {
  [System.NonSerialized]
  public int myDepth = 20;
}
