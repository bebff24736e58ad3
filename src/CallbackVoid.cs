/// <summary>
/// Callback with no arguments and no result, used here for completion notices.
/// </summary>
public delegate void CallbackVoid();
