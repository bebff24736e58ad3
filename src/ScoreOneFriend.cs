/*
 * Fills one score row with a place number, name, formatted score and photo. The row marked is_me
 * shows the Translation._ text for "Me" and uses its own colours.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreOneFriend : MonoBehaviour {
	public CandyLabel placeLabel;
	public CandyLabel nameLabel;
	public CandyLabel scoreLabel;
	public WebSprite photoSprite;

	/// <summary>
	/// Index 0 colours the name and index 1 colours the score and place, so each list needs at
	/// least two colours.
	/// </summary>
	public List<Color> meColors = new List<Color>();
	public List<Color> opponentColors = new List<Color>();
	
	public void createRow(FriendScore info, int place) {
		// place starts at zero, so the first row reads "1.".
		placeLabel.text = (place + 1) + ".";
		if (info.is_me == true) {
			nameLabel.text = Translation._("Me");
			nameLabel.uilabel.color = meColors[0];
			scoreLabel.uilabel.color = meColors[1];
			placeLabel.uilabel.color = meColors[1];
		} else {
			nameLabel.text = info.player.name;
			nameLabel.uilabel.color = opponentColors[0];
			scoreLabel.uilabel.color = opponentColors[1];
			placeLabel.uilabel.color = opponentColors[1];
		}
		scoreLabel.text = getNormalizedScore(info.score);
		photoSprite.spriteUrl = info.player.photo;
	}

	private string getNormalizedScore(int score) {
		return LevelManager.formatScore(score);
	}
}
