// Stands in for Unity's UnityEngine.SceneManagement: scenes are built by UnityStandIn.Engine from their names.
using UnityEngine;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager {
		/// <summary>Builds the scene at once.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { UnityStandIn.Engine.buildScene(sceneName); }

		/// <summary>Builds the scene at the start of the next frame.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return UnityStandIn.Engine.queueScene(sceneName); }
	}
}

namespace UnityEngine {
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}
}
