/// <summary>
/// Called with whether anything detonated, and returns a boolean.
/// </summary>
public delegate bool DetonationFinishedCallback(bool has_something_detonated);
