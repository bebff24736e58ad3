/// <summary>
/// Task that runs and then signals completion through the given callback.
/// </summary>
public delegate void TaskSimpleDelegate(CallbackVoid callback);
