/// <summary>
/// Creates a random fruit for the given table point.
/// </summary>
public delegate Fruit RandomFruitCreator(Point p);
