/*
 * Lets the player spend a life or get more. startUseLifeRoute tries to spend a life and falls back
 * to the lives pop-up, while startShowLifePopUpRoute opens the pop-up directly. From the pop-up
 * the player can ask friends, refill with coins through the inner-product route, or watch a
 * rewarded video. Each of these leads back to makeDefaultAction or to the pop-up. Closing ends the
 * run with false, possibly after a cross-promo. The stored callback allows only one run at a time.
 */
using UnityEngine;
using UnityEngine.Events;

public class LivesRoute
{
	public class Params
	{
		public bool useLife;
		public bool showPopUp;
	}

	private GameScene _scene;
	private CallbackSuccess _last_callback;
	
	private Params _params;

	public LivesRoute(GameScene scene)
	{
		_scene = scene;
	}
	
	private void startRoute(Params route_params, CallbackSuccess callback)
	{
		if (_last_callback != null)
		{
			callback(false);
			return;
		}
		_last_callback = callback;
		
		_params = route_params;
		
		makeDefaultAction();
	}
	
	public void startShowLifePopUpRoute(CallbackSuccess callback)
	{
		Params args = new Params();
		args.showPopUp = true;
		startRoute(args, callback);
	}
	
	public void startUseLifeRoute(CallbackSuccess callback)
	{
		Params args = new Params();
		args.useLife = true;
		startRoute(args, callback);
	}
	
	private void makeDefaultAction()
	{
		// In show-pop-up mode this only reopens the pop-up, so a life regained from a video is
		// kept, not spent.
		if (_params.useLife)
		{
			tryToUseLife();
		}
		else
		{
			showLivesPopUp();
		}
	}
	
	private void tryToUseLife()
	{
		if (LifeManager.Instance.useLife())
		{
			success();
		}
		else
		{
			showLivesPopUp();
		}
	}
	
	private void showLivesPopUp()
	{
		LivesPopUp.createPopUp(_scene, delegate (LivesPopUp popup) {
			popup.signalAskLivesClick.AddListener(onAskLivesClick);
			popup.signalRefillLivesClick.AddListener(onRefillClick);
			popup.signalOnClose.AddListener(showPromoOnLifeClose);
			popup.signalShowRewardedClick.AddListener(showRewardedVideo);
		});
	}
	
	void onAskLivesClick()
	{
		InviteFriends.showAskLives(_scene, showLivesPopUp);
	}

	private void showPromoOnLifeClose()
	{
		// Closing reports false even if lives became available. The cross-promo is only considered
		// when the player still cannot start a level.
		if (LifeManager.Instance.canStartLevel())
		{
			cancel();
		}
		else
		{
			CrossPromoRoute.showPromoOnLifeClose(_scene, cancel);
		}
	}

	void onRefillClick()
	{
		InnerProduct product = LifeManager.Instance.refillLivesProduct;

		BuyInnerProductRoute.Params innerProductParams = new BuyInnerProductRoute.Params();
		// Immediate, so the inner-product route skips its confirmation pop-up and reports straight
		// back here.
		innerProductParams.immediateTransaction = true;
		_scene.buyInnerProductRoute.startBuyInnerProductRoute(product, innerProductParams, delegate (bool success) {
			if (!success)
			{
				showLivesPopUp();
			}
			else
			{
				LifeManager.Instance.makeLivesFull();
				// In use-life mode the refill is followed by spending a life through tryToUseLife.
				// Otherwise the run ends with false.
				if (_params.useLife)
				{
					makeDefaultAction();
				}
				else
				{
					cancel();
				}
			}
		});
	}

	void showRewardedVideo()
	{
		RewardedAds.Instance.showVideo(delegate (bool success) {
			if (success)
			{
				// One life is returned first. In use-life mode makeDefaultAction then spends it
				// right away and reports success.
				LifeManager.Instance.returnLife();
				makeDefaultAction();
			}
			else
			{
				showLivesPopUp();
			}
		});
	}

	private void cancel()
	{
		callCallback(false);
	}
	
	private void success()
	{
		callCallback(true);
	}
	
	private void callCallback(bool success)
	{
		// The callback runs while _last_callback is still set, so startRoute called from inside it
		// would be refused with false.
		if (_last_callback != null)
		{
			_last_callback(success);
		}
		_last_callback = null;
		_params = null;
	}
	
	public static bool canUseLife()
	{
		return LifeManager.Instance.canStartLevel();
	}
	
	public static void returnLife()
	{
		LifeManager.Instance.returnLife();
	}
}
