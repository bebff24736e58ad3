// Stands in for the Tapjoy SDK (TapjoyUnity): events are logged.
using UnityEngine;

namespace TapjoyUnity {
	public static class Tapjoy {
		public static bool IsConnected { get; private set; }

		public static void Connect() {
			IsConnected = true;
		}

		public static void SetUserID(string userId) {
			Debug.Log("Tapjoy: user " + userId);
		}

		public static void TrackEvent(string category, string name, long value) {
			if (!IsConnected) return;
			Debug.Log("Tapjoy event " + category + "/" + name + " " + value);
		}
	}
}
