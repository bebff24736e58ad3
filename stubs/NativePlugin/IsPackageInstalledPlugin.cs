// Stands in for the game's native Android plugin (package checks, back to home screen): no package is installed and no URL scheme opens.
using UnityEngine;

public static class IsPackageInstalledPlugin {
	public static bool isInstalled(string package) {
		return false;
	}

	public static bool canOpenUrl(string url) {
		return false;
	}

	public static void moveTaskToBack() {
		Debug.Log("Device: game moved to the background");
	}
}
