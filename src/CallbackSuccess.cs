/// <summary>
/// Callback that reports only whether an operation succeeded.
/// </summary>
public delegate void CallbackSuccess(bool success);
