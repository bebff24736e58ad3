/// <summary>
/// Callback signatures for booster placement and for single and multiple booster use results.
/// </summary>
public delegate bool BoosterCallback(Point point, Booster booster_id);

public delegate void CallbackApiBoosterUse(bool success, BoosterUseResult result);

public delegate void CallbackApiMultipleBoosterUse(bool success, bool network_error);
