/// <summary>
/// A paid purchase the server has not credited yet. paymentId is the server's long id.
/// </summary>
public class PendingPayment : JSONSupport {
	public string paymentId;
	public string productId;

	public override void fromJSON(JSONObject obj) {
		paymentId = obj.getString("pid");
		productId = obj.getString("product");
	}

	public override JSONObject toJSON() {
		var obj = new JSONObject();
		obj.set("pid", paymentId);
		obj.set("product", productId);
		return obj;
	}
}
