/*
 * Only in debug builds, returns the server URL from a LocalServer asset in Resources, or null when
 * the asset or its URL is missing.
 */
using UnityEngine;

public class LocalServer : ScriptableObject
{
	public const string ASSET_NAME = "LocalServer";

	public string serverUrl = null;

	public static string getServerUrl() {
		if (Debug.isDebugBuild) {
			var asset = Resources.Load<LocalServer>(ASSET_NAME);
			if (asset != null && asset.serverUrl != null) {
				return asset.serverUrl;
			}
		}
		return null;
	}
}
