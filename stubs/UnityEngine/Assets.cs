// Stands in for Unity's assets and Resources: text files beside the game's assembly, blank placeholder art.
using System;
using System.IO;

namespace UnityEngine {
	public class Sprite : Object {
		public Rect rect { get; private set; } = new Rect(0, 0, 1, 1);

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect, name = texture.name }; }
	}

	public class Texture2D : Object {
		Texture2D() : this(1, 1) { }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public int width { get; private set; }
		public int height { get; private set; }
	}

	/// <summary>Clips hold no samples, so a clip that does not loop ends as soon as it starts.</summary>
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get { return playing && clip != null && loop && isActiveAndEnabled; } }

		public void Play() { playing = true; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class TextAsset : Object {
		readonly string _text;

		public TextAsset() : this("") { }
		public TextAsset(string text) { _text = text; }

		public string text { get { return _text; } }
	}

	public static class Resources {
		/// <summary>Resources/&lt;path&gt;.json or .txt as a TextAsset, or null.</summary>
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Object Load(string path, Type type) {
			if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip))
				return UnityStandIn.Engine.blankAsset(type, path);
			if (!type.IsAssignableFrom(typeof(TextAsset)))
				return null;
			foreach (string ext in new[] { ".json", ".txt" }) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		public static void UnloadAsset(Object asset) { }
	}
}
