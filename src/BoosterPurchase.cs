/// <summary>
/// One row of the booster shop: quantity, discount in percent and the coin product.
/// </summary>
public class BoosterPurchase {
	public BoosterInfo boosterInfo;
	public int boosterQuantity;
	public int discount;
	public bool isPopular;
	public InnerProduct product;
}
