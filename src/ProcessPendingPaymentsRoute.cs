/*
 * Grants the player's pending payments one at a time. The list is moved from the player into a
 * queue. Each entry is accepted on the server, and each accepted one gets a success pop-up before
 * the next entry starts. Entries whose acceptance fails are skipped. The run reports success once
 * the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProcessPendingPaymentsRoute
{
	private GameScene _scene;
	private CallbackSuccess _last_callback;
	
	private Queue<PendingPayment> _pending_payments;

	public ProcessPendingPaymentsRoute(GameScene scene)
	{
		_scene = scene;
	}
	
	public void startProcessPendingPaymentsRoute(CallbackSuccess callback)
	{
		if (_last_callback != null)
		{
			callback(false);
			return;
		}
		_last_callback = callback;

		Player player = Api.Instance.currentPlayer;
		// Copying into a queue and giving the player an empty list means each pending payment is
		// taken once per run. Entries whose acceptance fails are not put back.
		_pending_payments = new Queue<PendingPayment>(player.pendingPayments);
		player.pendingPayments = new List<PendingPayment>();
		
		processNextPendingPayment();
	}
	
	private void processNextPendingPayment()
	{
		// Ends with true once drained, even when the queue started empty or every acceptance
		// failed.
		if (_pending_payments.Count == 0)
		{
			success();
			return;
		}
		
		PendingPayment payment_info = _pending_payments.Dequeue();
		acceptPayment(payment_info);
	}
	
	private void acceptPayment(PendingPayment payment_info)
	{
		_scene.loading.show();
		ApiPayments.Instance.acceptPaymentId(payment_info, delegate (bool success) {
			_scene.loading.hide();
			if (success)
			{
				showResultWindow(payment_info);
			}
			else
			{
				processNextPendingPayment();
			}
		});
	}
	
	private void showResultWindow(PendingPayment payment_info)
	{
		PaymentConfirmationInfo info = PaymentsManager.Instance.getConfirmationInfo(payment_info.productId);
		if (info == null)
		{
			// Without confirmation info the payment stays accepted and the route moves on with no
			// pop-up.
			Debug.LogError("No confirmation for purchase=" + payment_info.productId);
			processNextPendingPayment();
			return;
		}
		
		PurchasePopUp.Params popup_params = new PurchasePopUp.Params();
		popup_params.info = info;
		popup_params.status = PurchasePopUp.Status.Success;
		PurchasePopUp.createPopUp(_scene, popup_params, delegate (PurchasePopUp popup) {
			// Both closing and continuing move to the next queued payment.
			popup.signalOnClose.AddListener(processNextPendingPayment);
			popup.signalContinueClick.AddListener(processNextPendingPayment);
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
	
	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback)
	{
		// The result is ignored. If a run is already pending, this call gets false at once and
		// still continues.
		scene.processPendingPaymentsRoute.startProcessPendingPaymentsRoute(delegate(bool success) {
			callback();
		});
	}
}
