/// <summary>
/// A discounted moves offer for the first loss of a level.
/// </summary>
public class Discount {
	public AdditionalMovesDiscount type;
	public InnerProduct product;
}
