/*
 * Offers the "ulives" gift to a player who has been away. It applies only when the device is
 * online, lives are not already unlimited, and more than SINCE_LAST_LAUNCH seconds have passed
 * since the previous launch. A pop-up offers GIVE_HOURS hours, and accepting sends the gift
 * request before the route ends.
 */
using UnityEngine;

public class FreeULivesRoute 
{
	/// <summary>
	/// 259200 seconds is 72 hours.
	/// </summary>
	private static int SINCE_LAST_LAUNCH = 259200;
	private static int GIVE_HOURS = 3;

	private GameScene _scene;
	private CallbackVoid _callback;

	private FreeULivesRoute() 
	{
	}
	
	void onEnd()
	{
		if (_callback != null)
		{
			_callback();
			_callback = null;
			_scene = null;
		}
	}
		
	void start()
	{
		FreeUlivesPopUp.create(_scene, GIVE_HOURS, getLives, null);
	}
		
	void getLives()
	{
		_scene.loading.show();
		ApiPayments.Instance.acceptGift("ulives", delegate (bool success) {
			_scene.loading.hide();
			if (!success)
			{
				Debug.LogWarning("FreeULives Route: f getLives, can not give gift");
			}
			
			// onEnd runs even when the gift request fails, so the caller continues either way.
			onEnd();
		});
	}
	
	public static bool isTimeForULives()
	{
		if (LifeManager.Instance.isUnlimitedLives()) 
		{
			return false;
		}
		
		Player player = Api.Instance.currentPlayer;
		// The stored launch time is shifted by the server time difference before the subtraction.
		// For example, now 1000000 and shifted previous launch 700000 give 300000, which is above
		// 259200, so the result is true.
		int previousLaunch = player.previousLaunch + Api.Instance.serverTimeDiff;
		int curUnixTime = TimeUtils.Now;
		int timeDiff = curUnixTime - previousLaunch;
		
		if (timeDiff > SINCE_LAST_LAUNCH)
		{
			return true;
		}
		
		return false;
	}

	public static void startULivesRoute(GameScene scene, CallbackVoid callback) 
	{
		FreeULivesRoute route = new FreeULivesRoute();
		route._scene = scene;
		route._callback = callback;
		route.start();
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback)
	{
		if (!ApiOnline.isOnline) 
		{
			callback();
			return;			
		}
		
		if (!isTimeForULives())
		{
			callback();
		}
		else
		{
			startULivesRoute(scene, callback);
		}
	}
}
