// Stand-in for NGUI's EventDelegate: a callback kept in a list and run by Execute.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback _callback;

	public EventDelegate(Callback call)
	{
		_callback = call;
	}

	public bool Execute()
	{
		if (_callback == null) {
			return false;
		}
		_callback();
		return true;
	}

	/// <summary>
	/// Runs every delegate that is in the list when the call starts.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) {
			return;
		}
		foreach (EventDelegate del in list.ToArray()) {
			if (del != null) {
				del.Execute();
			}
		}
	}
}
