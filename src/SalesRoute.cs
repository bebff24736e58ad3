/// <summary>
/// If the starter-pack popup shows, it takes over the continuation; otherwise the weekend sale is
/// shown if due, or the route continues.
/// </summary>
public class SalesRoute {
	public static void miniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback) {
		if (StarterPackPopUp.showPopUpIfNeeded(scene, callback)) { return; }

		if (WeekendSalePopUp.isTimeToShowPopUp()) {
			WeekendSalePopUp.showPopUp(scene, callback);
		} else {
			callback();
		}
	}
}
