/// <summary>
/// Computes a layer's detonation result from a delay, figure info, point, cell and neighbor flag.
/// </summary>
public delegate LayerDetonationResult LayerDetonationCalculator(int delay, FigureDetonation info, Point point, Cell cell, bool is_neighboor);
