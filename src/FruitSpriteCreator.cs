/// <summary>
/// Builds a table sprite for a fruit at a point in a draw zone.
/// </summary>
public delegate TableSprite FruitSpriteCreator(Fruit fruit, Point p, DrawZone zone);
