/// <summary>
/// A feature's own fruit in a game: what a hit on it does, as its config says.
/// </summary>
public class CustomFruit_AlgorithmExtension : AlgorithmExtension {
	public const int DetonateScore = 20;

	protected ShuffleMatch3Core core;
	protected CustomFruit_Config config;
	protected StandartCombinations_AlgorithmExtension standartCombinations;

	public CustomFruit_AlgorithmExtension(CustomFruit_Config config) : base(config.extensionId) {
		this.config = config;
	}

	public override void init() {
		core = algorithm.getExtension<ShuffleMatch3Core>(ShuffleMatch3Core.ID);
		standartCombinations = core.standartCombinations;
		if (config.allowAutoReplacement) {
			standartCombinations.comboUtils.autoReplacementTypes.Add(config.fruitType);
		}
		algorithm.fruitDetonationCalculators.Add(detonateFruit);
	}

	FruitDetonationResult detonateFruit(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor) {
		Fruit fruit = cell.fruit;
		if (fruit.type != config.fruitType || !config.allowDetonation || (is_neighboor && !config.detonateAsNeigboor)) {
			return null;
		}
		if (fruit.delayedDetonation > 1) {
			fruit.delayedDetonation--;
			return null;
		}
		onFruitDetonated(delay, info, point, cell, is_neighboor);
		FruitDetonationResult result = standartCombinations.comboUtils.createFruitNormalResult(fruit, delay);
		result.keepBottomLayers = !config.removeBottomLayers;
		return result;
	}

	/// <summary>
	/// Takes the fruit off (a special piece planned there takes the cell when the config allows
	/// it), scores it and counts its aim. True when the fruit was taken off this way.
	/// </summary>
	protected virtual bool onFruitDetonated(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor) {
		Fruit fruit = cell.fruit;
		standartCombinations.removePointFruitExtended(delay, info, point, config.allowAutoReplacement);
		info.addFigureScore(DetonateScore * standartCombinations.comboUtils.getIterationCoeficient());
		if (config.aim != null) {
			core.aims.onAimIsCollected(delay, info, point, config.aim.id, config.taskTag_color ? fruit.color : 0);
		}
		return true;
	}
}
