/*
 * Shows a level box on the map. init asks LevelBoxManager for the box state and picks a closed or
 * opened background by star tier. It leaves the button enabled only when the box is closed and
 * clickable, and shows progress as current stars over required stars. Clicks go out through
 * signalOnBoxClick, and makeOpened switches an existing box to its opened look.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxBox : ParallaxClickableNode {
	public UI2DSprite spriteBackground;

	[Header("Sprite Background")]
	public List<Sprite> texturesOpen;
	public List<Sprite> texturesClosed;

	public CandyLabel quantityLabel;
	public Transform quantityBackground;

	[System.NonSerialized]
	public SignalVoid signalOnBoxClick = new SignalVoid();

	private int collection_id = 1;
	private bool is_clickable = true;
	private int box_stars;

	private void onClick() {
		signalOnBoxClick.Invoke();
	}

	public void init(int collection_id, int box_stars, bool is_clickable = true) {
		this.collection_id = collection_id;
		this.box_stars = box_stars;
		this.is_clickable = is_clickable;

		button.signalOnClick.AddListener(onClick);

		LevelBoxMode mode = LevelBoxManager.Instance.getBoxState(collection_id, box_stars);

		if (mode == LevelBoxMode.Close) {			
			if (box_stars == 0) {
				spriteBackground.sprite2D = texturesClosed[0];
			} else if (box_stars == 1) {
				spriteBackground.sprite2D = texturesClosed[1];
			} else if (box_stars == 2) {
				spriteBackground.sprite2D = texturesClosed[2];
			}
		} else {
			// Any state other than Close disables the button and uses the opened texture.
			button.isEnabled = false;
			if (box_stars == 0) {
				spriteBackground.sprite2D = texturesOpen[0];
			} else if (box_stars == 1) {
				spriteBackground.sprite2D = texturesOpen[1];
			} else if (box_stars == 2) {
				spriteBackground.sprite2D = texturesOpen[2];
			}
		}

		// Applied after the state check, so a box that is not clickable stays disabled even when
		// it is closed.
		if (is_clickable == false) {
			button.isEnabled = false;
		}

		if (mode == LevelBoxMode.Open) {
			quantityBackground.gameObject.SetActive(false);
		} else {
			// With 7 collected stars against a tier that needs 15, the label reads "7/15";
			// box_stars is cast to LevelBoxStars to look up the requirement.
			int curr_bonus_stars = LevelManager.Instance.getCollectionCurrStars(collection_id);

			int stars = LevelBoxManager.Instance.getStarQuantityByMode((LevelBoxStars)(box_stars));
			quantityLabel.text = curr_bonus_stars + "/" + stars;
		}

	}
	
	/// <summary>
	/// Changes only the button and background; the quantity label keeps its text.
	/// </summary>
	public void makeOpened(int box_stars) {
		button.isEnabled = false;
		if (box_stars == 0) {
			spriteBackground.sprite2D = texturesOpen[0];
		} else if (box_stars == 1) {
			spriteBackground.sprite2D = texturesOpen[1];
		} else if (box_stars == 2) {
			spriteBackground.sprite2D = texturesOpen[2];
		}
	}
}
