/*
 * Holds a coin-priced purchase: server id, price, category and optional confirmation details.
 * SignaInnerProduct is a UnityEvent that passes one.
 */
using System;
using UnityEngine.Events;

public class InnerProduct {
	public string serverId = "";
	public int coinsPrice = 0;
	public PaymentCategory category;
	public ApiPaymentsCustomPayment customEndpoint = null;
	public PaymentConfirmationInfo confirmationInfo = null;
}

[Serializable]
public class SignaInnerProduct : UnityEvent<InnerProduct> {}
