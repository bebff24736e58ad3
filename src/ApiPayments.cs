using System;

/// <summary>
/// Real-money payments (server payment id, transaction check, crediting) and coin payments.
/// </summary>
public class ApiPayments {
	public class PaymentId {
		/// <summary>
		/// Given to the store as the purchase payload.
		/// </summary>
		public string longId;
	}

	public enum TransactionStatus {
		NotFinished,
		Failed,
		Processing,
		AlreadyPurchased,
		/// <summary>
		/// Paid; the payment is now in player.pendingPayments.
		/// </summary>
		Finished
	}

	/// <summary>
	/// Purchases the store finishes outside a buy flow are reported to the server, which puts them
	/// into player.pendingPayments, and then confirmed to the store.
	/// </summary>
	public void init() {
		PaymentsManager.Instance.setPendingCallback(result => {
			var request = result.toJSON();
			request.set("product", result.product.id);
			request.set("price", (float)result.product.price.amount);
			Api.Instance.call("transaction", request, reply => {
				if (reply != null && reply.getString("status") == TransactionStatus.Finished.ToString()) {
					PaymentsManager.Instance.confirmProduct(result);
				}
			});
		});
	}

	public void getPaymentId(InAppProduct product, Action<bool, PaymentId> callback) {
		var request = new JSONObject();
		request.set("product", product.id);
		request.set("price", (float)product.price.amount);
		Api.Instance.call("paymentId", request, reply => {
			if (reply == null || !reply.getBool("ok")) {
				callback(false, null);
				return;
			}
			callback(true, new PaymentId { longId = reply.getString("pid") });
		});
	}

	public void isTransactionFinished(PaymentsManager.PaymentResult result, Action<bool, TransactionStatus> callback) {
		Api.Instance.call("transaction", result.toJSON(), reply => {
			if (reply == null || !reply.getBool("ok")) {
				callback(false, TransactionStatus.NotFinished);
				return;
			}
			var status = (TransactionStatus)Enum.Parse(typeof(TransactionStatus), reply.getString("status"));
			if (status == TransactionStatus.Finished || status == TransactionStatus.AlreadyPurchased) {
				PaymentsManager.Instance.confirmProduct(result);
			}
			callback(true, status);
		});
	}

	/// <summary>
	/// The server credits the payment: coins, unlimited lives, boosters and player.paymentHistory.
	/// </summary>
	public void acceptPaymentId(PendingPayment payment, CallbackSuccess callback) {
		Api.Instance.call("acceptPayment", payment.toJSON(), reply => callback(reply != null && reply.getBool("ok")));
	}

	/// <summary>
	/// Pays coinsPrice for serverId. error is a network failure; success false is a refusal, such as
	/// too few coins. Boosters bought are added by the server.
	/// </summary>
	public void performInnerPayment(InnerProduct product, Action<bool, bool> callback) {
		if (product.customEndpoint != null) {
			product.customEndpoint(product, success => callback(false, success));
			return;
		}
		var request = new JSONObject();
		request.set("product", product.serverId);
		request.set("price", product.coinsPrice);
		Api.Instance.call("innerPayment", request, reply => {
			if (reply == null) {
				callback(true, false);
			} else {
				callback(false, reply.getBool("ok"));
			}
		});
	}

	/// <summary>
	/// gift_id "ulives": the server gives unlimited lives.
	/// </summary>
	public void acceptGift(string gift_id, CallbackSuccess callback) {
		var request = new JSONObject();
		request.set("gift", gift_id);
		Api.Instance.call("gift", request, reply => callback(reply != null && reply.getBool("ok")));
	}

	private static ApiPayments _instance;

	public static ApiPayments Instance {
		get {
			if (_instance == null) {
				_instance = new ApiPayments();
			}
			return _instance;
		}
	}
}
