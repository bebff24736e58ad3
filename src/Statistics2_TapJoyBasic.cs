using System.Collections.Generic;
using TapjoyUnity;

/// <summary>
/// Sends each event with its first number as the value.
/// </summary>
public class Statistics2_TapJoyBasic : Statistics2.Provider {
	public override void init() {
		Tapjoy.Connect();
	}

	public override void setPlayerContext(Statistics2.UserData user) {
		Tapjoy.SetUserID(user.playerId);
	}

	public override void logEvent(string name, Dictionary<string, object> parameters) {
		long value = 0;
		foreach (var v in parameters.Values) {
			if (v is int) {
				value = (int)v;
				break;
			}
		}
		Tapjoy.TrackEvent("game", name, value);
	}
}
