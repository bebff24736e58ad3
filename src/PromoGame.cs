/// <summary>
/// Another game advertised at a placement ("popup", "bottom").
/// </summary>
public class PromoGame : JSONSupport {
	public string placement;
	public string package;

	public override void fromJSON(JSONObject obj) {
		placement = obj.getString("placement");
		package = obj.getString("package");
	}
}
