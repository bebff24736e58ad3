/// <summary>
/// Texts of a booster. purchaseLabel keeps {added_count}.
/// </summary>
public class BoosterInfo {
	public Booster booster;
	public string title;
	public string description;
	public string usageDescription;
	public string purchaseLabel;

	public PaymentConfirmationInfo createConfirmation(int quantity) {
		return new PaymentConfirmationInfo() {
			icon = (PaymentConfirmationInfo.Icon)booster,
			quantity = quantity,
			successLabel = purchaseLabel,
			failLabel = "+0",
		};
	}
}
