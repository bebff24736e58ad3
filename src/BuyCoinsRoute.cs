/*
 * Buys coins with real money. It shows the coins pop-up and sends the chosen coins product, with
 * the stored payment category, to the scene's payment route. The outcome is reported through one
 * stored callback. A failed payment reopens the coins pop-up, and closing it reports false.
 */
using UnityEngine;
using UnityEngine.Events;

public class BuyCoinsRoute
{
	public class Params
	{
		public bool immediateTransaction;
	}

	private GameScene _scene;
	private CallbackSuccess _last_callback;

	private PaymentCategory _category;

	public BuyCoinsRoute(GameScene scene)
	{
		_scene = scene;
	}
	
	public void startBuyCoinsRoute(PaymentCategory category, CallbackSuccess callback)
	{
		// Only one run at a time: a second start while a callback is pending is refused with
		// false.
		if (_last_callback != null)
		{
			callback(false);
			return;
		}
		_last_callback = callback;
		
		_category = category;
		
		showChooseCoinsWindow();
	}
	
	private void showChooseCoinsWindow()
	{
		CoinsPopUp.createPopUp(_scene, delegate (CoinsPopUp popup) {
			popup.signalOnClose.AddListener(cancel);
			popup.signalCoinsClick.AddListener(makePurchase);
		});
	}
	
	private void makePurchase(CoinsPurchase coins_info)
	{
		PaymentRoute.Params route_params = new PaymentRoute.Params();
		route_params.category = _category;
		route_params.product = coins_info.product;
		_scene.paymentRoute.startPaymentRoute(route_params, delegate (bool success) {
			if (success)
			{
				this.success();
			}
			else
			{
				showChooseCoinsWindow();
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
		// The field is cleared before the callback runs, so a callback that starts another coins
		// purchase straight away passes the guard in startBuyCoinsRoute.
		CallbackSuccess callback = _last_callback;
		_last_callback = null;
		if (callback != null)
		{
			callback(success);
		}
	}
}
