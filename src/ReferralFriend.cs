/*
 * Shows referral popups for at most the first two tokens in the player's referral list, once the
 * next level is at least 7. Each token is looked up as a friend id, and tokens without a known
 * friend are skipped. Claiming a prize sends the token to the API behind a loading indicator, then
 * moves to the next token. An empty queue ends the route through `onEnd`.
 */
using System.Collections.Generic;

public class ReferralFriend {
	private GameScene _scene;
	private CallbackVoid _callback;
	private Queue<string> _tokens;

	public ReferralFriend() {
	}

	private void onEnd() {
		if (this._callback != null) {
			this._callback();
			this._callback = null;
			this._scene = null;
			this._tokens = null;
		}
	}

	private string _current_token;

	private void claimPrize() {
		this._scene.loading.show();
		// The success flag is ignored, so the next token is processed whether or not the claim
		// worked.
		ApiFriends.Instance.useReferralToken(this._current_token, (bool success) => {
			this._scene.loading.hide();
			this.processNextToken();
		});
	}

	private void processNextToken() {
		this._current_token = null;

		// `onEnd` nulls `_tokens`, so this is reached only while a route is live.
		if (this._tokens.Count == 0) {
			this.onEnd();
		} else {
			var token = this._tokens.Dequeue();
			this._current_token = token;
			var player = FriendsManager.Instance.getFriendById(token);
			if (player == null) {
				// Unknown friends are skipped recursively, so a queue of only unknown tokens ends
				// the route.
				this.processNextToken();
				return;
			}

			ReferralFriendPopUp.create(this._scene, player, this.claimPrize);
		}
	}

	private void start() {
		this.processNextToken();
	}

	#region Static

	public static void showReferralPopUps(GameScene scene, List<string> tokens, CallbackVoid callback) {
		var route = new ReferralFriend();
		route._callback = callback;
		route._scene = scene;
		// With 5 tokens only the first 2 are queued, and lists of 2 or fewer are kept whole.
		int max_tokens = 2;
		if (tokens.Count > max_tokens) {
			tokens = tokens.GetRange(0, max_tokens);
		}
		route._tokens = new Queue<string>(tokens);
		route.start();
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		var player = Api.Instance.currentPlayer;
		if (player.referral == null || player.referral.Count == 0) {
			callback();
			return;
		}

		var level = LevelManager.Instance.playerNextLevel;
		if (level < 7) {
			callback();
			return;
		}

		ReferralFriend.showReferralPopUps(scene, player.referral, callback);
	}

	#endregion
}
