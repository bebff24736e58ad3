using System.Collections.Generic;

/// <summary>
/// The flying fruits of one kind in one game: each flies one cell after a move of the player.
/// </summary>
public class Flying_AlgorithmExtension : CustomFruit_AlgorithmExtension
{
	int direction;
	bool user_move;

	public Flying_AlgorithmExtension(CustomFruit_Config config, int direction) : base(config)
	{
		this.direction = direction;
	}

	void onDetonationStart(bool user_initiated)
	{
		user_move = user_initiated;
	}

	/// <summary>
	/// True when a fruit flew: the board changed.
	/// </summary>
	bool onDetonationFinished(bool has_something_detonated)
	{
		if (!user_move)
		{
			return false;
		}
		user_move = false;
		Table table = algorithm.table;
		List<Point> flyers = new List<Point>();
		table.forEach(delegate (Cell cell, Point p) {
			if (cell.fruit != null && cell.fruit.type == config.fruitType)
			{
				flyers.Add(p);
			}
		});
		// The leading ones first, so that each flies once.
		flyers.Sort(delegate (Point a, Point b) { return (b.y - a.y) * direction; });
		List<StateChange> tasks = new List<StateChange>();
		foreach (Point p in flyers)
		{
			Point q = new Point(p.x, p.y + direction);
			Cell from = table.getCell(p);
			Cell to = table.getCell(q);
			if (Cell.canSwipeCell(from) && Cell.canSwipeCell(to) && to.fruit.type != config.fruitType)
			{
				tasks.Add(StateChange.create(CoreStates.SwipeForward, p, Core_Swipe.SwipeTime, 0, from.fruit.ID, new PointPtr(q.x, q.y), true));
				tasks.Add(StateChange.create(CoreStates.SwipeForward, q, Core_Swipe.SwipeTime, 0, to.fruit.ID, new PointPtr(p.x, p.y), true));
				Fruit fruit = from.fruit;
				from.fruit = to.fruit;
				to.fruit = fruit;
			}
		}
		if (tasks.Count > 0)
		{
			TaskPlanner planner = algorithm.taskPlanner;
			planner.addTasksWithDelayAsLastTimeframe(planner.getLastTaskEndTime(), tasks);
		}
		return tasks.Count > 0;
	}

	public override List<DetonationStartCallback> getDetonationStartCallbacks()
	{
		return new List<DetonationStartCallback>() { onDetonationStart };
	}

	public override List<DetonationFinishedCallback> getDetonationFinishedCallbacks()
	{
		return new List<DetonationFinishedCallback>() { onDetonationFinished };
	}
}
