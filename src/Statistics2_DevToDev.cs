/*
 * Sends events to devtodev, which is started with the app id and key passed to the constructor.
 * The player id is used as the user id.
 */
using System.Collections.Generic;
using DevToDev.Analytics;

public class Statistics2_DevToDev : Statistics2.Provider {
	private string app_id;
	private string secret_key;

	public Statistics2_DevToDev(string appId, string secretKey) {
		app_id = appId;
		secret_key = secretKey;
	}

	public override void init() {
		DTDAnalytics.Initialize(app_id, secret_key);
	}

	public override void setPlayerContext(Statistics2.UserData user) {
		DTDAnalytics.SetUserId(user.playerId);
	}

	public override void logEvent(string name, Dictionary<string, object> parameters) {
		var p = new DTDCustomEventParameters();
		foreach (var pair in parameters) {
			// Int values stay numeric. Any other value is turned into text, and a null value
			// becomes an empty string.
			if (pair.Value is int) {
				p.Add(pair.Key, (int)pair.Value);
			} else {
				p.Add(pair.Key, "" + pair.Value);
			}
		}
		DTDAnalytics.CustomEvent(name, p);
	}
}
