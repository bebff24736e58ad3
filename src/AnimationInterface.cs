using UnityEngine;

/// <summary>
/// Plays the planned state changes of one move and calls the end callback when they are done.
/// </summary>
public class AnimationInterface : MonoBehaviour {
	public SignalVoid signalAnimationFinished = new SignalVoid();

	public virtual void setAnimationEndCallback(CallbackVoid callback) { }

	public virtual void startAnimation() { }

	/// <summary>
	/// Each score the core plans in live play; only a headless animation keeps it.
	/// </summary>
	public virtual void addScoreSolver(int score) { }
}
