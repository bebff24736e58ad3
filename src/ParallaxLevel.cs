/*
 * Draws one level icon on the map. init stores the level id and picks an open or closed background
 * from the level state and the hard flag. It then sets a task icon, a star sprite and the level
 * number, and enables the button only for levels that are not closed. isOpened is set during init
 * and read by the map to choose where to centre.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxLevel : ParallaxClickableNode {
	public UI2DSprite spriteBackground;
	public UI2DSprite spriteAim;
	public UI2DSprite spriteStars;
	public UILabel labelLevelNumber;

	[Header("Sprite Background")]
	public Sprite textureOpenNormal;
	public Sprite textureClosedNormal;
	public Sprite textureOpenHard;
	public Sprite textureClosedHard;
    /// <summary>
    /// Indexed directly by the level's star count, so it needs an entry for every count starting
    /// from 0.
    /// </summary>
    public List<Sprite> textureStars;

	[System.NonSerialized]
	public bool isOpened;

	private int id;

	private const string IconDefault = "Default";
	private const string IconBoss = "Boss";

    [System.NonSerialized]
	public SignalInt signalOnLevelClick = new SignalInt();

	private void onClick() {
		signalOnLevelClick.Invoke(id);
	}

	/// <summary>
	/// Multi-task levels use the Boss icon, single-task levels the task type name of their first
	/// aim part, and levels without tasks the Default icon. Any name missing from storage falls
	/// back to Default.
	/// </summary>
	private Sprite getIcon(LevelInfo level) {
		var icon_name = IconDefault;
		if (level.tasks != null) {
            if (level.tasks.multitask) {
                icon_name = IconBoss;
            } else {
                icon_name = level.tasks.aimParts[0].aimInfo.taskTypeName;
            }
        }

		var sprite = GlobalIconStorage.Instance.levelIcons.getIcon(icon_name);
		if (sprite == null) {
			sprite = GlobalIconStorage.Instance.levelIcons.getIcon(IconDefault);
		}
		return sprite;
	}

    public void init(LevelInfo level) {
        id = level.levelId;
		button.signalOnClick.AddListener(onClick);

		var state = LevelManager.Instance.getLevelState(id);

		// Level background
		var is_hard = LevelManager.Instance.isHardLevel(id);
		if (state == LevelState.Closed) {
			if ( is_hard == true ) {
				spriteBackground.sprite2D = textureClosedHard;
			} else {
				spriteBackground.sprite2D = textureClosedNormal;
			}
			button.isEnabled = false;
		} else {
			// Any state other than Closed counts as opened.
			isOpened = true;
			if ( is_hard == true ) {
				spriteBackground.sprite2D = textureOpenHard;
			} else {
				spriteBackground.sprite2D = textureOpenNormal;
			}
			button.isEnabled = true;
		}		

		// Tasks icon
		spriteAim.sprite2D = getIcon(level);

		// Stars
        spriteStars.sprite2D = textureStars[LevelManager.Instance.getLevelStars(level.levelId)];

        labelLevelNumber.text = level.levelId.ToString();
    }
}
