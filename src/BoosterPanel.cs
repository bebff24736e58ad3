using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boosters a level can use, on the score panel. A click uses one through BoosterManager; a
/// booster made unlimited (tutorials) is used without taking one from the player.
/// </summary>
public class BoosterPanel : MonoBehaviour {
	public UIGrid grid;
	public GameObject boosterButtonPrefab;

	List<BoosterButton> buttons = new List<BoosterButton>();
	List<Booster> unlimited = new List<Booster>();
	bool boosters_enabled = true;

	public void init() {
		foreach (Booster booster in Enum.GetValues(typeof(Booster))) {
			if (BoosterManager.Instance.isStartingBooster(booster)) {
				continue;
			}
			GameObject obj = NGUITools.AddChild(grid.gameObject, boosterButtonPrefab);
			BoosterButton button = obj.GetComponent<BoosterButton>();
			button.init(booster, BoosterManager.Instance.getBoosterQuantity(booster));
			button.signalOnClick.AddListener(onBoosterClick);
			buttons.Add(button);
		}
		grid.Reposition();
	}

	public BoosterButton getBoosterButton(Booster booster) {
		return buttons.Find(button => button.booster == booster);
	}

	public void makeBoosterUnlimited(Booster booster) {
		unlimited.Add(booster);
	}

	/// <summary>
	/// Enabling also shows the quantities again, as a booster may have been used meanwhile.
	/// </summary>
	public void setBoostersEnabled(bool value) {
		boosters_enabled = value;
		if (value) {
			foreach (BoosterButton button in buttons) {
				button.setQuantity(BoosterManager.Instance.getBoosterQuantity(button.booster));
			}
		}
	}

	/// <summary>
	/// A booster bought while the boosters are enabled shows its quantity at once.
	/// </summary>
	void Update() {
		setBoostersEnabled(boosters_enabled);
	}

	/// <summary>
	/// An unlimited booster can be clicked while the panel is disabled: the tutorial that made
	/// it so keeps the rest of the screen blocked until it is used.
	/// </summary>
	void onBoosterClick(Booster booster) {
		if (unlimited.Contains(booster)) {
			BoosterManager.Instance.signalBoosterUsed.Invoke(booster);
		} else if (boosters_enabled) {
			BoosterManager.Instance.useBooster(booster);
		}
	}
}
