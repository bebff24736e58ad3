// Stands in for the Facebook SDK for Unity (Facebook.Unity): each device signs in its own generated user, every user signed in in this process is a friend of every other, game requests are kept in memory; app events are logged.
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
		/// <summary>This device's token (its player prefs keep it, as the SDK keeps it on the device); null when signed out.</summary>
		public static AccessToken CurrentAccessToken {
			get {
				AccessToken token;
				return FB.tokens.TryGetValue(PlayerPrefs.GetString(FB.TokenKey), out token) ? token : null;
			}
		}
		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
		public IEnumerable<string> Permissions { get { return granted; } }
		internal readonly List<string> granted = new List<string>();
	}

	internal class Result : ILoginResult, IAppRequestResult, IGraphResult {
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public static class FB {
		internal const string TokenKey = "FacebookStandIn.token";
		const string UserKey = "FacebookStandIn.user";

		class Request {
			public string id, from, to, data;
		}

		// The social network of this process: users (id -> name), signed-in tokens, requests not yet deleted.
		static readonly Dictionary<string, string> users = new Dictionary<string, string>();
		internal static readonly Dictionary<string, AccessToken> tokens = new Dictionary<string, AccessToken>();
		static readonly List<Request> requests = new List<Request>();
		static int next_request;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null) {
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			logIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			logIn(permissions, callback);
		}

		/// <summary>
		/// Signs in this device's user (made at its first sign-in) and grants the permissions asked.
		/// </summary>
		static void logIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			string user = PlayerPrefs.GetString(UserKey);
			if (!users.ContainsKey(user)) {
				int n = users.Count + 1;
				user = (100000 + n).ToString();
				users[user] = "User" + n + " Stand-in";
				PlayerPrefs.SetString(UserKey, user);
			}
			var token = AccessToken.CurrentAccessToken;
			if (token == null) {
				token = new AccessToken { TokenString = Guid.NewGuid().ToString("N"), UserId = user };
				tokens[token.TokenString] = token;
				PlayerPrefs.SetString(TokenKey, token.TokenString);
			}
			foreach (var permission in permissions) {
				if (!token.granted.Contains(permission)) token.granted.Add(permission);
			}
			Debug.Log("Facebook: signed in " + users[user]);
			callback(new Result { AccessToken = token });
		}

		public static void LogOut() {
			tokens.Remove(PlayerPrefs.GetString(TokenKey));
			PlayerPrefs.SetString(TokenKey, "");
		}

		/// <summary>
		/// Stores one request per recipient, from the signed-in user; every recipient must be another user.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback) {
			var token = AccessToken.CurrentAccessToken;
			var recipients = to == null ? new List<string>() : new List<string>(to);
			if (token == null || recipients.Count == 0) {
				callback(error(token == null ? "Not logged in" : "No recipient"));
				return;
			}
			foreach (var id in recipients) {
				if (id == token.UserId || !users.ContainsKey(id)) {
					callback(error("Not a friend: " + id));
					return;
				}
			}
			foreach (var id in recipients) {
				requests.Add(new Request { id = (++next_request).ToString(), from = token.UserId, to = id, data = data });
			}
			callback(new Result());
		}

		/// <summary>
		/// "/me" (name, friends), "/me/apprequests" (id, data, from), and DELETE "/{request id}" of a request to the signed-in user.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback) {
			var token = AccessToken.CurrentAccessToken;
			string path = query.Split('?')[0];
			if (token == null) {
				callback(error("Not logged in"));
			} else if (method == HttpMethod.GET && path == "/me") {
				var friends = new List<object>();
				foreach (var user in users) {
					if (user.Key != token.UserId) friends.Add(new Dictionary<string, object> { { "id", user.Key }, { "name", user.Value } });
				}
				callback(answer(new Dictionary<string, object> { { "name", users[token.UserId] },
					{ "friends", new Dictionary<string, object> { { "data", friends } } } }));
			} else if (method == HttpMethod.GET && path == "/me/apprequests") {
				var data = new List<object>();
				foreach (var request in requests) {
					if (request.to == token.UserId) {
						var from = new Dictionary<string, object> { { "id", request.from }, { "first_name", users[request.from].Split(' ')[0] } };
						data.Add(new Dictionary<string, object> { { "id", request.id }, { "data", request.data }, { "from", from } });
					}
				}
				callback(answer(new Dictionary<string, object> { { "data", data } }));
			} else if (method == HttpMethod.DELETE && requests.RemoveAll(r => "/" + r.id == path && r.to == token.UserId) > 0) {
				callback(new Result());
			} else {
				callback(error("Unsupported " + method + " " + query));
			}
		}

		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) {
			Debug.Log("Facebook event " + logEvent + " " + Json.Serialize(parameters));
		}

		static Result answer(Dictionary<string, object> result) {
			return new Result { ResultDictionary = result };
		}

		static Result error(string message) {
			return new Result { Error = message };
		}
	}
}
