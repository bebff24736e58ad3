/// <summary>
/// Input of the match-3 core: it receives the game and its animation, then starts tracking.
/// </summary>
public class ShuffleMatch3Input : UserInput {
	public virtual void setGameManager(ShuffleMatch3Core manager) { }

	public virtual void init(AnimationInterface animation) { }

	public virtual void startTrackingTouch() { }
}
