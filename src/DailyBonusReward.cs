/// <summary>
/// Named only by CallbackDailyBonusReward.
/// </summary>
public class DailyBonusReward {
}
