using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EngineTests
{
	// Rows from the top; a cell is a colour letter (Green Yellow Violet Orange Red Blue), with "-" or
	// "|" for a line piece and "*" for a bomb; "S" is a super piece.
	const string Base = "O R G Y V O/Y V O R G Y/R G Y V O R/V O R G Y V/";
	const string Three = Base + "R R O Y V G";
	const string RedAim = "{\"type\": \"AimFruits\", \"tag\": \"Red\", \"count\": 30}";

	readonly ITestOutputHelper output;

	public EngineTests(ITestOutputHelper output)
	{
		this.output = output;
	}

	static LevelInfo level(string rows, int moves = 20, string parts = RedAim, int colors = 5, int size = 0, string extra = "")
	{
		Match3Setup.init();
		Dictionary<char, string> names = new Dictionary<char, string> {
			{'G', "Green"}, {'Y', "Yellow"}, {'V', "Violet"}, {'O', "Orange"}, {'R', "Red"}, {'B', "Blue"} };
		List<string> cells = new List<string>();
		string[] lines = rows == null ? new string[0] : rows.Split('/');
		for (int i = 0; i < lines.Length; i++)
		{
			string[] tokens = lines[i].Split(' ');
			for (int x = 0; x < tokens.Length; x++)
			{
				string t = tokens[x];
				string fruit = t == "S" ? "\"type\": \"Super\"" : "\"color\": \"" + names[t[0]] + "\""
					+ (t.EndsWith("-") ? ", \"type\": \"Line\", \"line\": \"Horizontal\"" : "")
					+ (t.EndsWith("|") ? ", \"type\": \"Line\", \"line\": \"Vertical\"" : "")
					+ (t.EndsWith("*") ? ", \"type\": \"Bomb\"" : "");
				cells.Add("{\"x\": " + x + ", \"y\": " + (lines.Length - 1 - i) + ", \"fruit\": {" + fruit + "}}");
			}
		}
		int width = lines.Length > 0 ? lines[0].Split(' ').Length : size;
		int height = lines.Length > 0 ? lines.Length : size;
		string json = "{\"moves\": " + moves + ", \"colors\": " + colors + ", \"table\": {\"width\": " + width + ", \"height\": " + height
			+ ", \"cells\": [" + string.Join(",", cells) + "]}, \"tasks\": {\"parts\": [" + parts + "]}" + extra + "}";
		Collection collection = new Collection(new CollectionShort { id = 1 });
		collection.setLevelJSON(999, new JSONObject(json));
		return new LevelInfo(collection, 999);
	}

	static ShuffleMatch3Core play(LevelInfo level, out ConsoleAnimation animation)
	{
		ShuffleMatch3Core core = ShuffleMatch3Core.createGame(level, new List<Booster>());
		GameObject host = new GameObject();
		animation = host.AddComponent<ConsoleAnimation>();
		core.gameRunner.setAnimation(animation);
		core.algorithm.setUserInput(host.AddComponent<EmptyInput>());
		core.startGame();
		core.gameRunner.startGame();
		return core;
	}

	static Dictionary<Point, Fruit> board(ShuffleMatch3Core core)
	{
		Dictionary<Point, Fruit> fruits = new Dictionary<Point, Fruit>();
		core.algorithm.table.forEach((Cell cell, Point p) => fruits[p] = cell.fruit);
		return fruits;
	}

	static void assertFullAndStill(ShuffleMatch3Core core)
	{
		Assert.All(board(core).Values, f => Assert.NotNull(f));
		Assert.Empty(core.findMoves.findFigures());
	}

	[Fact]
	public void SolverPlaysPlainAndSpecialLevelsToTheEnd()
	{
		foreach (LevelInfo level in new[] {
			level(null, parts: RedAim, colors: 5, size: 7),
			level(null, parts: "{\"type\": \"AimFruits\", \"tag\": \"Green\", \"count\": 40}, {\"type\": \"AimFruits\", \"tag\": \"Orange\", \"count\": 40}", colors: 4, size: 8) })
		{
			SolverLevelResult result = new ConsoleSolver(level).solveOnce();
			output.WriteLine(result.toJSON().ToString());
			Assert.InRange(result.moves, 1, 99);
			Assert.True(result.score >= 60 * result.moves);
		}
	}

	[Theory]
	[InlineData("collect1", ", {\"type\": \"Collect1\", \"count\": 3}")]
	[InlineData("collect2", ", {\"type\": \"Collect2\", \"count\": 3}")]
	[InlineData("spiral", "")]
	[InlineData("mysteryCell", "")]
	[InlineData("chameleon1", "")]
	[InlineData("chameleon2", "")]
	[InlineData("chameleon3", "")]
	[InlineData("timer1", "")]
	[InlineData("timer5", "")]
	public void FeatureLevelsLoadAndPlay(string field, string task)
	{
		LevelInfo info = level(null, parts: "{\"type\": \"AimFruits\", \"tag\": \"Green\", \"count\": 20}" + task, size: 7,
			extra: ", \"" + field + "\": {\"probability\": 0.3, \"on_start\": true}");
		SolverLevelResult result = new ConsoleSolver(info).solveOnce();
		// A timer that reaches 0 loses the game (200 moves).
		Assert.True(field.StartsWith("timer") ? result.moves == 200 || result.moves < 100 : result.moves < 100);
	}

	[Fact]
	public void SwipeThatMatchesThreeScoresCascadesAndRefills()
	{
		ShuffleMatch3Core core = play(level(Three), out ConsoleAnimation animation);
		Dictionary<Point, Fruit> before = board(core);
		Assert.True(core.swipe.swipe(new Point(2, 1), new Point(2, 0)));

		Assert.Equal(19, core.game_status.moves);
		Assert.True(animation.score >= 60);
		List<Fruit> now = board(core).Values.ToList();
		Assert.DoesNotContain(before[new Point(0, 0)], now);
		Assert.DoesNotContain(before[new Point(1, 0)], now);
		Assert.DoesNotContain(before[new Point(2, 1)], now);
		List<FallDownMovement> falls = core.algorithm.taskPlanner.tasks.Where(t => t.newState == CoreStates.MoveFruitDown)
			.Select(t => (FallDownMovement)t.argument).ToList();
		Assert.True(falls.Count(f => f.newFruit != null) >= 3);
		Assert.Contains(falls, f => f.moveFruit == before[new Point(0, 1)]);
		assertFullAndStill(core);
		Assert.NotEmpty(core.findMoves.moves);
	}

	[Fact]
	public void SwipeWithNoMatchOrNotNeighboursIsRefused()
	{
		ShuffleMatch3Core core = play(level(Three), out ConsoleAnimation animation);
		Dictionary<Point, Fruit> before = board(core);
		Assert.False(core.swipe.swipe(new Point(0, 4), new Point(1, 4)));
		Assert.Contains(core.algorithm.taskPlanner.tasks, t => t.newState == CoreStates.SwipeBackward);
		Assert.False(core.swipe.swipe(new Point(0, 0), new Point(2, 0)));
		Assert.False(core.swipe.swipe(new Point(5, 0), new Point(6, 0)));
		Assert.Equal(before, board(core));
		Assert.Equal(20, core.game_status.moves);
		Assert.Equal(0, animation.score);
	}

	[Theory]
	[InlineData(Base + "R R O R Y G", 2, 1, "Line")]
	[InlineData(Base + "R R O R R G", 2, 1, "Super")]
	[InlineData("O R G Y V O/Y V O R G Y/R G R V O Y/V O R G Y V/R R O R Y G", 3, 0, "Bomb")]
	public void MatchesOfFourFiveAndCrossMakeSpecialPieces(string rows, int x, int y, string type)
	{
		ShuffleMatch3Core core = play(level(rows), out ConsoleAnimation animation);
		int typeId = FeatureManager.Instance.getFruitTypeMap()[type];
		Point from = new Point(2, 0), to = new Point(x, y);
		Assert.Contains(typeId, core.solver.getMoveStatistics(new GameMove(from, to)).fruitCreated.Keys);

		Assert.True(core.swipe.swipe(from, to));
		Assert.Contains(core.algorithm.taskPlanner.tasks, t => t.newState == DefaultFruitStates.DetonateNormal
			&& t.point.Equals(from) && ((Default_DetonateInfo)t.argument).replacementFruit?.type == typeId);
	}

	[Theory]
	[InlineData("R- B|")]
	[InlineData("R* B*")]
	[InlineData("S R")]
	public void CombosClearWhatTheirCodeSays(string pair)
	{
		string[] rows = Base.TrimEnd('/').Split('/').Append("G Y V O R G").ToArray();
		rows[2] = "R G " + pair + " O Y";
		ShuffleMatch3Core core = play(level(string.Join("/", rows)), out ConsoleAnimation animation);
		Dictionary<Point, Fruit> before = board(core);
		Point to = new Point(3, 2);
		Assert.True(core.swipe.swipe(new Point(2, 2), to));

		IEnumerable<Point> cleared = pair == "R- B|" ? before.Keys.Where(p => p.x == to.x || p.y == to.y)
			: pair == "R* B*" ? before.Keys.Where(p => System.Math.Abs(p.x - to.x) <= 2 && System.Math.Abs(p.y - to.y) <= 2)
			: before.Keys.Where(p => before[p].color == StandartFruitColor.Red || before[p].type == StandartFruitType.Super);
		List<Fruit> now = board(core).Values.ToList();
		Assert.All(cleared, p => Assert.DoesNotContain(before[p], now));
		assertFullAndStill(core);
	}

	[Fact]
	public void CollectedAimsWinAndMovesRunningOutLose()
	{
		int wins = 0, loses = 0;
		ShuffleMatch3Core won = play(level(Three, parts: "{\"type\": \"AimFruits\", \"tag\": \"Red\", \"count\": 3}"), out _);
		won.signalWin.AddListener(() => wins++);
		won.signalLose.AddListener(() => loses++);
		Assert.True(won.swipe.swipe(new Point(2, 1), new Point(2, 0)));
		Assert.Equal((1, 0), (wins, loses));
		Assert.True(won.gameRunner.mainLevelFinished);

		ShuffleMatch3Core lost = play(level(Three, moves: 1), out _);
		lost.signalWin.AddListener(() => wins++);
		lost.signalLose.AddListener(() => loses++);
		Assert.True(lost.swipe.swipe(new Point(2, 1), new Point(2, 0)));
		Assert.Equal((1, 1), (wins, loses));
		GameMove next = lost.findMoves.moves[0];
		Assert.False(lost.swipe.swipe(next.swipe, next.to));
	}

	[Fact]
	public void SolverStatisticsLeaveTheBoardAsItWas()
	{
		ShuffleMatch3Core core = play(level(Three), out ConsoleAnimation animation);
		string table = core.serializeTable();
		Dictionary<Point, Fruit> before = board(core);
		int tasks = core.algorithm.taskPlanner.tasks.Count;

		foreach (GameMove move in new List<GameMove>(core.findMoves.moves))
		{
			SolverMoveStatistics stats = core.solver.getMoveStatistics(move);
			if (move.swipe.Equals(new Point(2, 0)) && move.to.Equals(new Point(2, 1)))
			{
				Assert.True(stats.aimStats.Single().collectedByMove >= 3);
			}
		}

		Assert.Equal(table, core.serializeTable());
		Assert.Equal(before, board(core));
		Assert.Equal(tasks, core.algorithm.taskPlanner.tasks.Count);
		Assert.Equal((20, 0, 30), (core.game_status.moves, core.game_status.score, core.game_status.tasks.aimParts[0].remaining));
		Assert.Equal(0, animation.score);
	}
}
