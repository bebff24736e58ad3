public static class ApiBonus {
	/// <summary>
	/// Opens a star box once; the server adds its coins and marks player.box.
	/// </summary>
	public static void openLevelBox(int box_id, CallbackBonusGift callback) {
		var request = new JSONObject();
		request.set("box", box_id);
		Api.Instance.call("box", request, reply => {
			if (reply == null || !reply.getBool("ok")) {
				callback(false, null);
				return;
			}
			callback(true, new BonusGift { quantity = reply.getInt("quantity") });
		});
	}
}
