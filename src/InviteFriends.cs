/*
 * Runs a one-shot friend route in invite, ask-lives or send-lives mode. A static entry builds an
 * instance that holds the scene, continuation and mode, then `start` branches: invite mode first
 * shows the coins-for-invite popup, and the other modes go straight to the main route. The main
 * route requires a social login before opening the friend list in the matching mode. `onEnd` is
 * the single exit and fires the continuation once.
 */
using UnityEngine;

public class InviteFriends {
	private GameScene _scene;
	private CallbackVoid _callback;
	private Mode _mode;

	private InviteFriends() { }

	/// <summary>
	/// Clearing the callback makes later calls no-ops, so the close and invite-finished listeners
	/// can both fire without advancing twice.
	/// </summary>
	private void onEnd() {
		if (this._callback != null) {
			this._callback();
			this._callback = null;
			this._scene = null;
		}
	}

	private enum Mode {
		Invite,
		SendLives,
		AskLives
	}

	#region Static

	private static void openFriendsPicker() {
	}

	private void showNativeInvite() {
		this.onEnd();
	}

	private void showInvitePopUp(FriendListPopUp.Mode mode) {
		var params_ = new FriendListPopUp.Params();
		params_.mode = mode;

		// Both popup signals end the route, and only the first one to fire counts.
		FriendListPopUp.createPopUp(this._scene, params_, (FriendListPopUp popup) => {
			popup.signalOnClose.AddListener(() => {
				this.onEnd();
			});
			popup.signalOnInviteFinished.AddListener(() => {
				this.onEnd();
			});
		});
	}

	private void showPrizeForInvitePopUp() {
		// The invite coin price is passed straight to the popup; accepting continues into the main
		// route, declining ends it.
		InviteForCoinsPopUp.create(this._scene, PriceList.CoinsForFriend, this.startMainRoute, this.onEnd);
	}

	/// <summary>
	/// The default branch ends the route for any mode not listed.
	/// </summary>
	private void performAction() {
		switch (this._mode) {
			case Mode.Invite:
				this.showNativeInvite();
				break;
			case Mode.AskLives:
				this.showInvitePopUp(FriendListPopUp.Mode.AskLives);
				break;
			case Mode.SendLives:
				this.showInvitePopUp(FriendListPopUp.Mode.SendLives);
				break;
			default:
				this.onEnd();
				break;
		}
	}

	/// <summary>
	/// After a social login only invite mode continues to the action; ask-lives and send-lives end
	/// the route here.
	/// </summary>
	private void performActionAfterLogIn() {
		if (this._mode != Mode.Invite) {
			this.onEnd();
		} else {
			this.performAction();
		}
	}

	private void startSocialLogIn() {
		SocialLoginRoute.start(this._scene, this.performActionAfterLogIn);
	}

	/// <summary>
	/// When already logged in it acts directly; otherwise the login route's completion comes back
	/// through `performActionAfterLogIn`.
	/// </summary>
	private void startMainRoute() {
		if (ApiAuth.Instance.isSocialLoggedIn) {
			this.performAction();
		} else {
			this.startSocialLogIn();
		}
	}

	private void start() {
		if (this._mode == Mode.Invite) {
			this.showPrizeForInvitePopUp();
		} else {
			this.startMainRoute();
		}
	}

	private static void startRoute(Mode mode, GameScene scene, CallbackVoid callback) {
		var route = new InviteFriends();
		route._scene = scene;
		route._callback = callback;
		route._mode = mode;
		route.start();
	}

	/// <summary>
	/// This entry starts no route and only invokes the callback when it is not null.
	/// </summary>
	public static void showInviteFriends(GameScene scene, CallbackVoid callback) {
		if (callback != null) {
			callback();
		}
	}

	public static void showAskLives(GameScene scene, CallbackVoid callback) {
		InviteFriends.startRoute(Mode.AskLives, scene, callback);
	}

	public static void showSendLivesForFriends(GameScene scene, CallbackVoid callback) {
		InviteFriends.startRoute(Mode.SendLives, scene, callback);
	}

	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		// The send-lives offer is recorded as shown before the popup opens, and only on a fresh
		// start.
		if (args.freshStart && RequestsManager.Instance.isTimeToSendLives()) {
			RequestsManager.Instance.sendLivesShown();
			InviteFriends.showSendLivesForFriends(scene, callback);
		} else {
			callback();
		}
	}

	#endregion
}
