/*
 * Decides how to request push permission on launch and during mini-routes. Because
 * `needInteractivePermissions` returns false, `checkPushPermissions` either continues at once or
 * asks non-interactively and continues without waiting for an answer. The popup path through
 * `askInteractive` is reached only when that getter is true.
 */
using UnityEngine;

public class PushPermissionRoute {
	private GameScene _scene;
	private CallbackVoid _callback;
	/// <summary>
	/// This flag is static, so it lasts across every route for the life of the process.
	/// </summary>
	private static bool _asked_in_session = false;

	private PushPermissionRoute() { }

	private void onEnd() {
		if (this._callback != null) {
			this._callback();
			this._callback = null;
			this._scene = null;
		}
	}

	private void onAskPermission() {
		PushPermissionRoute.askNonInteractive(this.onEnd);
	}

	private void start() {
		NotificationPopUp.create(this._scene, this.onAskPermission, this.onEnd);
	}

	private static void askInteractive(GameScene scene, CallbackVoid callback) {
		var route = new PushPermissionRoute();
		route._scene = scene;
		route._callback = callback;
		route.start();
	}

	public static void askNonInteractive(CallbackVoid callback) {
		if (PushPermissionRoute.hasPermissions) {
			callback();
			return;
		}

		// The continuation runs right after the request, without waiting for the user's answer.
		PushSupport.askForPermissions();
		callback();
	}

	public static void onLaunch() {
		if (PushPermissionRoute.hasPermissions || !PushPermissionRoute.needInteractivePermissions) {
			PushPermissionRoute.askNonInteractive(() => { });
		}
	}

	public static void checkPushPermissions(GameScene scene, CallbackVoid callback) {
		// The flag is set even when permission already exists, so later checks in the session
		// return early.
		if (PushPermissionRoute._asked_in_session || PushPermissionRoute.hasPermissions) {
			PushPermissionRoute._asked_in_session = true;
			callback();
		} else if (PushPermissionRoute.needInteractivePermissions) {
			PushPermissionRoute._asked_in_session = true;
			PushPermissionRoute.askInteractive(scene, callback);
		} else {
			// The request gets a logging no-op as its callback, and the route continues
			// immediately.
			PushPermissionRoute.askNonInteractive(() => {
				Debug.Log("Non interactive ready");
			});
			callback();
		}
	}

	public static bool hasPermissions {
		get {
			return PushSupport.hasGivenPermissions();
		}
	}

	public static bool needInteractivePermissions {
		get {
			return false;
		}
	}
}
