/*
 * Each test starts a task through start(), which calls prepare and then start, records every
 * reported percentage and counts completions. xUnit builds these fields fresh for each test. A
 * list scales each child's progress by its share, simple tasks and empty lists report only 100,
 * and a wait task advances by the time Engine.step passes.
 */
using System.Collections.Generic;
using UnityStandIn;
using Xunit;

/// <summary>
/// Progress and completion of the loading tasks.
/// </summary>
public class LoadingTaskTests
{
	readonly List<int> reported = new List<int>();
	int finished;

	void start(LoadingTask task)
	{
		task.prepare();
		task.start(p => reported.Add(p), () => finished++);
	}

	[Fact]
	public void ListScalesEachTaskByItsShare()
	{
		var steps = new List<string>();
		CallbackPercents first_percents = null, second_percents = null;
		CallbackVoid first_done = null, second_done = null;
		var list = new LoadingTaskList();
		// Shares of 30 and 70 out of 100.
		list.addTask(new LoadingTaskSimple((p, done) => { steps.Add("start1"); first_percents = p; first_done = done; }, () => steps.Add("prepare1")), 30);
		list.addTask(new LoadingTaskSimple((p, done) => { steps.Add("start2"); second_percents = p; second_done = done; }, () => steps.Add("prepare2")), 70);

		start(list);
		// Both tasks are prepared before the first starts; the second does not start until the
		// first is done.
		Assert.Equal(new[] { "prepare1", "prepare2", "start1" }, steps);
		// Worked numbers: the first at 50 reports 30 × 50 / 100 = 15; the second at 50 reports 30
		// + 70 × 50 / 100 = 65.
		first_percents(50);
		first_done();
		second_percents(50);
		Assert.Equal(0, finished);
		second_done();

		// Each simple task forces 100 before finishing; the list ends with its own 100.
		Assert.Equal(new[] { 15, 30, 30, 65, 100, 100, 100 }, reported);
		Assert.Equal(1, finished);
	}

	[Fact]
	public void SimpleTasksAndEmptyListsReportOnlyTheEnd()
	{
		// A task with a null start action still reports 100 and finishes.
		start(new LoadingTaskSimple(null));
		start(LoadingTaskSimple.create(done => done()));
		start(new LoadingTaskList());
		Assert.NotEmpty(reported);
		Assert.All(reported, p => Assert.Equal(100, p));
		Assert.Equal(3, finished);
	}

	[Fact]
	public void WaitTaskCountsGameTimeFrameByFrame()
	{
		// One second of game time: 0 is reported at the start and 25 more for each 0.25 step, and
		// the fourth step reaches 100 and finishes the task.
		start(new WaitLoadingTask(1f));
		for (int i = 0; i < 3; i++)
			Engine.step(0.25f);
		Assert.Equal(new[] { 0, 25, 50, 75 }, reported);
		Assert.Equal(0, finished);
		Engine.step(0.25f);
		Assert.Equal(100, reported[4]);
		Assert.Equal(1, finished);
	}
}
