/// <summary>
/// Called when detonation starts, and told whether the user initiated it.
/// </summary>
public delegate void DetonationStartCallback(bool user_initated);
