using UnityEngine;

/// <summary>
/// Any input that drives a game; the game takes it through Algorithm.setUserInput.
/// </summary>
public class UserInput : MonoBehaviour {
}
