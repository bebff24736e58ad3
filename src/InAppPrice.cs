using System.Globalization;

/// <summary>
/// A store price. ToString gives the label, e.g. "$0.99" or "0.99 EUR".
/// </summary>
public class InAppPrice {
	public decimal amount;
	public string currency;

	public InAppPrice(decimal amount, string currency) {
		this.amount = amount;
		this.currency = currency;
	}

	public override string ToString() {
		string value = amount.ToString("0.00", CultureInfo.InvariantCulture);
		if (currency == "USD") {
			return "$" + value;
		}
		return value + " " + currency;
	}
}
