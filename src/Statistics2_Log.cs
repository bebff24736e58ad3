/*
 * Writes the startup, the player context and each event to the Unity log, one line each, such as
 * "Statistics: level_win level=3".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes the analytics events to the log (debug builds).
/// </summary>
public class Statistics2_Log : Statistics2.Provider {
	public override void init() {
		Debug.Log("Statistics: started");
	}

	public override void setPlayerContext(Statistics2.UserData user) {
		Debug.Log("Statistics: player " + user.playerId + " level " + user.level + " launch " + user.launch);
	}

	public override void logEvent(string name, Dictionary<string, object> parameters) {
		var text = "Statistics: " + name;
		foreach (var pair in parameters) {
			// Parameters appear in the dictionary's enumeration order.
			text += " " + pair.Key + "=" + pair.Value;
		}
		Debug.Log(text);
	}
}
