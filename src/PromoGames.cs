using System.Collections.Generic;

/// <summary>
/// The promo placements of the auth reply; empty until then.
/// </summary>
public class PromoGames {
	private List<PromoGame> _promos;

	public PromoGames(List<PromoGame> promos) {
		_promos = promos;
	}

	public List<PromoGame> getAllPromos() {
		return _promos;
	}

	/// <summary>
	/// null when nothing is placed there.
	/// </summary>
	public PromoGame getPromo(string placement) {
		return _promos.Find(p => p.placement == placement);
	}
}
