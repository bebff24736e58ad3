// Stand-in for NGUI's TweenAlpha: fades the UIRect on its object from `from` to `to`, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool _started;
	float _factor;

	void Start()
	{
		Update();
	}

	/// <summary>
	/// The first tick only applies `from`; once the factor reaches 1 the tween applies `to`,
	/// disables itself and runs onFinished.
	/// </summary>
	void Update()
	{
		float delta = _started ? Time.deltaTime : 0f;
		_started = true;
		_factor += duration == 0f ? 1f : delta / duration;
		if (_factor >= 1f) {
			_factor = 1f;
			sample();
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			sample();
		}
	}

	void sample()
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) {
			rect.alpha = from + (to - from) * _factor;
		}
	}
}
