/// <summary>
/// The booster given for one day of the daily bonus.
/// </summary>
public class DailyBonusGift {
	public Booster boosterId;
	public int quantity;
}
