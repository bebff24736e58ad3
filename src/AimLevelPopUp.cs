using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's goal at its start, win or quit. It closes itself after ShowTime seconds, or on a tap
/// on the overlay, through signalOnClose, which the level waits for.
/// </summary>
public class AimLevelPopUp : PopUp
{
	public class Params
	{
		public LevelInfo level;
		public LevelEndType type;

		public Params(LevelInfo level, LevelEndType type)
		{
			this.level = level;
			this.type = type;
		}
	}

	const float ShowTime = 2f;

	[Header("AimLevelPopUp config")]
	public UI2DSprite aimIcon;
	public CandyLabel aimDescription;

	private Params _params;

	IEnumerator Start()
	{
		title = Translation._("Level {level_number}", new Dictionary<string, string>() {
			{"level_number", _params.level.levelId.ToString()}
		});
		AimInfo aim = _params.level.tasks.getGeneralAimInfo().aimInfo;
		string text = aim.description;
		if (_params.type == LevelEndType.WinLevel)
		{
			text = aim.doneText;
		}
		else if (_params.type == LevelEndType.Quit)
		{
			text = aim.loseTextSome;
		}
		aimDescription.text = Translation._(text);
		aimIcon.sprite2D = LevelAimIcon.getIcon(_params.level.tasks);

		yield return new WaitForSeconds(ShowTime);
		hideInitiated();
	}

	public static void createPopUp(GameScene parent, Params args, Callback<AimLevelPopUp> callback)
	{
		openPopUp<AimLevelPopUp>(parent, "AimLevelPopUp", (popup) =>
		{
			popup._params = args;
			callback(popup);
		});
	}
}
