using System;

/// <summary>
/// The daily gift. The status is the player's, from the server; claiming asks the server, which
/// gives one gift a day and credits its booster.
/// </summary>
public class DailyBonusManager {
	private static DailyBonusManager instance = null;

	public void init() {
	}

	public DailyBonusStatus getDailyBonusStatus() {
		return Api.Instance.currentPlayer.dailyBonus;
	}

	/// <summary>
	/// gift is null when today's gift was already given.
	/// </summary>
	public void getDayRewardInDailyBonus(CallbackDailyBonusGift callback) {
		Api.Instance.call("dailyBonus", new JSONObject(), (JSONObject reply) => {
			if (reply == null || !reply.getBool("ok")) {
				callback(false, null);
				return;
			}
			DailyBonusGift gift = null;
			var giftJson = reply.getObject("gift");
			if (giftJson != null) {
				gift = new DailyBonusGift();
				gift.boosterId = (Booster)Enum.Parse(typeof(Booster), giftJson.getString("booster"));
				gift.quantity = giftJson.getInt("quantity");
			}
			callback(true, gift);
		});
	}

	public static DailyBonusManager Instance {
		get {
			if (instance == null) {
				instance = new DailyBonusManager();
			}
			return instance;
		}
	}
}
