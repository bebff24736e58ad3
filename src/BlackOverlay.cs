using System;
using UnityEngine;

/// <summary>
/// The dimmer behind pop-ups and panels; a tap on it raises signalOnClick.
/// </summary>
public class BlackOverlay : MonoBehaviour
{
	[NonSerialized]
	public SignalVoid signalOnClick = new SignalVoid();

	public void show()
	{
		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	void OnClick()
	{
		signalOnClick.Invoke();
	}
}
