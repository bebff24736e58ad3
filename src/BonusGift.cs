/// <summary>
/// Coins given by a star box.
/// </summary>
public class BonusGift {
	public int quantity;
}
