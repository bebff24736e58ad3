/// <summary>
/// Holds state shared by one mini-route run: the fresh-start flag and a promo gate that
/// `tryShowPromo` opens only on its first call.
/// </summary>
public class MiniRouteParams {
	private bool _promo_shown = false;
	public bool freshStart = false;

	public bool tryShowPromo() {
		if (this._promo_shown) { return false; }

		this._promo_shown = true;
		return true;
	}
}
