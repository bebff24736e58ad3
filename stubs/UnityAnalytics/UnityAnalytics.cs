// Stands in for Unity Analytics (UnityEngine.Analytics): events are logged.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok }

	public static class Analytics {
		public static AnalyticsResult SetUserId(string userId) {
			Debug.Log("Unity Analytics: user " + userId);
			return AnalyticsResult.Ok;
		}

		/// <summary>
		/// Always Ok here, unlike Unity Analytics, which can report failures.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("Unity Analytics event " + customEventName + " " + Facebook.MiniJSON.Json.Serialize(eventData));
			return AnalyticsResult.Ok;
		}
	}
}
