using UnityEngine.Purchasing;

/// <summary>
/// A real-money product. id is set by PaymentProvider.addProduct; storeProduct once the store knows
/// it.
/// </summary>
public class InAppProduct {
	public string id;
	public InAppPrice price;
	public Product storeProduct;

	public static InAppProduct create(decimal amount, string currency) {
		var product = new InAppProduct();
		product.price = new InAppPrice(amount, currency);
		return product;
	}
}
