/*
 * Keeps one list of listeners per zone and tag pair. A routed change reaches only the listeners
 * registered for its own pair.
 */
using System.Collections.Generic;

/// <summary>
/// Hands each state change to the listeners registered for its zone and tag.
/// </summary>
public class StateRouter
{
	private Dictionary<long, List<StateListener>> listeners = new Dictionary<long, List<StateListener>>();

	private static long key(int zone, int tag)
	{
		// The zone fills the high 32 bits and the tag the low ones, so zone 2 with tag 5 gives
		// 8589934597. The uint cast stops a negative tag from spilling into the zone bits.
		return ((long)zone << 32) | (uint)tag;
	}

	public void registerNewStateListener(int zone, int tag, StateListener listener)
	{
		List<StateListener> list;
		if (!listeners.TryGetValue(key(zone, tag), out list))
		{
			list = new List<StateListener>();
			listeners[key(zone, tag)] = list;
		}
		list.Add(listener);
	}

	public void route(StateChange change)
	{
		List<StateListener> list;
		if (listeners.TryGetValue(key(change.zone, change.tag), out list))
		{
			foreach (StateListener listener in list)
			{
				// Listeners run in the order they were registered.
				listener(change);
			}
		}
	}
}
