/*
 * Settings tab of the side panel. It wires the rate, like and optional log-out buttons. Log-out
 * clicks are forwarded through signalLogOut.
 */
using UnityEngine;

public class RightSettingsPanel : MonoBehaviour {
	[Header("RightSettingsPanel config")]
	public LoadingOverlay loading;
	public ChooseLevelScene scene;

	public CandyButton socialLogOut;
	public SignalVoid signalLogOut;

	public CandyButton rateButton;
	public CandyButton likeButton;

	void Start() {
		// The log-out button is optional, so every use checks it for null.
		if (socialLogOut != null)
			socialLogOut.signalOnClick.AddListener(onSocialLogOut);
		rateButton.signalOnClick.AddListener(rateGame);
		likeButton.signalOnClick.AddListener(likeGame);
	}

	void rateGame() {
		IsPackageInstalled.openStore(GameConfig.PackageId, IsPackageInstalled.OpenMode.StoreListing);
	}

	void likeGame() {
		LikeMiniRoute.openGroup();
	}

	void onSocialLogOut() {
		signalLogOut.Invoke();
	}

	/// <summary>
	/// Called each time the tab opens, so the log-out button follows the current social login
	/// state.
	/// </summary>
	public void createSettingsPanel() {
		if (socialLogOut != null) {
			if (ApiAuth.Instance.isSocialLoggedIn)
				socialLogOut.gameObject.SetActive(true);
			else
				socialLogOut.gameObject.SetActive(false);
		}
	}
}
