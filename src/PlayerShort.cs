using System.Collections.Generic;

/// <summary>
/// A player as friends see it. level holds the best score per level, index = level id - 1; socialId
/// is the social network's user id, null for a guest.
/// </summary>
public class PlayerShort : JSONSupport {
	public string playerId;
	public string socialId;
	public string name;
	public string photo;
	public List<int> level = new List<int>();
	public bool isMe;
	public bool isNative;

	public override void fromJSON(JSONObject obj) {
		playerId = obj.getString("playerId");
		socialId = obj.getString("socialId");
		name = obj.getString("name");
		photo = obj.getString("photo");
		isNative = obj.getBool("isNative");
		if (obj.hasKey("level")) {
			level = JSONArray.readInt(obj.getArray("level"));
		}
	}

	public override JSONObject toJSON() {
		var obj = new JSONObject();
		obj.set("playerId", playerId);
		obj.set("socialId", socialId);
		obj.set("name", name);
		obj.set("photo", photo);
		obj.set("isNative", isNative);
		obj.set("level", JSONArray.toArray(level));
		return obj;
	}
}
