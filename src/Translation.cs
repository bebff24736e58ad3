using System.Collections.Generic;

/// <summary>
/// The keys are the English texts, so a text translates to itself with its {name} arguments filled.
/// </summary>
public static class Translation {
	public static string _(this string key) {
		return key;
	}

	public static string _(this string key, Dictionary<string, string> args) {
		string text = _(key);
		foreach (var arg in args) {
			text = text.Replace("{" + arg.Key + "}", arg.Value);
		}
		return text;
	}
}
