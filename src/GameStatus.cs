/// <summary>
/// One game's score, moves left and aims.
/// </summary>
public class GameStatus
{
	public int score;

	public int moves;

	public AimList tasks;

	/// <summary>
	/// tasks must be the game's own list (a clone of the level's).
	/// </summary>
	public GameStatus(int moves, AimList tasks)
	{
		this.moves = moves;
		this.tasks = tasks;
	}

	public GameStatus clone()
	{
		GameStatus status = new GameStatus(moves, tasks.clone());
		status.score = score;
		return status;
	}

	public void addScore(int score)
	{
		this.score += score;
	}

	public void subtractMoves(int moves)
	{
		this.moves -= moves;
	}

	/// <summary>
	/// Adds diff to the part's remaining count, or to the count shown when visual. In multitask
	/// mode diff is taken from the shared count of every part. Counts stop at 0.
	/// </summary>
	public void changeTaskQuantity(int partId, int diff, bool visual = true)
	{
		if (tasks.multitask)
		{
			foreach (AimPart part in tasks.aimParts)
			{
				change(part, -diff, visual);
			}
		}
		else
		{
			change(tasks.aimParts[partId], diff, visual);
		}
	}

	private static void change(AimPart part, int diff, bool visual)
	{
		if (visual)
		{
			part.visualRemaining = System.Math.Max(0, part.visualRemaining + diff);
		}
		else
		{
			part.remaining = System.Math.Max(0, part.remaining + diff);
		}
	}

	/// <summary>
	/// What is left of the level's aim, with the texts to show (see AimList.getGeneralAimInfo).
	/// </summary>
	public AimPart getTotalAimLeft()
	{
		return tasks.getGeneralAimInfo();
	}
}
