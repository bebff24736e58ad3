/// <summary>
/// The discounted moves offered at the first loss of a level: on the last life (with an hour of
/// unlimited lives), else when the player cannot pay the normal price; null otherwise.
/// </summary>
public static class DiscountManager {
	public static Discount getAdditionalMovesDiscountForLevel() {
		if (!LifeManager.Instance.isUnlimitedLives() && LifeManager.Instance.lifeQuantity == 0) {
			return new Discount { type = AdditionalMovesDiscount.LastLifeDiscount, product = ProductId.AdditionalMovesNoLivesDiscount };
		}
		if (!CoinsManager.Instance.isEnoughCoinsForProduct(ProductId.AdditionalMoves)) {
			return new Discount { type = AdditionalMovesDiscount.NoCoinsDiscount, product = ProductId.AdditionalMovesDiscount };
		}
		return null;
	}
}
