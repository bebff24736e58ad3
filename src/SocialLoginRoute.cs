/// <summary>
/// Ends at once when the player is already logged in; otherwise it shows the login popup, where
/// skipping continues. Logging in shows loading, and on returned data it marks the player logged
/// in, re-authenticates and opens the first scene without calling the continuation; null data
/// continues. `logOut` likewise re-authenticates with null and opens the first scene on success,
/// and passes false to its callback only on failure.
/// </summary>
public class SocialLoginRoute {
	private GameScene _scene;
	private CallbackVoid _callback;

	private SocialLoginRoute() { }

	private void onEnd() {
		if (this._callback != null) {
			this._callback();
			this._callback = null;
			this._scene = null;
		}
	}

	private void loginSkip() {
		this.onEnd();
	}

	private void loginStart() {
		this._scene.loading.show();
		SocialAuthenticate.Instance.logIn(delegate (SocialAuthData data) {
			this._scene.loading.hide();
			if (data != null) {
				ApiAuth.Instance.makeSocialLoggenIn();
				ApiAuth.Instance.reAuthenticateUsingData(data, () => {
					LoadGame.openFirstScene();
				});
			} else {
				this.onEnd();
			}
		});
	}

	private void showSocialLogIn() {
		SocialLogInPopUp.createPopUp(this._scene, delegate (SocialLogInPopUp popup) {
			popup.signalSkip.AddListener(this.loginSkip);
			popup.signalLogIn.AddListener(this.loginStart);
		});
	}

	private void start() {
		if (ApiAuth.Instance.isSocialLoggedIn) {
			this.onEnd();
		} else {
			this.showSocialLogIn();
		}
	}

	public static void start(GameScene scene, CallbackVoid callback) {
		var route = new SocialLoginRoute();
		route._scene = scene;
		route._callback = callback;
		route.start();
	}

	public static void logOut(GameScene scene, CallbackSuccess callback) {
		scene.loading.show();
		SocialAuthenticate.Instance.logOut(delegate (bool success) {
			scene.loading.hide();
			if (success) {
				ApiAuth.Instance.makeSocialLoggedOut();
				ApiAuth.Instance.reAuthenticateUsingData(null, () => {
					LoadGame.openFirstScene();
				});
			} else {
				callback(false);
			}
		});
	}
}
