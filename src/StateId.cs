using System.Collections.Generic;

/// <summary>
/// Hands out state zones, tags and states; every id is unique across the process, and each
/// state knows its tag and zone.
/// </summary>
public class StateId
{
	private static int lastZone = 0;

	private static int lastTag = 0;

	private static int lastState = 0;

	private static Dictionary<int, int> tagZones = new Dictionary<int, int>();

	private static Dictionary<int, int> stateTags = new Dictionary<int, int>();

	public int zone;

	private StateId(int zone)
	{
		this.zone = zone;
	}

	/// <summary>
	/// A new zone.
	/// </summary>
	public static StateId create()
	{
		return new StateId(++lastZone);
	}

	public int createTag()
	{
		int tag = ++lastTag;
		tagZones[tag] = zone;
		return tag;
	}

	public int createState(int tag)
	{
		int state = ++lastState;
		stateTags[state] = tag;
		return state;
	}

	/// <summary>
	/// 0 for a state that was not created here.
	/// </summary>
	public static int getTag(int state)
	{
		int tag;
		stateTags.TryGetValue(state, out tag);
		return tag;
	}

	public static int getZone(int state)
	{
		int zone;
		tagZones.TryGetValue(getTag(state), out zone);
		return zone;
	}
}
