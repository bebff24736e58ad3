using System;
using UnityEngine;

/// <summary>
/// The level's pause menu: its button opens and closes the menu, which holds the button that
/// leaves the level. While blocked (a move animates) the menu cannot be opened.
/// </summary>
public class SettingsPanel : MonoBehaviour {
	public GGButton settingsButton;
	public UIWidget menu;
	public CandyButton leaveLevelButton;

	[NonSerialized]
	public SignalVoid signalLeaveLevelClick = new SignalVoid();

	void Start() {
		settingsButton.signalOnClick.AddListener(toggleSettingsPanel);
		leaveLevelButton.signalOnClick.AddListener(onLeaveLevelClick);
		hideSettingsPanel();
	}

	void toggleSettingsPanel() {
		menu.gameObject.SetActive(!menu.gameObject.activeSelf);
	}

	void onLeaveLevelClick() {
		signalLeaveLevelClick.Invoke();
	}

	public void hideSettingsPanel() {
		menu.gameObject.SetActive(false);
	}

	public void blockPanel() {
		settingsButton.isEnabled = false;
	}

	public void unBlockPanel() {
		settingsButton.isEnabled = true;
	}
}
