/// <summary>
/// How much of one aim a simulated move collected.
/// </summary>
public class AimStats {
	public AimPart aim;
	public int collectedByMove;
}
