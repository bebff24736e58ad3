/*
 * Sends and reads Facebook game requests whose data is a mode name and an object id joined by a
 * colon. sendRequest builds that data from the enum name, and getPendingRequestsWithPayload splits
 * it back, so both must keep the same format. deleteRequests removes handled requests with one
 * call each. A single instance is created on first use.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook game requests carrying an object, such as a life, asked for or sent. The request data
/// is "Ask:life" or "Send:life".
/// </summary>
public class SocialRequests {
	public enum RequestMode {
		Ask,
		Send
	}

	public class Request {
		public string id;
	}

	public class Friend {
		public string id;
		public string firstName;
		public string photo;
	}

	public class ObjectRequest {
		public Request request;
		public Friend friend;
		public RequestMode mode;
		public string objectId;
	}

	/// <summary>
	/// Not signed in, the list is empty.
	/// </summary>
	public void getPendingRequestsWithPayload(Action<List<ObjectRequest>> callback) {
		var list = new List<ObjectRequest>();
		if (!FB.IsLoggedIn) {
			callback(list);
			return;
		}
		FB.API("/me/apprequests?fields=id,data,from{id,first_name}", HttpMethod.GET, (IGraphResult result) => {
			// A failed query yields an empty list rather than an error.
			var items = result.Error == null ? new JSONObject(result.ResultDictionary).getArray("data") : new JSONArray();
			for (int i = 0; i < items.Count; i++) {
				var item = items.getObject(i);
				// Prefixing "" turns missing data into an empty string. Data that does not split
				// into exactly two parts, as with an extra colon, is skipped along with requests
				// that have no sender.
				var payload = ("" + item.getString("data")).Split(':');
				var from = item.getObject("from");
				if (payload.Length != 2 || from == null) {
					continue;
				}
				var friend_id = from.getString("id");
				// Any first part other than the Ask name counts as Send.
				list.Add(new ObjectRequest {
					request = new Request { id = item.getString("id") },
					friend = new Friend { id = friend_id, firstName = from.getString("first_name"), photo = "https://graph.facebook.com/" + friend_id + "/picture" },
					mode = payload[0] == RequestMode.Ask.ToString() ? RequestMode.Ask : RequestMode.Send,
					objectId = payload[1]
				});
			}
			callback(list);
		});
	}

	public void askForObject(string message, List<string> userIds, string objectId, CallbackSuccess callback) {
		sendRequest(message, userIds, RequestMode.Ask, objectId, callback);
	}

	public void sendObject(string message, List<string> userIds, string objectId, CallbackSuccess callback) {
		sendRequest(message, userIds, RequestMode.Send, objectId, callback);
	}

	private void sendRequest(string message, List<string> userIds, RequestMode mode, string objectId, CallbackSuccess callback) {
		FB.AppRequest(message, userIds, mode + ":" + objectId, GameConfig.ShareCaption, (IAppRequestResult result) => {
			callback(result.Error == null && !result.Cancelled);
		});
	}

	/// <summary>
	/// An empty list answers true at once. Otherwise the callback runs once, after the last reply,
	/// and reports true only if no delete returned an error. For example, with three requests and
	/// one error, left goes 3, 2, 1, 0 and the callback gets false.
	/// </summary>
	public void deleteRequests(List<Request> requests, CallbackSuccess callback) {
		int left = requests.Count;
		bool success = true;
		if (left == 0) {
			callback(true);
			return;
		}
		foreach (var request in requests) {
			// Every reply closure shares the same left and success variables.
			FB.API("/" + request.id, HttpMethod.DELETE, (IGraphResult result) => {
				success = success && result.Error == null;
				left--;
				if (left == 0) {
					callback(success);
				}
			});
		}
	}

	private static SocialRequests instance = null;

	public static SocialRequests Instance {
		get {
			if (instance == null) {
				instance = new SocialRequests();
			}
			return instance;
		}
	}
}
