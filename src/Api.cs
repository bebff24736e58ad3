using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Client of the game's backend: a JSON POST to GameConfig.ApiUrl + "/" + method. Holds the current
/// player; every reply refreshes the player state it carries and the server time.
/// </summary>
public class Api {
	private const string PLAYER_KEY = "api.player";

	public Player currentPlayer;
	/// <summary>
	/// Seconds to add to a server time to get local time.
	/// </summary>
	public int serverTimeDiff;
	public PromoGames promoGames = new PromoGames(new List<PromoGame>());
	/// <summary>
	/// Sent with each call once the server has signed the player in.
	/// </summary>
	public string session;

	/// <summary>
	/// Saves the player on this device, for starts without the server.
	/// </summary>
	public void saveCurrentPlayer() {
		KeyValue.writeString(PLAYER_KEY, currentPlayer.toJSON().ToString());
	}

	/// <summary>
	/// The player saved by saveCurrentPlayer, or null.
	/// </summary>
	public Player loadSavedPlayer() {
		string saved = KeyValue.readString(PLAYER_KEY, null);
		if (saved == null) {
			return null;
		}
		var player = new Player();
		player.fromJSON(new JSONObject(saved));
		return player;
	}

	/// <summary>
	/// Posts data to the method. callback gets the reply, or null when the server could not be
	/// reached; a refused request answers "ok": false. The reply's "player" part goes into
	/// the player the call was made for before callback runs.
	/// </summary>
	public void call(string method, JSONObject data, Action<JSONObject> callback) {
		EachSecond.startCoroutine(post(method, data, callback));
	}

	private IEnumerator post(string method, JSONObject data, Action<JSONObject> callback) {
		Player player = currentPlayer;
		if (session != null) {
			data.set("session", session);
		}
		var headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/json";
		var www = new WWW(GameConfig.ApiUrl + "/" + method, Encoding.UTF8.GetBytes(data.ToString()), headers);
		yield return www;
		JSONObject reply = null;
		if (string.IsNullOrEmpty(www.error)) {
			reply = new JSONObject(www.text);
		} else {
			Debug.LogWarning("Api " + method + ": " + www.error);
		}
		ApiOnline.isOnline = reply != null;
		if (reply != null) {
			if (reply.hasKey("time")) {
				serverTimeDiff = TimeUtils.Now - reply.getInt("time");
			}
			var state = reply.getObject("player");
			if (state != null && player != null) {
				player.fromJSON(state);
			}
		}
		if (callback != null) {
			callback(reply);
		}
	}

	private static Api _instance;

	public static Api Instance {
		get {
			if (_instance == null) {
				_instance = new Api();
			}
			return _instance;
		}
	}
}
