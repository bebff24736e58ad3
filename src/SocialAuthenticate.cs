/*
 * Signs in with the Facebook SDK and turns the result into SocialAuthData. logIn initialises the
 * SDK when needed and calls itself again, then asks for read permissions. readProfile queries the
 * profile for the name and friends and fills the rest from the access token. The share permission
 * is judged only from the current token's permissions. A single instance is created on first use.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook sign-in. logIn answers the sign-in data, or null when it failed or was cancelled.
/// </summary>
public class SocialAuthenticate {
	private const string SHARE_PERMISSION = "publish_actions";
	private static readonly List<string> READ_PERMISSIONS = new List<string> { "public_profile", "user_friends" };

	public void logIn(CallbackSocialAuthData callback) {
		if (!FB.IsInitialized) {
			FB.Init(() => logIn(callback));
			return;
		}
		FB.LogInWithReadPermissions(READ_PERMISSIONS, (ILoginResult result) => {
			// An error, a cancel or a missing token all give null.
			if (result.Error != null || result.Cancelled || result.AccessToken == null) {
				callback(null);
				return;
			}
			readProfile(result.AccessToken, callback);
		});
	}

	private void readProfile(AccessToken token, CallbackSocialAuthData callback) {
		FB.API("/me?fields=name,friends", HttpMethod.GET, (IGraphResult result) => {
			if (result.Error != null) {
				callback(null);
				return;
			}
			var me = new JSONObject(result.ResultDictionary);
			var data = new SocialAuthData();
			data.userId = token.UserId;
			data.accessToken = token.TokenString;
			data.name = me.getString("name");
			data.photo = "https://graph.facebook.com/" + token.UserId + "/picture";
			// Without a friends entry the friend list stays empty.
			var friends = me.hasKey("friends") ? me.getObject("friends").getArray("data") : new JSONArray();
			for (int i = 0; i < friends.Count; i++) {
				data.friendIds.Add(friends.getObject(i).getString("id"));
			}
			callback(data);
		});
	}

	public void logOut(CallbackSuccess callback) {
		FB.LogOut();
		// Always reports success.
		callback(true);
	}

	public void checkSharePermissions(Action<bool> callback) {
		var token = AccessToken.CurrentAccessToken;
		callback(token != null && new List<string>(token.Permissions).Contains(SHARE_PERMISSION));
	}

	public void askSharePermission(Action<bool> callback) {
		FB.LogInWithPublishPermissions(new List<string> { SHARE_PERMISSION }, (ILoginResult result) => {
			// The log-in result is ignored; the answer comes from the token's permissions
			// afterwards.
			checkSharePermissions(callback);
		});
	}

	private static SocialAuthenticate instance = null;

	public static SocialAuthenticate Instance {
		get {
			if (instance == null) {
				instance = new SocialAuthenticate();
			}
			return instance;
		}
	}
}
