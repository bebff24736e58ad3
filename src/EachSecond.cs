/*
 * Gives plain classes a shared MonoBehaviour for coroutines: waitSeconds runs a callback after a
 * delay, and onSplashScreenGone runs one once Unity's splash screen reports finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Lives across scenes and runs the game's coroutines and timers. Created on first use.
/// </summary>
public class EachSecond : MonoBehaviour {
	private static EachSecond _instance;

	public static EachSecond Instance {
		get {
			if (_instance == null) {
				var go = new GameObject("EachSecond");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<EachSecond>();
			}
			return _instance;
		}
	}

	public static Coroutine startCoroutine(IEnumerator routine) {
		return Instance.StartCoroutine(routine);
	}

	public static void waitSeconds(float seconds, CallbackVoid callback) {
		startCoroutine(wait(seconds, callback));
	}

	private static IEnumerator wait(float seconds, CallbackVoid callback) {
		// WaitForSeconds counts scaled time, so Time.timeScale changes the delay.
		yield return new WaitForSeconds(seconds);
		callback();
	}

	public static void onSplashScreenGone(CallbackVoid callback) {
		startCoroutine(waitSplashScreen(callback));
	}

	private static IEnumerator waitSplashScreen(CallbackVoid callback) {
		// Checked once per frame; if the splash screen is already done, the callback runs
		// immediately, inside the onSplashScreenGone call.
		while (!SplashScreen.isFinished) {
			yield return null;
		}
		callback();
	}
}
