/// <summary>
/// Callback that takes an integer delay value.
/// </summary>
public delegate void TimedCallback(int delay);
