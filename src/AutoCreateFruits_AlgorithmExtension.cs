using UnityEngine;

/// <summary>
/// Spawns a feature's fruit in the refill, and in the first fill when the level says so, with
/// the level's probability.
/// </summary>
public class AutoCreateFruits_AlgorithmExtension : AlgorithmExtension {
	AutoCreateFruitsFeature.Config config;
	AutoCreateFruits_LevelInfo info;

	public AutoCreateFruits_AlgorithmExtension(AutoCreateFruitsFeature.Config config) : base(config.extensionId) {
		this.config = config;
	}

	public override void init() {
		ShuffleMatch3Core core = algorithm.getExtension<ShuffleMatch3Core>(ShuffleMatch3Core.ID);
		info = core.level_info.getExtensionInfo<AutoCreateFruits_LevelInfo>(config.levelInfoId);
		core.fruitSpawn.addRefillFruitCreator(createFruit);
		if (info.on_start) {
			core.fruitSpawn.addStartFruitCreator(createFruit);
		}
	}

	Fruit createFruit(Point p) {
		if (Random.value >= info.probability) {
			return null;
		}
		Fruit template = config.fruitTemplate;
		if (template == null) {
			template = URandom.getArrayRandomElement<Fruit>(config.fruitTemplateMultiple);
		}
		return new Fruit(algorithm.NextID, template.color, template.type, template.lineDirection);
	}
}
