/// <summary>
/// Task delegate that reports progress percentages and completion through callbacks.
/// </summary>
public delegate void TaskDelegate(CallbackPercents percents, CallbackVoid callback);
