/*
 * Runs loading tasks one after another, giving each task a share of the overall percent. When a
 * task finishes, its share is added to the finished total, and the next task is taken from the
 * front of the queue. Once the queue is empty, the list reports 100 and calls its callback. The
 * queue is consumed as tasks run, so a second start reports 100 right away.
 */
using System;
using System.Collections.Generic;

public class LoadingTaskList : LoadingTask {
	class Holder {
		public LoadingTask task;
		public float multiplier;
		public int percents;
	}
	delegate void HolderDelegate(Holder task);

	List<Holder> _pending_tasks = new List<Holder>();

	int _finished_percents;

	CallbackPercents percents;
	CallbackVoid callback;

	public LoadingTaskList() {
	}

	public void addTask(LoadingTask task, int percents) {
		var holder = new Holder();
		holder.task = task;
		// A 40-percent share gives a multiplier of 0.4.
		holder.multiplier = percents / 100f;
		holder.percents = percents;
		_pending_tasks.Add(holder);
	}

	public void prepare() {
		foreach (var task in _pending_tasks)
			task.task.prepare();
	}

	void processNextTask() {
		if (_pending_tasks.Count == 0) {
			percents(100);
			callback();
		} else {
			var task = _pending_tasks[0];
			_pending_tasks.RemoveAt(0);
			processOneTask(task);
		}
	}

	/// <summary>
	/// With 30 finished and a 40-percent task at 50, this reports 30 + round(50 × 0.4) = 50.
	/// </summary>
	void onTaskPercents(Holder task, int task_percents) {
		if (this != null && task != null && percents != null)
			percents(_finished_percents + (int)Math.Round(task_percents * task.multiplier));
	}

	void onTaskFinished(Holder task) {
		_finished_percents += task.percents;
		percents(_finished_percents);
		processNextTask();
	}

	void processOneTask(Holder task) {
		task.task.start(task_percents => onTaskPercents(task, task_percents), () => onTaskFinished(task));
	}

	public void start(CallbackPercents percents, CallbackVoid callback) {
		this.percents = percents;
		this.callback = callback;
		processNextTask();
	}
}
