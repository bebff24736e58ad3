/*
 * Holds the signed-in player's state as the server sends it and writes it back as JSON. fromJSON
 * merges a reply key by key, replacing each list, dictionary and bonus status it carries as a
 * whole rather than merging entries. toJSON always writes every field after the base's own keys.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The signed-in player. Server replies refresh the fields they carry; times are server Unix times
/// except createdLocal.
/// </summary>
public class Player : PlayerShort {
	public int launch;
	public int previousLaunch;
	public int createdLocal;
	public List<int> box = new List<int>();
	public List<float> paymentHistory = new List<float>();
	public List<PendingPayment> pendingPayments = new List<PendingPayment>();
	public List<string> referral = new List<string>();

	public int coins;
	/// <summary>
	/// Lives at livesTime; LifeManager adds what has been restored since.
	/// </summary>
	public int lives;
	public int livesTime;
	public int unlimitedLivesUntil;
	public Dictionary<Booster, int> boosters = new Dictionary<Booster, int>();
	public DailyBonusStatus dailyBonus = new DailyBonusStatus();

	public Player() {
		isMe = true;
	}

	/// <summary>
	/// Reads only the keys present, so a reply carrying part of the state leaves the rest.
	/// </summary>
	public override void fromJSON(JSONObject obj) {
		// PlayerShort's fields are read only when the reply carries playerId; otherwise they are
		// kept as they are.
		if (obj.hasKey("playerId")) base.fromJSON(obj);
		if (obj.hasKey("launch")) launch = obj.getInt("launch");
		if (obj.hasKey("previousLaunch")) previousLaunch = obj.getInt("previousLaunch");
		if (obj.hasKey("createdLocal")) createdLocal = obj.getInt("createdLocal");
		// A new list replaces the old one, so an array with fewer entries drops the rest.
		if (obj.hasKey("box")) box = JSONArray.readInt(obj.getArray("box"));
		if (obj.hasKey("paymentHistory")) {
			var arr = obj.getArray("paymentHistory");
			paymentHistory = new List<float>();
			for (int i = 0; i < arr.Count; i++) paymentHistory.Add(arr.getFloat(i));
		}
		if (obj.hasKey("pendingPayments")) pendingPayments = JSONArray.read<PendingPayment>(obj.getArray("pendingPayments"));
		if (obj.hasKey("referral")) referral = JSONArray.readString(obj.getArray("referral"));
		if (obj.hasKey("coins")) coins = obj.getInt("coins");
		if (obj.hasKey("lives")) lives = obj.getInt("lives");
		if (obj.hasKey("livesTime")) livesTime = obj.getInt("livesTime");
		if (obj.hasKey("unlimitedLivesUntil")) unlimitedLivesUntil = obj.getInt("unlimitedLivesUntil");
		if (obj.hasKey("boosters")) {
			var boosters_json = obj.getObject("boosters");
			boosters = new Dictionary<Booster, int>();
			foreach (var key in boosters_json.Keys) {
				// Keys must be exact Booster names; Enum.Parse throws on any other key, which
				// stops the rest of the read.
				boosters[(Booster)Enum.Parse(typeof(Booster), key)] = boosters_json.getInt(key);
			}
		}
		if (obj.hasKey("dailyBonus")) {
			var bonus_json = obj.getObject("dailyBonus");
			// Both fields are read from the sub-object whenever the dailyBonus key is present.
			dailyBonus = new DailyBonusStatus { nowNextDay = bonus_json.getBool("nowNextDay"), todayDay = bonus_json.getInt("todayDay") };
		}
	}

	public override JSONObject toJSON() {
		var obj = base.toJSON();
		obj.set("launch", launch);
		obj.set("previousLaunch", previousLaunch);
		obj.set("createdLocal", createdLocal);
		obj.set("box", JSONArray.toArray(box));
		var history = new JSONArray();
		// Each float is widened to double and added directly to the array's root list.
		foreach (var p in paymentHistory) history.root.Add((double)p);
		obj.set("paymentHistory", history);
		obj.set("pendingPayments", JSONArray.toArray(pendingPayments));
		obj.set("referral", JSONArray.toArray(referral));
		obj.set("coins", coins);
		obj.set("lives", lives);
		obj.set("livesTime", livesTime);
		obj.set("unlimitedLivesUntil", unlimitedLivesUntil);
		var boosters_json = new JSONObject();
		// Keys are written as the enum names that fromJSON parses back.
		foreach (var pair in boosters) boosters_json.set(pair.Key.ToString(), pair.Value);
		obj.set("boosters", boosters_json);
		var bonus_json = new JSONObject();
		bonus_json.set("nowNextDay", dailyBonus.nowNextDay);
		bonus_json.set("todayDay", dailyBonus.todayDay);
		obj.set("dailyBonus", bonus_json);
		return obj;
	}
}
