/// <summary>
/// Draws a feature's own fruit; subclasses add what the fruit shows and the states it plays.
/// </summary>
public class CustomFruit_BasicAnimation : BasicAnimationExtension {
	protected CustomFruit_Config config;
	public CustomFruit_Prefab prefab;
	public int fruitType;

	public CustomFruit_BasicAnimation(CustomFruit_Config config) {
		this.config = config;
		fruitType = config.fruitType;
	}

	public override void init() {
		prefab = parent.getExtensionPrefab<CustomFruit_Prefab>(config.featureName);
	}

	/// <summary>
	/// A plain fruit sprite at p, not yet on the board's list of sprites.
	/// </summary>
	public TableSprite createFruit(Fruit fruit, Point p, DrawZone zone) {
		return parent.createFruitSprite(fruit, p, zone);
	}
}
