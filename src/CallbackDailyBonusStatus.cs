/// <summary>
/// Callback that receives a daily bonus status value.
/// </summary>
public delegate void CallbackDailyBonusStatus(DailyBonusStatus status);
