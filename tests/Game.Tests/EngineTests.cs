/*
 * Drives ShuffleMatch3Core directly through Boards.play: a ConsoleAnimation adds up the score and
 * no input is attached. The assertions made right after each swipe expect its matches, falls and
 * refill to be finished by then. Helpers snapshot the board as a point-to-fruit map, read the
 * planned fall tasks from the task planner, and check that every cell holds a fruit with no match
 * left. The tests cover the solver, scoring and refill, refused swipes, special pieces, combos,
 * winning and losing, and solver statistics that must leave the game unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EngineTests
{
	/// <summary>
	/// Rows are read from the top, so the last row is y = 0. In Three, (2,1) is the R of "V O R G Y
	/// V" and (2,0) is the O of the bottom row; swapping them gives R R R at x = 0..2.
	/// </summary>
	const string Base = "O R G Y V O/Y V O R G Y/R G Y V O R/V O R G Y V/";
	const string Three = Base + "R R O Y V G";

	readonly ITestOutputHelper output;

	public EngineTests(ITestOutputHelper output)
	{
		this.output = output;
	}

	/// <summary>
	/// Holds the Fruit objects themselves, so a later snapshot that lacks one of them shows that
	/// this fruit was removed; a cell without a fruit maps to null.
	/// </summary>
	static Dictionary<Point, Fruit> board(ShuffleMatch3Core core)
	{
		Dictionary<Point, Fruit> fruits = new Dictionary<Point, Fruit>();
		core.algorithm.table.forEach((Cell cell, Point p) => fruits[p] = cell.fruit);
		return fruits;
	}

	static void assertFullAndStill(ShuffleMatch3Core core)
	{
		// Every cell holds a fruit, and findFigures finds no match left to clear.
		Assert.All(board(core).Values, f => Assert.NotNull(f));
		Assert.Empty(core.findMoves.findFigures());
	}

	static List<FallDownMovement> falls(ShuffleMatch3Core core)
	{
		List<FallDownMovement> falls = new List<FallDownMovement>();
		// Collects the argument of each planned task that moves a fruit down; after a swipe these
		// are that swipe's falls.
		foreach (StateChange task in core.algorithm.taskPlanner.tasks)
		{
			if (task.newState == CoreStates.MoveFruitDown)
				falls.Add((FallDownMovement)task.argument);
		}
		return falls;
	}

	[Fact]
	public void SolverPlaysPlainAndSpecialLevelsToTheEnd()
	{
		// Two empty boards of 7 and 8 cells a side; the second has two aims of 40 and only four
		// colours.
		foreach (LevelInfo level in new[] {
			Boards.level(null, size: 7),
			Boards.level(null, parts: "{\"type\": \"AimFruits\", \"tag\": \"Green\", \"count\": 40}, {\"type\": \"AimFruits\", \"tag\": \"Orange\", \"count\": 40}", colors: 4, size: 8) })
		{
			SolverLevelResult result = new ConsoleSolver(level).solveOnce();
			output.WriteLine(result.toJSON().ToString());
			Assert.InRange(result.moves, 1, 99);
			// On average, every move is expected to earn at least the 60 points that a single
			// three-match is asserted to give elsewhere.
			Assert.True(result.score >= 60 * result.moves);
		}
	}

	[Fact]
	public void SwipeThatMatchesThreeScoresCascadesAndRefills()
	{
		ShuffleMatch3Core core = Boards.play(Boards.level(Three));
		Dictionary<Point, Fruit> before = board(core);
		Assert.True(core.swipe.swipe(new Point(2, 1), new Point(2, 0)));

		Assert.Equal(19, core.game_status.moves);
		Assert.True(Boards.score(core) >= 60);
		Dictionary<Point, Fruit>.ValueCollection now = board(core).Values;
		// The three reds that matched: two from the bottom row and the one moved down from (2,1).
		Assert.DoesNotContain(before[new Point(0, 0)], now);
		Assert.DoesNotContain(before[new Point(1, 0)], now);
		Assert.DoesNotContain(before[new Point(2, 1)], now);
		int new_fruits = 0;
		foreach (FallDownMovement fall in falls(core))
		{
			if (fall.newFruit != null)
				new_fruits++;
		}
		// The three cleared cells are filled by at least three new fruits entering from above.
		Assert.True(new_fruits >= 3);
		// The fruit above the cleared (0,0) falls into it.
		Assert.Contains(falls(core), f => f.moveFruit == before[new Point(0, 1)]);
		assertFullAndStill(core);
		Assert.NotEmpty(core.findMoves.moves);
	}

	[Fact]
	public void SwipeWithNoMatchOrNotNeighboursIsRefused()
	{
		ShuffleMatch3Core core = Boards.play(Boards.level(Three));
		Dictionary<Point, Fruit> before = board(core);
		// Swapping O and R in the top row makes no match. The swipe is refused, but a task that
		// plays the swap back is still planned.
		Assert.False(core.swipe.swipe(new Point(0, 4), new Point(1, 4)));
		Assert.Contains(core.algorithm.taskPlanner.tasks, t => t.newState == CoreStates.SwipeBackward);
		// (0,0) and (2,0) are not neighbours, and x = 6 is off the six-wide board.
		Assert.False(core.swipe.swipe(new Point(0, 0), new Point(2, 0)));
		Assert.False(core.swipe.swipe(new Point(5, 0), new Point(6, 0)));
		// The refused swipes change nothing: same fruits, no move spent, no score.
		Assert.Equal(before, board(core));
		Assert.Equal(20, core.game_status.moves);
		Assert.Equal(0, Boards.score(core));
	}

	/// <summary>
	/// Each case swipes (2,0) with (x,y). "R R O R Y G" with (2,1) makes four reds in a row, so a
	/// Line. "R R O R R G" makes five, so a Super. In the third board, moving R to (2,0) makes R R
	/// R along the bottom and R R R up column 2, so a Bomb.
	/// </summary>
	[Theory]
	[InlineData(Base + "R R O R Y G", 2, 1, "Line")]
	[InlineData(Base + "R R O R R G", 2, 1, "Super")]
	[InlineData("O R G Y V O/Y V O R G Y/R G R V O Y/V O R G Y V/R R O R Y G", 3, 0, "Bomb")]
	public void MatchesOfFourFiveAndCrossMakeSpecialPieces(string rows, int x, int y, string type)
	{
		ShuffleMatch3Core core = Boards.play(Boards.level(rows));
		int typeId = FeatureManager.Instance.getFruitTypeMap()[type];
		Point from = new Point(2, 0), to = new Point(x, y);
		// The solver's prediction for the move must already include the special type before the
		// move is played.
		Assert.Contains(typeId, core.solver.getMoveStatistics(new GameMove(from, to)).fruitCreated.Keys);

		Assert.True(core.swipe.swipe(from, to));
		// The detonation planned at the swiped-from cell, where the moving red lands, carries a
		// replacement fruit of that type.
		Assert.Contains(core.algorithm.taskPlanner.tasks, t => t.newState == DefaultFruitStates.DetonateNormal
			&& t.point.Equals(from) && ((Default_DetonateInfo)t.argument).replacementFruit != null
			&& ((Default_DetonateInfo)t.argument).replacementFruit.type == typeId);
	}

	// The pair stands in the middle of row 2 (from the bottom); (2,2) swaps with (3,2).
	[Theory]
	[InlineData("R- B|")]
	[InlineData("R* B*")]
	[InlineData("S R")]
	public void CombosClearWhatTheirCodeSays(string pair)
	{
		// The pair fills x = 2 and 3 of the middle row of five, so y = 2.
		ShuffleMatch3Core core = Boards.play(Boards.level("O R G Y V O/Y V O R G Y/R G " + pair + " O Y/V O R G Y V/G Y V O R G"));
		Dictionary<Point, Fruit> before = board(core);
		Point to = new Point(3, 2);
		Assert.True(core.swipe.swipe(new Point(2, 2), to));

		Dictionary<Point, Fruit>.ValueCollection now = board(core).Values;
		foreach (Point p in before.Keys)
		{
			// Two lines clear the row and the column through to; two bombs clear the 5×5 square
			// around it; a super with red clears every red, the red of the pair included, and the
			// super itself.
			bool cleared = pair == "R- B|" ? p.x == to.x || p.y == to.y
				: pair == "R* B*" ? System.Math.Abs(p.x - to.x) <= 2 && System.Math.Abs(p.y - to.y) <= 2
				: before[p].color == StandartFruitColor.Red || before[p].type == StandartFruitType.Super;
			if (cleared)
				Assert.DoesNotContain(before[p], now);
		}
		assertFullAndStill(core);
	}

	[Fact]
	public void CollectedAimsWinAndMovesRunningOutLose()
	{
		int wins = 0, loses = 0;
		// An aim of only three reds, met by the first three-match.
		ShuffleMatch3Core won = Boards.play(Boards.level(Three, parts: "{\"type\": \"AimFruits\", \"tag\": \"Red\", \"count\": 3}"));
		won.signalWin.AddListener(() => wins++);
		won.signalLose.AddListener(() => loses++);
		Assert.True(won.swipe.swipe(new Point(2, 1), new Point(2, 0)));
		Assert.Equal(1, wins);
		Assert.Equal(0, loses);
		Assert.True(won.gameRunner.mainLevelFinished);

		// A single move, so the one swipe spends the last move and lose fires.
		ShuffleMatch3Core lost = Boards.play(Boards.level(Three, moves: 1));
		lost.signalWin.AddListener(() => wins++);
		lost.signalLose.AddListener(() => loses++);
		Assert.True(lost.swipe.swipe(new Point(2, 1), new Point(2, 0)));
		Assert.Equal(1, wins);
		Assert.Equal(1, loses);
		// After losing, even a legal move that findMoves still lists is refused.
		GameMove next = lost.findMoves.moves[0];
		Assert.False(lost.swipe.swipe(next.swipe, next.to));
	}

	[Fact]
	public void SolverStatisticsLeaveTheBoardAsItWas()
	{
		ShuffleMatch3Core core = Boards.play(Boards.level(Three));
		string table = core.serializeTable();
		Dictionary<Point, Fruit> before = board(core);
		int tasks = core.algorithm.taskPlanner.tasks.Count;

		foreach (GameMove move in new List<GameMove>(core.findMoves.moves))
		{
			SolverMoveStatistics stats = core.solver.getMoveStatistics(move);
			// In findMoves the winning swap is listed from (2,0) to (2,1).
			if (move.swipe.Equals(new Point(2, 0)) && move.to.Equals(new Point(2, 1)))
			{
				Assert.True(stats.aimStats[0].collectedByMove >= 3);
			}
		}

		// The solver simulates each move, yet the table, planned tasks, moves, score, aim and
		// animation score must all be as they were before.
		Assert.Equal(table, core.serializeTable());
		Assert.Equal(before, board(core));
		Assert.Equal(tasks, core.algorithm.taskPlanner.tasks.Count);
		Assert.Equal(20, core.game_status.moves);
		Assert.Equal(0, core.game_status.score);
		Assert.Equal(30, core.game_status.tasks.aimParts[0].remaining);
		Assert.Equal(0, Boards.score(core));
	}
}
