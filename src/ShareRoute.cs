/// <summary>
/// Shares only while the share checkbox is active; otherwise it ends at once. A player who is not
/// logged in gets the checkbox disabled and is sent to the social login route. A logged-in player
/// has share permission checked behind a loading indicator; if it is missing, an explanation popup
/// is shown, and accepting it asks the platform. Declining or being refused disables the checkbox.
/// The share function's result disables the checkbox on failure, or temporarily with 80 on success.
/// Every branch ends through `onEnd`, which fires the continuation once.
/// </summary>
public class ShareRoute {
	private GameScene _scene;
	private CallbackVoid _callback;
	private ShareFunction _shareFn;

	private ShareRoute() { }

	private void onEnd() {
		if (this._callback != null) {
			this._callback();
			this._callback = null;
			this._scene = null;
			this._shareFn = null;
		}
	}

	private void performShare() {
		this._scene.loading.show();
		this._shareFn((bool success) => {
			this._scene.loading.hide();
			if (!success) {
				ShareManager.Instance.disableCheckbox();
			} else {
				ShareManager.Instance.disableCheckboxTemporary(80);
			}
			this.onEnd();
		});
	}

	private void sharePermissionCanceled() {
		ShareManager.Instance.disableCheckbox();
		this.onEnd();
	}

	private void askPlatformSharePermissions() {
		this._scene.loading.show();
		SocialAuthenticate.Instance.askSharePermission(delegate (bool has_permission) {
			this._scene.loading.hide();
			if (has_permission) {
				this.performShare();
			} else {
				this.sharePermissionCanceled();
			}
		});
	}

	private void askSharePermissions() {
		SharePermissionsPopUp.create(this._scene, this.sharePermissionCanceled, this.askPlatformSharePermissions);
	}

	private void checkPermissions() {
		this._scene.loading.show();
		SocialAuthenticate.Instance.checkSharePermissions(delegate (bool has_permissions) {
			this._scene.loading.hide();
			if (has_permissions) {
				this.performShare();
			} else {
				this.askSharePermissions();
			}
		});
	}

	private void loggedInShare() {
		this.checkPermissions();
	}

	private void askToLogin() {
		ShareManager.Instance.disableCheckbox();
		SocialLoginRoute.start(this._scene, this.onEnd);
	}

	private void start() {
		if (!ShareManager.Instance.isActiveCheckBox()) {
			this.onEnd();
			return;
		}

		if (ApiAuth.Instance.isSocialLoggedIn) {
			this.loggedInShare();
		} else {
			this.askToLogin();
		}
	}

	public static void startShare(GameScene scene, ShareFunction share_fn, CallbackVoid callback) {
		var route = new ShareRoute();
		route._scene = scene;
		route._callback = callback;
		route._shareFn = share_fn;
		route.start();
	}

	public delegate void ShareFunction(CallbackSuccess callback);
}
