/*
 * Runs the daily bonus flow. From level 8 on, when the manager reports a new day, it shows the
 * bonus pop-up. Claiming fetches the day's reward from the server and then starts a share route.
 * Closing without claiming requests the reward in the background and ends straight away. One
 * instance holds the scene, callback and gift for a single run.
 */
using UnityEngine;

public class DailyBonusRoute
{
	private GameScene _scene;
	private CallbackVoid _callback;

	private DailyBonusGift _gift;

	public DailyBonusRoute()
	{
	}
	
	/// <summary>
	/// The callback check makes onEnd run once: later calls find _callback null and do nothing.
	/// </summary>
	void onEnd()
	{
		if (_callback != null)
		{
			_callback();
			_callback = null;
			_scene = null;
			_gift = null;
		}
	}

	private static bool isTimeToShowPopUp()
	{
		// For example, playerNextLevel 7 returns false whatever the bonus status says.
		if (LevelManager.Instance.playerNextLevel < 8)
		{
			return false;
		}

		DailyBonusStatus status = DailyBonusManager.Instance.getDailyBonusStatus();
		if (status != null && status.nowNextDay)
		{
			return true;
		}
		return false;
	}

	void claimPrizeInBackground()
	{
		DailyBonusManager.Instance.getDayRewardInDailyBonus(delegate (bool success, DailyBonusGift gift) {});
		// onEnd does not wait for the server reply, whose result is discarded.
		onEnd();
	}
	
	void start()
	{
		int today_day = 0;
		DailyBonusStatus status = DailyBonusManager.Instance.getDailyBonusStatus();
		if (status != null) 
		{
			today_day = status.todayDay;
		}

		DailyBonusPopUp.createPopUp(_scene, today_day, delegate (DailyBonusPopUp popup) {
			popup.signalOnClose.AddListener(claimPrizeInBackground);
			popup.signalGetRewardClick.AddListener(openClaimPrizePopUp);
		});
	}

	void share(CallbackSuccess callback)
	{
		// For example, quantity 3 gives "x3 " followed by the booster title.
		string prize = "x" + _gift.quantity + " " + ProductId.getBoosterInfo(_gift.boosterId).title;
		ShareManager.Instance.shareWinPrize(prize, callback);
	}

	void openClaimPrizePopUp()
	{
		_scene.loading.show();
		DailyBonusManager.Instance.getDayRewardInDailyBonus(delegate (bool success, DailyBonusGift gift) {
			_scene.loading.hide();

			if (!success)
			{
				Debug.LogError("Can't get daily bonus");
				// Retrying from the no-internet pop-up calls start, which reopens the bonus pop-up
				// for another attempt.
				NoInternetPopUp.createWithCancel(_scene, start, null);
				return;
			}

			if (gift == null)
			{
				Debug.LogWarning("No gift from server");
				onEnd();
				return;
			}

			_gift = gift;
			// The share route uses share to build the message from the stored gift and calls onEnd
			// afterwards, so _gift must be set first.
			ShareRoute.startShare(_scene, share, onEnd);
		});
	}

	private static void show(GameScene scene, CallbackVoid callback)
	{
		DailyBonusRoute route = new DailyBonusRoute();
		route._scene = scene;
		route._callback = callback;
		route.start();
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback)
	{
		if (isTimeToShowPopUp())
		{
			show(scene, callback);
		}
		else
		{
			callback();
		}
	}
}
