/// <summary>
/// Progress callback that takes an integer percentage.
/// </summary>
public delegate void CallbackPercents(int percents);
