// Stands in for the ironSource ads SDK: no rewarded video is ever ready.
using System;
using UnityEngine;

public class IronSourcePlacement { }

public class IronSourceError {
	public IronSourceError(int code, string description) {
		this.code = code;
		this.description = description;
	}
	public int code;
	public string description;
}

public static class IronSourceEvents {
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	internal static void showFailed(IronSourceError error) {
		if (onRewardedVideoAdShowFailedEvent != null) onRewardedVideoAdShowFailedEvent(error);
	}
}

public class IronSource {
	public static IronSource Agent { get; } = new IronSource();

	public void init(string appKey) {
		Debug.Log("ironSource: initialized " + appKey);
	}

	/// <summary>
	/// Always false here, while the SDK gives true once a rewarded video has loaded.
	/// </summary>
	public bool isRewardedVideoAvailable() {
		return false;
	}

	public void showRewardedVideo() {
		IronSourceEvents.showFailed(new IronSourceError(509, "No ads to show"));
	}
}
