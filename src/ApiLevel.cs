using System.Collections.Generic;

/// <summary>
/// Sends level scores. Scores the server did not get are sent again at the next login.
/// </summary>
public class ApiLevel {
	private Dictionary<int, int> _unsent = new Dictionary<int, int>();

	public void init() {
		var unsent = new Dictionary<int, int>(_unsent);
		_unsent.Clear();
		foreach (var pair in unsent) {
			setLevelScore(pair.Key, pair.Value, null);
		}
	}

	/// <summary>
	/// callback runs once the server has stored the score.
	/// </summary>
	public void setLevelScore(int level_id, int score, CallbackVoid callback) {
		var request = new JSONObject();
		request.set("levelId", level_id);
		request.set("score", score);
		Api.Instance.call("levelScore", request, reply => {
			if (reply == null) {
				_unsent[level_id] = score;
			} else if (callback != null) {
				callback();
			}
		});
	}

	private static ApiLevel _instance;

	public static ApiLevel Instance {
		get {
			if (_instance == null) {
				_instance = new ApiLevel();
			}
			return _instance;
		}
	}
}
