/*
 * Sells a booster for in-game coins. It shows the booster pop-up and passes the product the player
 * picks to the scene's inner-product route. The result is reported once, through the stored
 * callback. A failed purchase reopens the pop-up, and closing the pop-up reports false.
 */
using UnityEngine;
using UnityEngine.Events;

public class BuyBoosterRoute
{
	public class Params
	{
		public Booster booster;
	}
	
	private GameScene _scene;
	private CallbackSuccess _last_callback;
	
	private Booster _booster;

	public BuyBoosterRoute(GameScene scene)
	{
		_scene = scene;
	}

	public void startBuyBoosterRoute(Booster booster, CallbackSuccess callback)
	{
		// A pending callback means a run is already in progress, so the new caller gets false at
		// once and the running one is left alone.
		if (_last_callback != null)
		{
			callback(false);
			return;
		}
		_last_callback = callback;

		_booster = booster;

		showBoosterPopUp();
	}

	private void showBoosterPopUp()
	{
		BuyBoosterPopUp.createPopUp(_scene, _booster, delegate (BuyBoosterPopUp popup) {
			popup.signalOnClose.AddListener(cancel);
			popup.signalBoosterClick.AddListener(startTransaction);
		});
	}

	private void startTransaction(InnerProduct product)
	{
		BuyInnerProductRoute.Params route_params = new BuyInnerProductRoute.Params();
		// Not immediate, so the inner-product route may show its own success or failure
		// confirmation pop-up before this route continues.
		route_params.immediateTransaction = false;
		_scene.buyInnerProductRoute.startBuyInnerProductRoute(product, route_params, delegate (bool success) {
			if (success)
			{
				this.success();
			}
			else
			{
				showBoosterPopUp();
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
		if (_last_callback != null)
		{
			_last_callback(success);
		}
		_last_callback = null;
	}
}
