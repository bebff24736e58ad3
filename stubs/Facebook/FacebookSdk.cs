// Stands in for the Facebook SDK for Unity (Facebook.Unity): sign-in is refused, so nothing needing a signed-in user succeeds; app events are logged.
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, DELETE }

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult {
		AccessToken AccessToken { get; }
	}

	public interface IAppRequestResult : IResult { }

	public interface IGraphResult : IResult { }

	public class AccessToken {
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	internal class Result : ILoginResult, IAppRequestResult, IGraphResult {
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public static class FB {
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null) {
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			refuse(callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			refuse(callback);
		}

		public static void LogOut() {
			AccessToken.CurrentAccessToken = null;
		}

		public static void AppRequest(string message, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback) {
			callback(notLoggedIn());
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback) {
			callback(notLoggedIn());
		}

		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) {
			Debug.Log("Facebook event " + logEvent + " " + Json.Serialize(parameters));
		}

		private static void refuse(FacebookDelegate<ILoginResult> callback) {
			Debug.Log("Facebook: sign-in refused");
			callback(new Result { Error = "Login refused" });
		}

		private static Result notLoggedIn() {
			return new Result { Error = "Not logged in" };
		}
	}
}
