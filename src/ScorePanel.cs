using UnityEngine;

/// <summary>
/// The level's head-up display: score, moves left, the aims and the boosters.
/// </summary>
public class ScorePanel : MonoBehaviour {
	public UILabel scoreLabel;
	public UILabel movesLabel;
	/// <summary>
	/// "+5", shown when the level starts with the Start_Moves5 booster.
	/// </summary>
	public UILabel additionalMovesLabel;
	public AimsPanel aims;
	public BoosterPanel boosterPanel;

	GameStatus game_status;

	public void init(GameStatus status, LevelInfo level) {
		game_status = status;
		additionalMovesLabel.gameObject.SetActive(false);
		aims.init(status);
		boosterPanel.init();
		showStatus();
	}

	public void addAdditionalMovesLabel() {
		additionalMovesLabel.text = "+5";
		additionalMovesLabel.gameObject.SetActive(true);
	}

	public void enableBoosters() {
		boosterPanel.setBoostersEnabled(true);
	}

	public void disableBoosters() {
		boosterPanel.setBoostersEnabled(false);
	}

	void showStatus() {
		scoreLabel.text = game_status.score.ToString();
		movesLabel.text = game_status.moves.ToString();
	}

	/// <summary>
	/// The score grows while the score labels play, so it is shown each frame.
	/// </summary>
	void Update() {
		if (game_status != null) {
			showStatus();
		}
	}
}
