/*
 * Spends in-game coins on a product. If the balance covers the price, the payment is sent to the
 * server. Otherwise the coins route runs first and, if it succeeds, the whole check starts again.
 * Every run ends in success() or cancel(), either directly or from a confirmation pop-up.
 * callCallback clears the product and params so each run starts fresh.
 */
using UnityEngine;
using UnityEngine.Events;

public class BuyInnerProductRoute
{
	public class Params
	{
		public bool immediateTransaction;
	}

	private GameScene _scene;
	private CallbackSuccess _last_callback;

	private InnerProduct _product;
	private Params _params;

	public BuyInnerProductRoute(GameScene scene)
	{
		_scene = scene;
	}
	
	public void startBuyInnerProductRoute(InnerProduct product, Params args, CallbackSuccess callback)
	{
		if (_last_callback != null)
		{
			callback(false);
			return;
		}
		_last_callback = callback;
		
		_product = product;
		_params = args;

		startTransaction();
	}
	
	private void showNoInternet()
	{
		NoInternetPopUp.createWithCancel(_scene, cancel, null);
	}

	private void startTransaction()
	{
		// When the price is above the balance, buyCoinsRoute runs, and on success startTransaction
		// checks again. If the bought coins still fall short, the coins route opens once more.
		if (CoinsManager.Instance.isEnoughCoinsForProduct(_product))
		{
			_scene.loading.show();
			ApiPayments.Instance.performInnerPayment(_product, delegate (bool error, bool success) {
				_scene.loading.hide();

				// A request error shows the no-internet pop-up, whose cancel ends the run with
				// false. A refusal from the server goes through onTransactionFailed instead.
				if (error)
				{
					showNoInternet();
					return;
				}

				if (success)
				{
					onTransactionSuccess();
				}
				else
				{
					onTransactionFailed();
				}
			});
		}
		else
		{
			_scene.buyCoinsRoute.startBuyCoinsRoute(_product.category, delegate (bool success) {
				if (success)
				{
					startTransaction();
				}
				else
				{
					onTransactionFailed();
				}
			});
		}
	}
	
	private void onTransactionSuccess()
	{
		Statistics2.logInnerMoneyPayment(_product.serverId, 1, _product.coinsPrice, "coins", _product.category.ToString());

		// Confirmation is skipped when the caller asked for an immediate transaction or the
		// product has no confirmation info. In that case the route ends right away.
		if (_params.immediateTransaction || _product.confirmationInfo == null)
		{
			success();
		}
		else
		{
			showSuccessTransactionPopUp();
		}
	}
	
	private void onTransactionFailed()
	{
		if (_params.immediateTransaction || _product.confirmationInfo == null)
		{
			cancel();
		}
		else
		{
			showFailedTransactionPopUp();
		}
	}
	
	private void showConfirmPopUp(PurchasePopUp.Status status, UnityAction callback)
	{
		PurchasePopUp.Params popup_params = new PurchasePopUp.Params();
		popup_params.info = _product.confirmationInfo;
		popup_params.status = status;
		PurchasePopUp.createPopUp(_scene, popup_params, delegate (PurchasePopUp popup) {
			popup.signalOnClose.AddListener(callback);
			popup.signalContinueClick.AddListener(callback);
		});
	}
	
	private void showSuccessTransactionPopUp()
	{
		showConfirmPopUp(PurchasePopUp.Status.Success, success);
	}
	
	private void showFailedTransactionPopUp()
	{
		showConfirmPopUp(PurchasePopUp.Status.Fail, cancel);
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
		CallbackSuccess callback = _last_callback;
		_last_callback = null;
		// Product and params are cleared before the callback runs, so a callback that starts
		// another inner purchase does not see the old values.
		_product = null;
		_params = null;
		if (callback != null)
		{
			callback(success);
		}
	}
}
