using System.Collections.Generic;
using System.Text;

/// <summary>
/// The engine that plays one game of a level; it is the first extension of the game's
/// algorithm and holds the parts that run the board.
/// </summary>
public class ShuffleMatch3Core : AlgorithmExtension {
	public static int ID;

	public LevelInfo level_info;
	public GameStatus game_status;

	public Core_GameRunner gameRunner = new Core_GameRunner();
	public Core_Swipe swipe = new Core_Swipe();
	public Core_Detonation detonation = new Core_Detonation();
	public Core_CalculateDetonation calculateDetonation = new Core_CalculateDetonation();
	public Core_FallDown fallDown = new Core_FallDown();
	public Core_FruitSpawn fruitSpawn = new Core_FruitSpawn();
	public Core_FindMoves findMoves = new Core_FindMoves();
	public Core_Shuffle shuffle = new Core_Shuffle();
	public Core_Solver solver = new Core_Solver();
	public Core_Input input = new Core_Input();
	public Core_Aims aims = new Core_Aims();
	public Core_Boosters boosters = new Core_Boosters();

	public SignalVoid signalWin = new SignalVoid();
	public SignalVoid signalLose = new SignalVoid();
	public SignalVoid signalLoseNoMoves = new SignalVoid();
	public SignalVoid signalSwipe = new SignalVoid();
	public SignalVoid signalBonusScoreAdded = new SignalVoid();

	public ShuffleMatch3Core(LevelInfo level) : base(ID) {
		level_info = level;
		gameRunner.init(this);
		swipe.init(this);
		detonation.init(this);
		calculateDetonation.init(this);
		fallDown.init(this);
		fruitSpawn.init(this);
		findMoves.init(this);
		shuffle.init(this);
		solver.init(this);
		input.init(this);
		aims.init(this);
		boosters.init(this);
	}

	/// <summary>
	/// A new game on the level: its own board, status and the extensions of every feature.
	/// </summary>
	public static ShuffleMatch3Core createGame(LevelInfo level, List<Booster> boosters) {
		Algorithm algorithm = new Algorithm(level);
		// The features' per-game registrations go to the game's copy of the shared level.
		LevelInfo game_level = level.copyForGame();
		foreach (AlgorithmExtension extension in FeatureManager.Instance.getAlgorithmExtensions(game_level)) {
			algorithm.addExtension(extension);
		}
		ShuffleMatch3Core core = algorithm.getExtension<ShuffleMatch3Core>(ID);
		int moves = level.moves;
		if (boosters != null && boosters.Contains(Booster.Start_Moves5)) {
			moves += 5;
		}
		core.game_status = new GameStatus(moves, level.tasks.clone());
		core.boosters.setStartingBooster(boosters);
		algorithm.initExtensions();
		return core;
	}

	public StandartCombinations_AlgorithmExtension standartCombinations {
		get { return algorithm.getExtension<StandartCombinations_AlgorithmExtension>(StandartCombinations.ExtensionId); }
	}

	/// <summary>
	/// Fills the board with no match and at least one move.
	/// </summary>
	public void startGame() {
		aims.startGame();
		standartCombinations.startingBoosters.placeStartingBoosters();
		fruitSpawn.fillTable();
		findMoves.findMoves();
		if (findMoves.moves.Count == 0) {
			shuffle.shuffle(false, false);
		}
	}

	/// <summary>
	/// The scene is gone: the game takes no more moves.
	/// </summary>
	public void destroy() {
		gameRunner.mainLevelFinished = true;
	}

	/// <summary>
	/// The board row by row from the top: fruit type, colour and line direction of each cell,
	/// "-" for an empty cell and "#" for a hole.
	/// </summary>
	public string serializeTable() {
		Table table = algorithm.table;
		StringBuilder sb = new StringBuilder();
		for (int y = table.height - 1; y >= 0; y--) {
			for (int x = 0; x < table.width; x++) {
				Cell cell = table.getCell2(x, y);
				if (x > 0) {
					sb.Append(' ');
				}
				if (cell == null) {
					sb.Append('#');
				} else if (cell.fruit == null) {
					sb.Append('-');
				} else {
					sb.Append(cell.fruit.type).Append(':').Append(cell.fruit.color).Append(':').Append(cell.fruit.lineDirection);
				}
			}
			sb.Append('\n');
		}
		return sb.ToString();
	}
}
