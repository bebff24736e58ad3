/// <summary>
/// Called with a detonation iteration number, and returns a boolean.
/// </summary>
public delegate bool DetonationStepCallback(int iteration);
