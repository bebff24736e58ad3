/// <summary>
/// Signature for a custom payment handler that takes a product and reports success through a
/// callback.
/// </summary>
public delegate void ApiPaymentsCustomPayment(InnerProduct product, CallbackSuccess callback);
