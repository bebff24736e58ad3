using UnityEngine;

/// <summary>
/// Checks for other apps on the device and opens the store page (native plugin).
/// </summary>
public static class IsPackageInstalled {
	public enum OpenMode {
		StoreListing
	}

	public static bool isPackageInstalled(string package) {
		return IsPackageInstalledPlugin.isInstalled(package);
	}

	public static bool canUseUrlSchema(string schema) {
		return IsPackageInstalledPlugin.canOpenUrl(schema);
	}

	public static void moveGameToBackground() {
		IsPackageInstalledPlugin.moveTaskToBack();
	}

	public static void openStore(ApplicationPackage package, OpenMode mode) {
		Application.OpenURL("market://details?id=" + package.androidPackage);
	}
}
