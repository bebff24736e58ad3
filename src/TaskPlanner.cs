using System.Collections.Generic;

/// <summary>
/// The state changes planned by one calculation, on one time line in milliseconds. Steps are
/// added to the last timeframe: their delays count from its start.
/// </summary>
public class TaskPlanner {
	public List<StateChange> tasks = new List<StateChange>();
	int timeframeStart = 0;

	public void clear() {
		tasks.Clear();
		timeframeStart = 0;
	}

	/// <summary>
	/// When the last planned step ends; 0 when nothing is planned.
	/// </summary>
	public int getLastTaskEndTime() {
		int end = 0;
		foreach (StateChange change in tasks) {
			if (change.delay + change.duration > end) {
				end = change.delay + change.duration;
			}
		}
		return end;
	}

	/// <summary>
	/// Opens a new timeframe at start and adds the steps to it.
	/// </summary>
	public void addTasksWithDelayAsLastTimeframe(int start, List<StateChange> list) {
		timeframeStart = start;
		addTasks(list);
	}

	public void addTasks(List<StateChange> list) {
		foreach (StateChange change in list) {
			change.delay += timeframeStart;
			tasks.Add(change);
		}
	}
}
