/// <summary>
/// Rewarded video ads (ironSource). showVideo reports whether the reward was earned.
/// </summary>
public class RewardedAds {
	private CallbackSuccess _callback;
	/// <summary>
	/// Set by the reward event and read when the ad closes.
	/// </summary>
	private bool _rewarded;

	public void init(string appKey) {
		IronSourceEvents.onRewardedVideoAdRewardedEvent += (placement) => {
			_rewarded = true;
		};
		IronSourceEvents.onRewardedVideoAdClosedEvent += () => {
			finish(_rewarded);
		};
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += (error) => {
			finish(false);
		};
		IronSource.Agent.init(appKey);
	}

	public bool canShow() {
		return IronSource.Agent.isRewardedVideoAvailable();
	}

	public void showVideo(CallbackSuccess rewarded) {
		// Only one video runs at a time; a second request is answered false at once.
		if (_callback != null || !canShow()) {
			rewarded(false);
			return;
		}
		_callback = rewarded;
		_rewarded = false;
		IronSource.Agent.showRewardedVideo();
	}

	private void finish(bool success) {
		// The callback is cleared before it is called, so a later close or failure event finds
		// nothing to call, and the callback may start a new show.
		var callback = _callback;
		_callback = null;
		if (callback != null) {
			callback(success);
		}
	}

	private static RewardedAds instance = null;

	public static RewardedAds Instance {
		get {
			if (instance == null) {
				instance = new RewardedAds();
			}
			return instance;
		}
	}
}
