/// <summary>
/// One planned animation step; times are in milliseconds.
/// </summary>
public class StateChange
{
	public int newState;

	public Point point;

	public int duration;

	/// <summary>
	/// The duration in seconds, as the animations read it.
	/// </summary>
	public float durationTime
	{
		get { return duration * 0.001f; }
	}

	public int delay;

	/// <summary>
	/// The ID of the fruit the step plays on, or 0.
	/// </summary>
	public int textureId;

	public object argument;

	public int zone
	{
		get { return StateId.getZone(newState); }
	}

	public int tag
	{
		get { return StateId.getTag(newState); }
	}

	/// <summary>
	/// The last flag is passed true by every step that plays on a board fruit; nothing reads it.
	/// </summary>
	public static StateChange create(int state, Point point, int duration, int delay, int textureId, object argument, bool fruitAction = false)
	{
		StateChange change = createNoPoint(state, duration, delay, textureId, argument);
		change.point = point;
		return change;
	}

	public static StateChange createNoPoint(int state, int duration, int delay, int textureId, object argument)
	{
		StateChange change = new StateChange();
		change.newState = state;
		change.duration = duration;
		change.delay = delay;
		change.textureId = textureId;
		change.argument = argument;
		return change;
	}
}
