using System.Collections.Generic;

/// <summary>
/// One game: its own copy of the level's board, the task planner, the extensions and the hooks
/// they register.
/// </summary>
public class Algorithm {
	public Table table;
	public TaskPlanner taskPlanner = new TaskPlanner();

	public List<DetonationStartCallback> detonationStartCallbacks = new List<DetonationStartCallback>();
	public List<DetonationFinishedCallback> detonationFinishedCallbacks = new List<DetonationFinishedCallback>();
	public List<AnimationExtension> animationExtensions = new List<AnimationExtension>();
	/// <summary>
	/// Tried in order on a hit cell's fruit; the first non-null result wins.
	/// </summary>
	public List<FruitDetonationCalculator> fruitDetonationCalculators = new List<FruitDetonationCalculator>();
	public List<LayerDetonationCalculator> layerDetonationCalculators = new List<LayerDetonationCalculator>();
	public List<PlaceSpecialFruitsInFigure> specialFruitPlacers = new List<PlaceSpecialFruitsInFigure>();
	public List<SwipeComboProcessor> swipeComboProcessors = new List<SwipeComboProcessor>();
	private List<BoosterCallback> boosterCallbacks = new List<BoosterCallback>();

	private List<AlgorithmExtension> extensions = new List<AlgorithmExtension>();
	private int lastId = 0;

	public Algorithm(LevelInfo level) {
		table = new Table(level.table);
		// The template's fruits have ID 0; each game gives them its own.
		table.forEach(delegate (Cell cell, Point p) {
			if (cell.fruit != null) {
				Fruit fruit = new Fruit(NextID, cell.fruit.color, cell.fruit.type, cell.fruit.lineDirection);
				fruit.delayedDetonation = cell.fruit.delayedDetonation;
				cell.fruit = fruit;
			}
		});
	}

	/// <summary>
	/// A new unique fruit id on each read.
	/// </summary>
	public int NextID {
		get { return ++lastId; }
	}

	public List<BoosterCallback> getBoosterCallback {
		get { return boosterCallbacks; }
	}

	public void addExtension(AlgorithmExtension extension) {
		extension.algorithm = this;
		extensions.Add(extension);
	}

	/// <summary>
	/// Runs every extension's init once all are added, then gathers their hooks.
	/// </summary>
	public void initExtensions() {
		foreach (AlgorithmExtension extension in extensions) {
			extension.init();
		}
		foreach (AlgorithmExtension extension in extensions) {
			addAll(detonationStartCallbacks, extension.getDetonationStartCallbacks());
			addAll(detonationFinishedCallbacks, extension.getDetonationFinishedCallbacks());
			addAll(animationExtensions, extension.getAnimationExtensions());
		}
	}

	static void addAll<T>(List<T> into, List<T> list) {
		if (list != null) {
			into.AddRange(list);
		}
	}

	/// <summary>
	/// The first extension of type T with that id; ids may repeat across types.
	/// </summary>
	public T getExtension<T>(int extensionId) where T : AlgorithmExtension {
		foreach (AlgorithmExtension extension in extensions) {
			if (extension.extensionId == extensionId && extension is T) {
				return (T)extension;
			}
		}
		return null;
	}

	public void addBoosterCallback(BoosterCallback callback) {
		boosterCallbacks.Add(callback);
	}

	public void setUserInput(UserInput input) {
		ShuffleMatch3Core core = getExtension<ShuffleMatch3Core>(ShuffleMatch3Core.ID);
		ShuffleMatch3Input match3Input = (ShuffleMatch3Input)input;
		match3Input.setGameManager(core);
		match3Input.init(core.gameRunner.animation);
	}
}
