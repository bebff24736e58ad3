/*
 * Static helpers that show the cross-promotion pop-up when the API returns a "popup" promo, or a
 * promo button for the "bottom" slot. Each entry point that takes a continuation either hands it
 * to the pop-up or calls it immediately, so the caller's flow always goes on.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossPromoRoute
{
	/// <summary>
	/// Static, so miniRoute shows the promo at most once while the class stays loaded, across
	/// scenes and routes.
	/// </summary>
	static bool promo_shown = false;

	static void showPromoPopUp(GameScene scene, CallbackVoid callback)
	{	
		List<PromoGame> all_promos = Api.Instance.promoGames.getAllPromos();
		
		CrossPromoPopUp.createPopUp(scene, all_promos, callback);
	}
	
	static bool isTimeToShowPopUpOnLifeClose()
	{
		PromoGame popup_promo = Api.Instance.promoGames.getPromo("popup");
		if (popup_promo != null)
		{
			// Even with a popup promo available, the life-close case shows it only when the player
			// has zero lives.
			return LifeManager.Instance.lifeQuantity == 0;
		}
		
		return false;
	}

	public static void showPromo(GameScene scene, CallbackVoid callback)
	{
		PromoGame popup_promo = Api.Instance.promoGames.getPromo("popup");
		if (popup_promo != null)
		{
			showPromoPopUp(scene, callback);
		}
		else
		{
			callback();
		}
	}

	public static void showPromoOnLifeClose(GameScene scene, CallbackVoid callback)
	{
		if (isTimeToShowPopUpOnLifeClose())
		{
			showPromo(scene, callback);
		}
		else
		{
			callback();
		}
	}

	public static void showPromoButton(GameScene scene, CrossPromoButton button)
	{
		PromoGame button_promo = Api.Instance.promoGames.getPromo("bottom");
		if (button_promo != null)
		{
			button.gameObject.SetActive(true);
			button.button.signalOnClick.AddListener(delegate {
				// Opening from the button passes an empty continuation, so closing that pop-up
				// resumes nothing.
				showPromoPopUp(scene, delegate {});
			});
		}
		else
		{
			button.gameObject.SetActive(false);
		}
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback)
	{
		if (!promo_shown
		    && LevelManager.Instance.isNoMoreLevel()
		    && args.freshStart)
		{
			promo_shown = true;
			showPromo(scene, callback);
		}
		else
		{
			callback();
		}
	}
}
