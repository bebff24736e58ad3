using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level pop-up's row of starting boosters. A click on a booster the player owns selects or
/// deselects it; on one he has none of, it asks to buy it.
/// </summary>
public class StartingBoosterPanel : MonoBehaviour
{
	public UIGrid grid;
	public GameObject boosterButtonPrefab;

	[NonSerialized]
	public SignalInt signalBuyBooster = new SignalInt();
	[NonSerialized]
	public SignalInt signalBoosterActivated = new SignalInt();
	[NonSerialized]
	public SignalInt signalBoosterDeactivated = new SignalInt();

	List<BoosterButton> buttons = new List<BoosterButton>();

	public void createStartingBoosterPanel(List<Booster> boosters)
	{
		foreach (Booster booster in boosters)
		{
			GameObject obj = NGUITools.AddChild(grid.gameObject, boosterButtonPrefab);
			BoosterButton button = obj.GetComponent<BoosterButton>();
			button.init(booster, BoosterManager.Instance.getBoosterQuantity(booster));
			button.signalOnClick.AddListener(onBoosterClick);
			buttons.Add(button);
		}
		grid.Reposition();
	}

	public BoosterButton getBoosterButton(Booster booster)
	{
		return buttons.Find(button => button.booster == booster);
	}

	public List<Booster> getSelectedBoosters()
	{
		List<Booster> selected = new List<Booster>();
		foreach (BoosterButton button in buttons)
		{
			if (button.selected)
			{
				selected.Add(button.booster);
			}
		}
		return selected;
	}

	/// <summary>
	/// Acts as a click on the booster's button; the quantity shown is read again first.
	/// </summary>
	public void onBoosterClick(Booster booster)
	{
		BoosterButton button = getBoosterButton(booster);
		int quantity = BoosterManager.Instance.getBoosterQuantity(booster);
		button.setQuantity(quantity);

		if (button.selected)
		{
			button.setSelected(false);
			signalBoosterDeactivated.Invoke((int)booster);
		}
		else if (quantity > 0)
		{
			button.setSelected(true);
			signalBoosterActivated.Invoke((int)booster);
		}
		else
		{
			signalBuyBooster.Invoke((int)booster);
		}
	}

	public void uncheckAll()
	{
		foreach (BoosterButton button in buttons)
		{
			if (button.selected)
			{
				button.setSelected(false);
				signalBoosterDeactivated.Invoke((int)button.booster);
			}
		}
	}
}
