/// <summary>
/// The booster used and how many are left.
/// </summary>
public class BoosterUseResult {
	public Booster booster;
	public int quantity;
}
