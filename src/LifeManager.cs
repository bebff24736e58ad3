/// <summary>
/// Lives of the current player: at most MAX_LIVES, one more every RESTORE_SECONDS below that. The
/// count is taken from the player at login as lives at livesTime (server time); every change is
/// saved on the server, one save at a time so that they arrive in order.
/// </summary>
public class LifeManager {
	public const int MAX_LIVES = 5;
	public const int RESTORE_SECONDS = 1800;

	private static LifeManager instance = null;

	private int lives;
	private int lives_time;
	private bool saving = false;
	private bool save_again = false;

	public void init() {
		var player = Api.Instance.currentPlayer;
		lives = player.lives;
		lives_time = player.livesTime;
		restore();
	}

	public int lifeQuantity {
		get {
			restore();
			return lives;
		}
	}

	public bool isFullLife() {
		return lifeQuantity >= MAX_LIVES;
	}

	public bool isUnlimitedLives() {
		return serverNow < Api.Instance.currentPlayer.unlimitedLivesUntil;
	}

	public bool canStartLevel() {
		return isUnlimitedLives() || lifeQuantity > 0;
	}

	/// <summary>
	/// Takes a life, except while lives are unlimited. False when none is left.
	/// </summary>
	public bool useLife() {
		if (isUnlimitedLives()) {
			return true;
		}
		if (lifeQuantity == 0) {
			return false;
		}
		setLives(lives - 1);
		return true;
	}

	public void returnLife() {
		if (lifeQuantity < MAX_LIVES) {
			setLives(lives + 1);
		}
	}

	public void makeLivesFull() {
		setLives(MAX_LIVES);
	}

	/// <summary>
	/// The half-price refill while at least half of the lives are left.
	/// </summary>
	public InnerProduct refillLivesProduct {
		get {
			if (lifeQuantity * 2 >= MAX_LIVES) {
				return ProductId.RefillLivesSmall;
			}
			return ProductId.RefillLivesFull;
		}
	}

	private int serverNow {
		get { return TimeUtils.Now - Api.Instance.serverTimeDiff; }
	}

	/// <summary>
	/// Adds the lives restored since livesTime. While full, livesTime follows the clock, so
	/// restoring starts when a life is taken.
	/// </summary>
	private void restore() {
		int now = serverNow;
		if (lives < MAX_LIVES) {
			int restored = (now - lives_time) / RESTORE_SECONDS;
			if (restored <= 0) {
				return;
			}
			lives = System.Math.Min(MAX_LIVES, lives + restored);
			lives_time += restored * RESTORE_SECONDS;
		}
		if (lives >= MAX_LIVES) {
			lives_time = now;
		}
	}

	private void setLives(int value) {
		lives = value;
		if (lives >= MAX_LIVES) {
			lives_time = serverNow;
		}
		save();
	}

	private void save() {
		if (saving) {
			save_again = true;
			return;
		}
		saving = true;
		var data = new JSONObject();
		data.set("lives", lives);
		data.set("livesTime", lives_time);
		Api.Instance.call("saveLives", data, (JSONObject reply) => {
			saving = false;
			if (save_again) {
				save_again = false;
				save();
			}
		});
	}

	public static LifeManager Instance {
		get {
			if (instance == null) {
				instance = new LifeManager();
			}
			return instance;
		}
	}
}
