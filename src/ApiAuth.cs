using System;
using System.Collections.Generic;

/// <summary>
/// Signs the device in, or its social account once makeSocialLoggenIn has been called.
/// </summary>
public class ApiAuth {
	private const string SOCIAL_KEY = "auth.social";
	private const string SOCIAL_ID_KEY = "auth.social_id";
	private const string DEVICE_KEY = "auth.device";

	public bool isSocialLoggedIn {
		get { return KeyValue.readInt(SOCIAL_KEY, 0) != 0; }
	}

	public void makeSocialLoggenIn() {
		KeyValue.writeInt(SOCIAL_KEY, 1);
	}

	public void makeSocialLoggedOut() {
		KeyValue.writeInt(SOCIAL_KEY, 0);
	}

	public void startAuth(LoadingScene scene, CallbackVoid done) {
		relogin();
		authenticate(null, () => scene.runLoadingTask(loginTasks(), done));
	}

	/// <summary>
	/// Signs in again with data (null = as the device's guest), resets the per-login singletons and
	/// runs the login tasks again.
	/// </summary>
	public void reAuthenticateUsingData(SocialAuthData data, CallbackVoid done) {
		relogin();
		KeyValue.writeString(SOCIAL_ID_KEY, data != null ? data.userId : "");
		authenticate(data, () => {
			var tasks = loginTasks();
			tasks.prepare();
			tasks.start(percents => {}, done);
		});
	}

	/// <summary>
	/// Each login starts from fresh per-login singletons.
	/// </summary>
	private void relogin() {
		LevelManager.relogin();
		LevelBoxManager.relogin();
		PaymentsManager.relogin();
		RequestsManager.relogin();
		SaleManager.relogin();
		ShareManager.relogin();
		TaskManager.relogin();
	}

	/// <summary>
	/// What a login loads after authentication: the managers, the common images and the active
	/// collection.
	/// </summary>
	private LoadingTaskList loginTasks() {
		var tasks = new LoadingTaskList();
		tasks.addTask(LoadGame.getInitGameTask(), 20);
		tasks.addTask(LevelManager.Instance.loadCommonResources(), 30);
		tasks.addTask(LevelManager.Instance.getActiveCollectionResourcesTask(), 50);
		return tasks;
	}

	/// <summary>
	/// Without the server the player saved on this device is used, or a new one.
	/// </summary>
	private void authenticate(SocialAuthData data, CallbackVoid done) {
		var api = Api.Instance;
		string device = KeyValue.readString(DEVICE_KEY, null);
		if (device == null) {
			device = Guid.NewGuid().ToString("N");
			KeyValue.writeString(DEVICE_KEY, device);
		}
		var request = new JSONObject();
		request.set("device", device);
		request.set("game", GameConfig.GameId);
		request.set("platform", GameConfig.Platform);
		var social = new JSONObject();
		social.set("userId", data != null ? data.userId : (isSocialLoggedIn ? KeyValue.readString(SOCIAL_ID_KEY, "") : ""));
		if (data != null) {
			social.set("token", data.accessToken);
			social.set("name", data.name);
			social.set("photo", data.photo);
			social.set("friends", JSONArray.toArray(data.friendIds));
		}
		request.set("social", social);
		api.session = null;
		api.call("auth", request, reply => {
			Player player = null;
			var friends = new List<PlayerShort>();
			if (reply != null && reply.getBool("ok")) {
				api.session = reply.getString("session");
				player = new Player();
				var account = reply.getObject("account");
				player.fromJSON(account);
				player.createdLocal = account.getInt("created") + api.serverTimeDiff;
				var promos = reply.getArray("promos");
				api.promoGames = new PromoGames(promos != null ? JSONArray.read<PromoGame>(promos) : new List<PromoGame>());
				friends = JSONArray.read<PlayerShort>(reply.getArray("friends"));
			} else {
				player = api.loadSavedPlayer();
				if (player == null) {
					player = new Player { playerId = device, createdLocal = TimeUtils.Now };
				}
			}
			FriendsManager.Instance.setFriends(friends);
			api.currentPlayer = player;
			api.saveCurrentPlayer();
			done();
		});
	}

	private static ApiAuth _instance;

	public static ApiAuth Instance {
		get {
			if (_instance == null) {
				_instance = new ApiAuth();
			}
			return _instance;
		}
	}
}
