/*
 * Reads and writes ints and strings through Unity's PlayerPrefs, returning def when a key is
 * absent. Each write saves to disk at once.
 */
using UnityEngine;

/// <summary>
/// Values kept on the device.
/// </summary>
public static class KeyValue {
	public static int readInt(string key, int def) {
		return PlayerPrefs.GetInt(key, def);
	}

	public static void writeInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static string readString(string key, string def) {
		return PlayerPrefs.GetString(key, def);
	}

	public static void writeString(string key, string value) {
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}
}
