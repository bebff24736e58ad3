public class ApiFriends {
	/// <summary>
	/// Claims the prize of a referral; the server drops the token from player.referral.
	/// </summary>
	public void useReferralToken(string token, CallbackSuccess callback) {
		var request = new JSONObject();
		request.set("token", token);
		Api.Instance.call("referral", request, reply => callback(reply != null && reply.getBool("ok")));
	}

	private static ApiFriends _instance;

	public static ApiFriends Instance {
		get {
			if (_instance == null) {
				_instance = new ApiFriends();
			}
			return _instance;
		}
	}
}
