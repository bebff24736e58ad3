/// <summary>
/// Computes a fruit's detonation result from a delay, figure info, point, cell and neighbor flag.
/// </summary>
public delegate FruitDetonationResult FruitDetonationCalculator(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor);
