// Stands in for Unity's Debug, Time, Screen, Input, Application, PlayerPrefs, IMGUI and inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Replaces Unity's services with console output, fields the engine sets and fixed answers.
	/// </summary>
	public static class Debug {
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { Console.WriteLine("Error: " + message + " [" + (context == null ? "null" : context.name) + "]"); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Advances by each step's deltaTime, not with the wall clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		internal static int frameCount;
	}

	public static class Screen {
		/// <summary>
		/// Fixed size, where Unity reports the actual screen or window.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>No keys or touches; the mouse as UnityStandIn.Engine.setMouse sets it.</summary>
	public static class Input {
		internal static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly Touch[] touches = new Touch[0];

		/// <summary>
		/// No key is ever reported pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Application {
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { UnityStandIn.Engine.quit = true; }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static readonly Dictionary<string, Dictionary<string, object>> devices = new Dictionary<string, Dictionary<string, object>> { { "", values } };

		internal static void useDevice(string name) {
			if (!devices.TryGetValue(name, out values)) devices[name] = values = new Dictionary<string, object>();
		}

		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Nothing is written to disk, unlike Unity, which keeps prefs between runs.
		/// </summary>
		public static void Save() { }
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Nothing is drawn.</summary>
	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Rendering {
	public static class SplashScreen {
		/// <summary>No splash screen is shown headless.</summary>
		public static bool isFinished { get { return true; } }
	}
}
