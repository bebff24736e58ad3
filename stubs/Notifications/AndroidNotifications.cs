// Stands in for Unity Mobile Notifications (Unity.Notifications.Android): no user is there to allow notifications, so a request is denied.
namespace Unity.Notifications.Android {
	public enum PermissionStatus { NotRequested, Allowed, Denied }

	public class PermissionRequest {
		public PermissionStatus Status { get; private set; }

		public PermissionRequest() {
			Status = PermissionStatus.Denied;
			AndroidNotificationCenter.UserPermissionToPost = Status;
			UnityEngine.Debug.Log("Notifications: permission denied");
		}
	}

	public static class AndroidNotificationCenter {
		public static PermissionStatus UserPermissionToPost { get; internal set; }
	}
}
