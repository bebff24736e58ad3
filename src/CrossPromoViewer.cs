using UnityEngine;

/// <summary>
/// One promoted game in CrossPromoPopUp; its button opens the game's store page.
/// </summary>
public class CrossPromoViewer : MonoBehaviour
{
	public GGButton button;

	PromoGame game;

	public void init(PromoGame game)
	{
		this.game = game;
		button.signalOnClick.AddListener(onClick);
	}

	void onClick()
	{
		ApplicationPackage package = new ApplicationPackage();
		package.androidPackage = game.package;
		IsPackageInstalled.openStore(package, IsPackageInstalled.OpenMode.StoreListing);
	}
}
