using System;
using UnityEngine;

/// <summary>
/// A plain button: the UI2DSprite on the same object; a disabled button ignores clicks.
/// </summary>
public class GGButton : MonoBehaviour
{
	[NonSerialized]
	public SignalVoid signalOnClick = new SignalVoid();

	bool is_enabled = true;

	public bool isEnabled
	{
		set { is_enabled = value; }
	}

	public void setBackgroundSprite(Sprite sprite)
	{
		GetComponent<UI2DSprite>().sprite2D = sprite;
	}

	void OnClick()
	{
		if (is_enabled)
		{
			signalOnClick.Invoke();
		}
	}
}
