using System;
using UnityEngine;

/// <summary>
/// A styled button with a text, an optional coin price and an optional icon on its right.
/// </summary>
public class CandyButton : MonoBehaviour
{
	public UILabel label;
	public UILabel coinsLabel;
	public UI2DSprite rightIconPlace;

	[NonSerialized]
	public SignalVoid signalOnClick = new SignalVoid();

	public string buttonText
	{
		set { label.text = value; }
	}

	public void setCoinsQuantity(int quantity)
	{
		coinsLabel.text = quantity.ToString();
	}

	void OnClick()
	{
		signalOnClick.Invoke();
	}
}
