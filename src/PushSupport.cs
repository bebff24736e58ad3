using Unity.Notifications.Android;

/// <summary>
/// The system's permission to show push notifications.
/// </summary>
public static class PushSupport {
	public static void askForPermissions() {
		new PermissionRequest();
	}

	public static bool hasGivenPermissions() {
		return AndroidNotificationCenter.UserPermissionToPost == PermissionStatus.Allowed;
	}
}
