/*
 * Registers the standard match-three vocabulary before any level runs. It fetches ids for the
 * piece types, colours and line directions, builds the core's state zone with its tags and states,
 * and gives the core extension its id. The three maps then hand those ids to whatever reads level
 * data by name. init has to run first, because the maps and getAlgorithmExtensions read the static
 * fields it fills.
 */
using System.Collections.Generic;

/// <summary>
/// The first feature: it gives the engine its fruit types, colours, line directions and states,
/// and puts the engine into every game.
/// </summary>
public class CoreShuffleMatch3 : Feature {
	public static int StateZone;
	public static StateId stateId;

	public override void init() {
		// Normal gets no id here, so getFruitTypeMap returns whatever value that field already
		// holds.
		StandartFruitType.Line = FruitType.getId();
		StandartFruitType.Super = FruitType.getId();
		StandartFruitType.Bomb = FruitType.getId();
		// A super piece has no colour, so it is not a colour type.
		Fruit.registerColorFruitType(StandartFruitType.Normal);
		Fruit.registerColorFruitType(StandartFruitType.Line);
		Fruit.registerColorFruitType(StandartFruitType.Bomb);

		// Colours 1 to 6 are the allowed ones; 0 is no colour.
		StandartFruitColor.Green = FruitColor.getId();
		StandartFruitColor.Yellow = FruitColor.getId();
		StandartFruitColor.Violet = FruitColor.getId();
		StandartFruitColor.Orange = FruitColor.getId();
		StandartFruitColor.Red = FruitColor.getId();
		StandartFruitColor.Blue = FruitColor.getId();
		StandartFruitColor.Pink = FruitColor.getId();

		// Vertical is not assigned here, so getFruitLineDirectionMap reports the value its field
		// already holds.
		StandartFruitLineDirection.Horizontal = FruitLineDirection.getId();
		StandartFruitLineDirection.Both = FruitLineDirection.getId();

		// Every tag and state below comes from this one StateId, so all of them live in StateZone.
		// Each state is created under the tag that groups it: SwipeForward and SwipeBackward share
		// Swipe, and the three aim states share Aims.
		stateId = StateId.create();
		StateZone = stateId.zone;
		StateTags.Fusion = stateId.createTag();
		CoreStateTags.Swipe = stateId.createTag();
		CoreStateTags.FallingSystem = stateId.createTag();
		CoreStateTags.Score = stateId.createTag();
		CoreStateTags.Aims = stateId.createTag();
		CoreStateTags.Shuffle = stateId.createTag();
		CoreStates.SwipeForward = stateId.createState(CoreStateTags.Swipe);
		CoreStates.SwipeBackward = stateId.createState(CoreStateTags.Swipe);
		CoreStates.MoveFruitDown = stateId.createState(CoreStateTags.FallingSystem);
		CoreStates.ShowScore = stateId.createState(CoreStateTags.Score);
		CoreStates.AimShow = stateId.createState(CoreStateTags.Aims);
		CoreStates.AimHide = stateId.createState(CoreStateTags.Aims);
		CoreStates.AimCollect = stateId.createState(CoreStateTags.Aims);
		CoreStates.ShufflePoint = stateId.createState(CoreStateTags.Shuffle);
		CoreStates.ShuffleInfo = stateId.createState(CoreStateTags.Shuffle);

		// The extension id is taken once here, before getAlgorithmExtensions creates any core.
		ShuffleMatch3Core.ID = AlgorithmExtension.assignExtensionID();
	}

	public override Dictionary<string, int> getFruitTypeMap() {
		Dictionary<string, int> map = new Dictionary<string, int>();
		map["Normal"] = StandartFruitType.Normal;
		map["Line"] = StandartFruitType.Line;
		map["Bomb"] = StandartFruitType.Bomb;
		map["Super"] = StandartFruitType.Super;
		return map;
	}

	public override Dictionary<string, int> getFruitLineDirectionMap() {
		Dictionary<string, int> map = new Dictionary<string, int>();
		map["Vertical"] = StandartFruitLineDirection.Vertical;
		map["Horizontal"] = StandartFruitLineDirection.Horizontal;
		map["Both"] = StandartFruitLineDirection.Both;
		return map;
	}

	public override Dictionary<string, int> getColorsMap() {
		Dictionary<string, int> map = new Dictionary<string, int>();
		map["Green"] = StandartFruitColor.Green;
		map["Yellow"] = StandartFruitColor.Yellow;
		map["Violet"] = StandartFruitColor.Violet;
		map["Orange"] = StandartFruitColor.Orange;
		map["Red"] = StandartFruitColor.Red;
		map["Blue"] = StandartFruitColor.Blue;
		map["Pink"] = StandartFruitColor.Pink;
		return map;
	}

	/// <summary>
	/// Each call builds a separate ShuffleMatch3Core from the level it is given, so no two games
	/// share one core object.
	/// </summary>
	public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level) {
		return new List<AlgorithmExtension>() { new ShuffleMatch3Core(level) };
	}
}
