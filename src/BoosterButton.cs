using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One starting booster in the level pop-up: its icon, the quantity owned ("+" when none, to buy)
/// and a check mark while it is selected. A click raises signalOnClick with the booster.
/// </summary>
public class BoosterButton : MonoBehaviour
{
	public UI2DSprite icon;
	public CandyLabel quantityLabel;
	public UI2DSprite checkMark;
	/// <summary>
	/// Indexed by the Booster value.
	/// </summary>
	public List<Sprite> boostersSprites = new List<Sprite>();

	[NonSerialized]
	public SignalBooster signalOnClick = new SignalBooster();

	public Booster booster { get; private set; }
	public bool selected { get; private set; }

	public void init(Booster booster, int quantity)
	{
		this.booster = booster;
		if ((int)booster < boostersSprites.Count)
		{
			icon.sprite2D = boostersSprites[(int)booster];
		}
		setQuantity(quantity);
		setSelected(false);
	}

	public void setQuantity(int quantity)
	{
		quantityLabel.text = quantity > 0 ? quantity.ToString() : "+";
	}

	public void setSelected(bool value)
	{
		selected = value;
		checkMark.gameObject.SetActive(value);
	}

	public Sprite getIcon()
	{
		return icon.sprite2D;
	}

	void OnClick()
	{
		signalOnClick.Invoke(booster);
	}
}
