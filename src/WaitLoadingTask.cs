/*
 * Loading task that only waits a set number of seconds. A coroutine reports progress each frame
 * from the elapsed time, then reports 100 and calls back.
 */
using System.Collections;
using UnityEngine;

public class WaitLoadingTask : LoadingTask {
	CallbackPercents _percents;
	CallbackVoid _callback;

	float _wait = 0.1f;

	public WaitLoadingTask(float seconds) {
		_wait = seconds;
	}

	public void prepare() {
	}

	IEnumerator runTask() {
		var passed = 0f;
		while (passed < _wait) {
			// With a 2-second wait and 0.5 seconds passed, this reports 25. A wait of zero or less
			// skips the loop.
			_percents((int)(passed * 100 / _wait));
			yield return 0;
			// Time is added after the frame yield, so the first report is always 0.
			passed += Time.deltaTime;
		}
		_percents(100);
		_callback();
	}

	public void start(CallbackPercents percents, CallbackVoid callback) {
		_percents = percents;
		_callback = callback;
		EachSecond.startCoroutine(runTask());
	}
}
