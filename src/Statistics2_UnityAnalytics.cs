/*
 * Passes the player id and each event's name and parameters unchanged to Unity Analytics. init is
 * not overridden, so starting this provider does nothing.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public class Statistics2_UnityAnalytics : Statistics2.Provider {
	public override void setPlayerContext(Statistics2.UserData user) {
		Analytics.SetUserId(user.playerId);
	}

	public override void logEvent(string name, Dictionary<string, object> parameters) {
		Analytics.CustomEvent(name, parameters);
	}
}
