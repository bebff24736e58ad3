using System.Collections.Generic;

/// <summary>
/// A part of the board animation: BasicAnimation sets parent and tween, calls init, then lets it
/// listen to the states it plays.
/// </summary>
public class AnimationExtension {
	public BasicAnimation parent;
	public UTweenManager tween;

	public virtual void init() {
	}

	public virtual void registerStateListeners(StateRouter router) {
	}

	/// <summary>
	/// Sprite creators for the fruits this part draws itself, or null.
	/// </summary>
	public virtual List<FruitSpriteCreator> getFruitCreators() {
		return null;
	}
}
