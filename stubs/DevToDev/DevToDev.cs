// Stands in for the DevToDev analytics SDK (DevToDev.Analytics): events are logged.
using System.Collections.Generic;
using UnityEngine;

namespace DevToDev.Analytics {
	public class DTDCustomEventParameters {
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		public void Add(string key, long value) { values[key] = value; }
		public void Add(string key, string value) { values[key] = value; }
	}

	public static class DTDAnalytics {
		private static string app;

		public static void Initialize(string appKey, string secretKey) {
			app = appKey;
			Debug.Log("DevToDev: initialized " + appKey);
		}

		public static void SetUserId(string userId) {
			Debug.Log("DevToDev: user " + userId);
		}

		/// <summary>
		/// Events are only logged here, not sent to DevToDev as the SDK sends them.
		/// </summary>
		public static void CustomEvent(string eventName, DTDCustomEventParameters parameters) {
			if (app == null) return;
			Debug.Log("DevToDev event " + eventName + " " + Facebook.MiniJSON.Json.Serialize(parameters.values));
		}
	}
}
