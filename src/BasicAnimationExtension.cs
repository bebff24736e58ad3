/// <summary>
/// Base of the parts that BasicAnimation plays the core's and the features' states with.
/// </summary>
public class BasicAnimationExtension : AnimationExtension {
}
