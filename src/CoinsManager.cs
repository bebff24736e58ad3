/// <summary>
/// Coins of the current player. The balance is the player's: server replies keep it current.
/// </summary>
public class CoinsManager {
	private static CoinsManager instance = null;

	public void init() {
	}

	public bool isEnoughCoinsForProduct(InnerProduct product) {
		return Api.Instance.currentPlayer.coins >= product.coinsPrice;
	}

	public static CoinsManager Instance {
		get {
			if (instance == null) {
				instance = new CoinsManager();
			}
			return instance;
		}
	}
}
