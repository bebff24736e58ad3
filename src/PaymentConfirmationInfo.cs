/// <summary>
/// Describes a purchase confirmation: which icon to show, what quantity, and the success and fail
/// labels.
/// </summary>
public class PaymentConfirmationInfo {
	public enum Icon {
		Booster_Bomb,
		Booster_Stripes,
		Booster_Shuffle,
		Booster_Swipe,
		Booster_Start_Moves5,
		Booster_Start_BombStripe,
		Booster_Start_Super,
		Coins
	}

	public Icon icon = Icon.Coins;
	public int quantity;
	public string successLabel = "";
	public string failLabel = "";
}
