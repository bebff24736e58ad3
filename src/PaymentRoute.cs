/*
 * Runs a real-money purchase. It blocks the scene, asks the payment manager to buy the product,
 * then polls the server at fixed intervals until the transaction is reported finished. A finished
 * transaction is handed to the pending-payments route. Other statuses end through a result pop-up
 * or a processing pop-up. Every ending passes through callCallback, which unblocks the scene and
 * resets the stored state and retry counter. The stored callback allows only one run at a time.
 */
using UnityEngine;

public class PaymentRoute
{
	public class Params
	{
		public InAppProduct product;
		public PaymentCategory category;
	}

	private GameScene _scene;
	private CallbackSuccess _last_callback;

	private PaymentsManager.PaymentResult _payment_result;

	/// <summary>
	/// Seconds to wait between transaction status checks.
	/// </summary>
	const float WAIT_INTERVAL = 1.5f;
	/// <summary>
	/// Polling stops once checkRepeated exceeds this value. With 4, that means six checks in all
	/// (the first plus five retries) and five waits of 1.5 s, about 7.5 s, before the processing
	/// pop-up.
	/// </summary>
	const int WAIT_FAILED_CHECKS = 4;
	int checkRepeated = 0;

	private Params _params;

	public PaymentRoute(GameScene scene)
	{
		_scene = scene;
	}
	
	public void startPaymentRoute(Params route_params, CallbackSuccess callback)
	{
		if (_last_callback != null)
		{
			callback(false);
			return;
		}
		_last_callback = callback;
		
		_params = route_params;

		// remove the scene unlock in unblockScene
		_scene.blockScene();
		makePurchase();
	}
	
	private void makePurchase()
	{
		_scene.loading.show();
		PaymentsManager.Instance.buyProduct(_params.product, _params.category, delegate (PaymentsManager.PaymentResult result) {
			_scene.loading.hide();
			
			if (result.canceled)
			{
                // A cancel caused by a network error shows the no-internet pop-up. Any other
                // cancel is logged and shown as a failed purchase.
                if (result.canceledNetworkError)
                {
                    showNetworkError();
                }
                else
                {
                    Statistics2.logRealMoneyPaymentCancel(_params.product.id, _params.product.price, _params.category.ToString());
                    showResultWindow(false);
                    return;
                }
			}
			else
			{
				_payment_result = result;
				checkTransactionFinished();
			}
		});
	}

	void notifyTransactionProcessing()
	{
		// The processing pop-up's cancel ends the run with false.
		TransactionProcessingPopUp.create(_scene, cancel, null);
	}

	void checkTransactionFinished()
	{
		_scene.loading.show();
		ApiPayments.Instance.isTransactionFinished(_payment_result, delegate (bool check_success, ApiPayments.TransactionStatus status) {
			_scene.loading.hide();

			// Both a failed check and a NotFinished status fall to the retry branch.
			if (check_success && status != ApiPayments.TransactionStatus.NotFinished)
			{
				if (status == ApiPayments.TransactionStatus.Failed)
				{
					showResultWindow(false);
				}
				else if (status == ApiPayments.TransactionStatus.Processing)
				{
					notifyTransactionProcessing();
				}
				else if (status == ApiPayments.TransactionStatus.AlreadyPurchased)
				{
					showResultWindow(true);
				}
				else
				{
					// Any other finished status goes to the pending-payments route, which accepts
					// the queued payments and shows their results. Its outcome becomes this
					// route's outcome.
					_scene.processPendingPaymentsRoute.startProcessPendingPaymentsRoute(delegate (bool success) {
						if (success)
						{
							this.success();
						}
						else
						{
							cancel();
						}
					});
				}
			}
			else
			{
				// if error or not finished after X checks
				if (checkRepeated > WAIT_FAILED_CHECKS)
				{
					notifyTransactionProcessing();
				}
				else
				{
					checkRepeated++;

					_scene.loading.show();
					EachSecond.waitSeconds(WAIT_INTERVAL, delegate() {
						_scene.loading.hide();

						checkTransactionFinished();
					});
				}
			}
		});
	}
	
	private void showResultWindow(bool success)
	{
		PaymentConfirmationInfo info = PaymentsManager.Instance.getConfirmationInfo(_params.product);
		// Without confirmation info the route logs an error and ends directly with the given
		// outcome.
		if (info == null)
		{
			Debug.LogError("No confirmation for purchase=" + _params.product.id);
			if (success)
			{
				this.success();
			}
			else
			{
				cancel();
			}
			return;
		}
		
		PurchasePopUp.Params popup_params = new PurchasePopUp.Params();
		popup_params.info = info;
		if (success)
		{
			popup_params.status = PurchasePopUp.Status.Success;
		}
		else
		{
			popup_params.status = PurchasePopUp.Status.Fail;
		}
		PurchasePopUp.createPopUp(_scene, popup_params, delegate (PurchasePopUp popup) {
			if (success)
			{
				popup.signalOnClose.AddListener(this.success);
				popup.signalContinueClick.AddListener(this.success);
			}
			else
			{
				popup.signalOnClose.AddListener(cancel);
				popup.signalContinueClick.AddListener(cancel);
			}
		});
	}

	private void showNetworkError()
	{
		NoInternetPopUp.createWithCancel(_scene, cancel, null);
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
		
		// This undoes blockScene from startPaymentRoute. It runs after the callback, whatever the
		// outcome.
		_scene.unblockScene();
		
		_last_callback = null;
		_payment_result = null;
		_params = null;
		checkRepeated = 0;
	}
}
