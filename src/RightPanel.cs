/*
 * Slide-in side panel with three tabs: road, messages and settings. The tab buttons feed
 * onMenuButtonClick, which works as a state machine over status. Clicking a tab while the panel is
 * closed fills that tab's content and slides the panel in. Clicking the open tab's own button
 * slides the panel out. Clicking another tab swaps the content without moving the panel. A click
 * on the black overlay closes everything. The background node is activated before the panel slides
 * in and deactivated only after the slide-out finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RightPanel : MonoBehaviour {
	[Header("RightPanel config")]
	public BlackOverlay blackOverlay;

	public GGButton roadButton;
	public GGButton messageButton;
	public GGButton settingsButton;
	public Transform counter;

	/// <summary>
	/// Tracks which tab is open and picks the branch in onMenuButtonClick. It is reset to Closed by
	/// every hide.
	/// </summary>
	PanelStatus status;
	/// <summary>
	/// Guards show and hide, so repeated calls in the same direction do nothing.
	/// </summary>
	bool right_shown;

	public UTweenable panelBackground;
	public Transform backgroundNode;
	public UTweenManager tween;

	public RoadPanel roadPanel;
	public MessagePanel messagePanel;
	public RightSettingsPanel settingsPanel;

	[System.Serializable]
	public class Layout : MultipleLayouts<Mode> { }
	public Layout layoutModes;

	public UIScrollView ScrollViewRoad;
	public UIPanel ScrollViewZone;
	Vector2 closed_position;
	Vector2 opened_position;
	/// <summary>
	/// The positions are taken on the first show, so the panel's placement in the scene at that
	/// moment is used as the closed spot.
	/// </summary>
	bool has_closed_position;

	SignalVoid signalInviteFriendsClick = new SignalVoid();

	public List<Sprite> messageSprites = new List<Sprite>();
	public List<Sprite> roadSprites = new List<Sprite>();
	public List<Sprite> settingsSprites = new List<Sprite>();

	public void showRightPanel() {
		if (!right_shown) {
			right_shown = true;
			if (!has_closed_position) {
				has_closed_position = true;
				closed_position = panelBackground.getPosition();
				// The open spot is the closed spot shifted left by the widget width. For example,
				// x 500 and width 300 give 200.
				opened_position = new Vector2(closed_position.x - panelBackground.GetComponent<UIWidget>().width, closed_position.y);
			}
			tween.stopAllActions(panelBackground);
			// The background is activated before sliding, so the panel is visible while it moves
			// in.
			onBeforeShow();
			tween.runAction(panelBackground, UTweenAction.MoveTo(.3f, opened_position), 0);
			if (blackOverlay != null)
				blackOverlay.show();
		}
	}

	public void hideRightPanel() {
		if (right_shown) {
			right_shown = false;
			tween.stopAllActions(panelBackground);
			// The background is deactivated only when the slide-out ends, through onFullyHidden.
			tween.runAction(panelBackground, UTweenAction.MoveTo(.3f, closed_position).then(UTweenAction.CallFunc(onFullyHidden)), 0);
			if (blackOverlay != null)
				blackOverlay.hide();
			status = PanelStatus.Closed;
		}
	}

	public void initMenuButtons() {
		roadButton.signalOnClick.AddListener(delegate {
			onMenuButtonClick(PanelButton.Road);
		});

		messageButton.signalOnClick.AddListener(delegate {
			onMenuButtonClick(PanelButton.Message);
		});

		settingsButton.signalOnClick.AddListener(delegate {
			onMenuButtonClick(PanelButton.Settings);
		});
	}

	void openRoadPanel() {
		layoutModes.layout = Mode.ModeRoad;
		roadPanel.createRoadPanel();
	}

	void openMessageNode() {
		layoutModes.layout = Mode.ModeMessage;
		messagePanel.createMessagePanel();
	}

	void openSettingsPanel() {
		layoutModes.layout = Mode.ModeSettings;
		settingsPanel.createSettingsPanel();
	}

	/// <summary>
	/// Sprite index 1 marks the active tab and index 0 an idle one. Switching tabs sets the new tab
	/// to 1 and the old tab to 0. Closing sets the clicked tab back to 0.
	/// </summary>
	void onMenuButtonClick(PanelButton button_type) {
		if (status == PanelStatus.Closed) {
			if (button_type == PanelButton.Message) {
				messageButton.setBackgroundSprite(messageSprites[1]);
				status = PanelStatus.OpenMessages;
				openMessageNode();
				showRightPanel();
			} else if (button_type == PanelButton.Road) {
				roadButton.setBackgroundSprite(roadSprites[1]);
				status = PanelStatus.OpenRoad;
				openRoadPanel();
				showRightPanel();
			} else if (button_type == PanelButton.Settings) {
				settingsButton.setBackgroundSprite(settingsSprites[1]);
				status = PanelStatus.OpenSettings;
				openSettingsPanel();
				showRightPanel();
			} else {
				messageButton.setBackgroundSprite(messageSprites[0]);
				roadButton.setBackgroundSprite(roadSprites[0]);
				settingsButton.setBackgroundSprite(settingsSprites[0]);
				status = PanelStatus.Closed;
				layoutModes.layout = Mode.ModeClose;
			}
		} else if (status == PanelStatus.OpenRoad) {
			if (button_type == PanelButton.Road) {
				roadButton.setBackgroundSprite(roadSprites[0]);
				hideRightPanel();
				status = PanelStatus.Closed;
			} else if (button_type == PanelButton.Message) {
				messageButton.setBackgroundSprite(messageSprites[1]);
				roadButton.setBackgroundSprite(roadSprites[0]);
				settingsButton.setBackgroundSprite(settingsSprites[0]);
				status = PanelStatus.OpenMessages;
				openMessageNode();
			} else if (button_type == PanelButton.Settings) {
				settingsButton.setBackgroundSprite(settingsSprites[1]);
				roadButton.setBackgroundSprite(roadSprites[0]);
				status = PanelStatus.OpenSettings;
				openSettingsPanel();
			}
		} else if (status == PanelStatus.OpenMessages) {
			if (button_type == PanelButton.Message) {
				messageButton.setBackgroundSprite(messageSprites[0]);
				hideRightPanel();
				status = PanelStatus.Closed;
			} else if (button_type == PanelButton.Road) {
				roadButton.setBackgroundSprite(roadSprites[1]);
				messageButton.setBackgroundSprite(messageSprites[0]);
				status = PanelStatus.OpenRoad;
				openRoadPanel();
			} else if (button_type == PanelButton.Settings) {
				settingsButton.setBackgroundSprite(settingsSprites[1]);
				messageButton.setBackgroundSprite(messageSprites[0]);
				status = PanelStatus.OpenSettings;
				openSettingsPanel();
			}
		} else if (status == PanelStatus.OpenSettings) {
			if (button_type == PanelButton.Settings) {
				settingsButton.setBackgroundSprite(settingsSprites[0]);
				hideRightPanel();
				status = PanelStatus.Closed;
			} else if (button_type == PanelButton.Road) {
				roadButton.setBackgroundSprite(roadSprites[1]);
				settingsButton.setBackgroundSprite(settingsSprites[0]);
				status = PanelStatus.OpenRoad;
				openRoadPanel();
			} else if (button_type == PanelButton.Message) {
				messageButton.setBackgroundSprite(messageSprites[1]);
				settingsButton.setBackgroundSprite(settingsSprites[0]);
				status = PanelStatus.OpenMessages;
				openMessageNode();
			}
		}
	}

	/// <summary>
	/// Resets all three tab sprites whether or not the panel is open. The hide call itself does
	/// nothing when the panel is already hidden.
	/// </summary>
	void onSomewhereClick() {
		roadButton.setBackgroundSprite(roadSprites[0]);
		messageButton.setBackgroundSprite(messageSprites[0]);
		settingsButton.setBackgroundSprite(settingsSprites[0]);
		hideRightPanel();
	}

	void onInviteFriendsClick() {
		signalInviteFriendsClick.Invoke();
	}

	/// <summary>
	/// Also called by Start, so the panel begins in the closed layout with its background inactive.
	/// </summary>
	void onFullyHidden() {
		layoutModes.layout = Mode.ModeClose;
		backgroundNode.gameObject.SetActive(false);
	}

	void onBeforeShow() {
		backgroundNode.gameObject.SetActive(true);
	}

	void Start() {
		onFullyHidden();
		if (blackOverlay != null)
			blackOverlay.signalOnClick.AddListener(onSomewhereClick);
		initMenuButtons();
	}
}
