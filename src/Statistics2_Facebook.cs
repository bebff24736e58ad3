/*
 * Sends events to Facebook app events. The SDK is initialised only if it is not already, and no
 * value to sum is passed.
 */
using System.Collections.Generic;
using Facebook.Unity;

public class Statistics2_Facebook : Statistics2.Provider {
	public override void init() {
		if (!FB.IsInitialized) {
			FB.Init();
		}
	}

	public override void logEvent(string name, Dictionary<string, object> parameters) {
		FB.LogAppEvent(name, null, parameters);
	}
}
