using UnityEngine;

/// <summary>
/// The first scene: it owns the main camera, sets up the board rules and the store once per
/// process, then loads the game.
/// </summary>
public class Launcher : MonoBehaviour
{
	/// <summary>
	/// Set once the first scene runs; cameras of the scenes opened later then remove themselves.
	/// </summary>
	public static bool disableCameras;

	void Awake()
	{
		disableCameras = true;
	}

	void Start()
	{
		if (FeatureManager.Instance.getTaskTypeByName("AimFruits") == null) {
			Match3Config.init();
		}
		if (ProductId.getInAppProduct(ProductId.InApp_Coins10) == null) {
			ProductId.initInApps(PaymentProvider.Instance);
		}
		LoadGame.loadGame();
	}
}
