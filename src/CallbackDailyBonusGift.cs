/// <summary>
/// Callbacks delivering a success flag with a daily bonus gift or reward.
/// </summary>
public delegate void CallbackDailyBonusGift(bool success, DailyBonusGift gift);
public delegate void CallbackDailyBonusReward(bool success, DailyBonusReward reward);
