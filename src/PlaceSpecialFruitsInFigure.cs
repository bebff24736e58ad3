/// <summary>
/// Places special fruits using the given figure detonation information.
/// </summary>
public delegate void PlaceSpecialFruitsInFigure(FigureDetonation info);
